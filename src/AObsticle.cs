/*
 * Base for pooled obstacles. On Start it adds WhileBecameVisible to itself if it has a
 * SpriteRenderer, otherwise to its first child. Destroy moves it under the MainPool-tagged object
 * and returns it to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class AObsticle : MonoBehaviour {

	GameObject splashHit;

    public virtual void Start()
    {
		if (gameObject.GetComponent<SpriteRenderer>())
		{
			gameObject.AddComponent<WhileBecameVisible>();
		}
		else 
		{
			// Needs at least one child; GetChild(0) throws otherwise.
			GameObject graphic = gameObject.transform.GetChild(0).gameObject;
			graphic.AddComponent<WhileBecameVisible>();
		}
	}

	void Update()
	{
	}

    public void Destroy()
    {
        GameObject pool = GameObject.FindGameObjectWithTag("MainPool");
        if (pool != null)
        {
            this.transform.parent = pool.transform;
        }
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    public virtual void Move()
    {

    }

    public virtual void OnEnable()
    {

    }
    public virtual void OnDisable()
    {

    }
}
