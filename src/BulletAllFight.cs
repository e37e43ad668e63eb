using UnityEngine;
using DG.Tweening;
using OBTAVEL_Prototype;

public class BulletAllFight : MonoBehaviour
{
    private Rigidbody2D rb;

    // Use this for initialization
    void OnEnable()
    {
        // delayed return to pool
        DOVirtual.DelayedCall(3, () => { Destroy(); }, true);


        rb = gameObject.GetComponent<Rigidbody2D>();
        AddForceBullet();
    }

    public void Destroy()
    {
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void AddForceBullet()
    {
        rb.AddForce(Vector2.right * 2000, ForceMode2D.Force);
    }

}
