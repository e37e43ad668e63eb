/*
 * Runs the tornado scene. It starts a looping sound, and two seconds later it calls GenerateLet
 * every five seconds. Each call takes a ground box, a small tornado or a falling box from the
 * pool. When a small tornado appears, the big tornado's collider is off for two seconds.
 */
using UnityEngine;

public class Playground_tornado_controller : MonoBehaviour
{
    public Transform[] box_poses; // точки, на которых могут создаваться ящики, лежащие на земле
    public Transform tornadoSmallPos; // точка, в которой может создаваться маленький торнадо, ломающий ящики
    public Transform boxes_from_the_sky_pos; // точка, где создаются ящики, свалившиеся с неба
    public Transform parent; // родитель, для всех созданных ящиков и торнадо
    public Collider2D bigTornadoColl; // коллайдер большого торнадо

    private GameObject currentBox; // текущий ящик
    private GameObject currentTornado; // текущий малый торнадо
    // Use this for initialization
    void Start()
    {
        AudioController.PlaySoundLoop("tornado 2");

        DG.Tweening.DOVirtual.DelayedCall(2.0f, () =>
        {
            InvokeRepeating("GenerateLet", 0, 5);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Генерация событий
    void GenerateLet()
    {
        // rand is 0 to 4: 0–2 (three fifths) make a ground box, 3 (one fifth) a small tornado, and
        // 4 (one fifth) a box from the sky.
        int rand = Random.Range(0, 5);
        if (rand == 0 || rand == 1 || rand == 2)
        {
            GenerateBoxesOnTheGround();
        }
        else if (rand == 3)
        {
            GenerateSmallTornado();
        }
        else
        {
            GenerateBoxesFromTheSky();
        }
    }

    // Генерация ящиков на земле
    void GenerateBoxesOnTheGround()
    {
        // Range(0, 3) gives 0 to 2, so box_poses needs at least three entries, and only the first
        // three are used.
        int rand1 = Random.Range(0, 3);
        currentBox = PoolManager.GetObject("box", box_poses[rand1].position);
        // The ID is set on every reuse because a pooled box keeps its last value.
        currentBox.gameObject.GetComponent<BoxId>().SetId(BoxesId.OnGround);
        currentBox.transform.parent = parent;
    }

    // Генерация ящиков с неба
    void GenerateBoxesFromTheSky()
    {
        // Unlike ground boxes, sky boxes are not parented to parent, and they get a leftward push
        // of 900 when they spawn.
        currentBox = PoolManager.GetObject("box", boxes_from_the_sky_pos.position);
        currentBox.gameObject.GetComponent<BoxId>().SetId(BoxesId.FromSky);
        currentBox.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 900);
    }

    // Генерация маленького торнадо
    void GenerateSmallTornado()
    {
        AudioController.PlaySound("tornado 4");

        // Calls are five seconds apart, so each two-second window with the big collider off ends
        // before the next call.
        bigTornadoColl.enabled = false;
        currentTornado = PoolManager.GetObject("TornadoSmall", tornadoSmallPos.position);
        currentTornado.transform.parent = parent;

        DG.Tweening.DOVirtual.DelayedCall(2f, () =>
        {
            EnabledBigTornado();
        });
    }

    void EnabledBigTornado()
    {
        bigTornadoColl.enabled = true;
    }
}
