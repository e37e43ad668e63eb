/*
 * Runs a balloon-popping effect. A fixed set of Balloons drifts in place, while a pool of prefab
 * balloons is spawned below the screen and refilled as balloons are popped. PopBalloon disables
 * the balloon's collider and plays a short shrink. It then shows a poof particle and sound, hides
 * the balloon and calls ShowBallon to spawn replacements from inactive pool slots. The running pop
 * count drives spawnIndex, which raises how many replacements may appear per pop;
 * BalloonCenter.OnPop and PlaygroundController.LevelWon trigger the work while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;

public class BalloonController : MonoBehaviour
{
    private bool move;
    public Transform[] Balloons;
    public GameObject[] BalloonPrefabs;
    private List<Transform> BalloonsPool;
    public ParticleSystem[] PoofParticles;
    public Text poppedCountLabel;

    public bool create_pool = true;
    private int poolSize = 20;
    /// <summary>
    /// These are upper bounds for Random.Range(1, n), which excludes n: index 0 gives exactly 1
    /// balloon, and index 4 gives 1 to 4.
    /// </summary>
    private int[] howMuchToSpawn = new int[] { 2, 2, 3, 4, 5};
    /// <summary>
    /// Thresholds are compared with poppedCount before the current pop is counted. For example,
    /// after 5 pops, the sixth pop raises spawnIndex to 1.
    /// </summary>
    private int[] poppedBalloons = new int[] { 5, 25, 100, 200, 500 }; // at 5,25...500 balloons popped balloons will appear faster
    private int poppedCount;
    private int iterator;
    private List<int> InactiveBalloons = new List<int>();
    private int spawnIndex;
    private Vector3 tmpV3;
    private string[] levelUpSounds = new string[] { "BalloonPop1", "BalloonPop2", "BalloonPop3" };

    private void OnEnable()
    {
        BalloonCenter.OnPop += PopBalloon;
        PlaygroundController.LevelWon += ShowSomeBallons;
    }

    /// <summary>
    /// Forty spawn rounds in init mode, so balloons start nearer the screen.
    /// </summary>
    private void ShowSomeBallons()
    {
        for (int i = 0; i < 40; i++)
            ShowBallon(true);
    }

    private void OnDisable()
    {
        BalloonCenter.OnPop -= PopBalloon;
        PlaygroundController.LevelWon -= ShowSomeBallons;
    }

    // create balloon object and apply parent transform "BallonContainer" to it
    private GameObject CreateGameObject(GameObject obj, bool defaultPos = true, Vector3 pos = default(Vector3))
    {
        // With defaultPos false the prefab's own position replaces pos, and the copy is parented
        // to this controller.
        if (!defaultPos)
            pos = obj.transform.position;

        GameObject go = Instantiate(obj, pos, Quaternion.identity);
        go.transform.SetParent(transform);

        return go;
    }

    private void MoveBalloon(Transform balloon, Vector2 pos)
    {
        tmpV3 = balloon.position;
        // Only x follows the pointer, shifted by touch_offset; y and z are kept.
        tmpV3.x = pos.x + touch_offset.x;
        balloon.position = tmpV3;
    }

    // play popped prefab at position
    private void PoofEffect(Vector3 pos)
    {
        // random particles
        int index = UnityEngine.Random.Range(0, PoofParticles.Length);

        // seeking to find the particle that is not playing
        int count = 0;
        // Starting from a random system, walk forward to the first one not playing; after checking
        // all Length systems, stop the one reached and reuse it. With 3 systems all busy, index
        // advances three times, returns to its start, and that system is restarted.
        while(PoofParticles[index].isPlaying)
        {
            if(count < PoofParticles.Length)
            {
                index = (index + 1) % PoofParticles.Length;
                count++;
            }
            else
            {
                // if all played then stop the current particle
                PoofParticles[index].Stop();
                break;
            }
        }

        PoofParticles[index].transform.position = pos;

        PoofParticles[index].Play();

        AudioController.PlaySound(levelUpSounds[UnityEngine.Random.Range(0, levelUpSounds.Length)]);
    }

    /// <summary>
    /// Pops with destroyer set skip the poof effect and are not counted.
    /// </summary>
    public void PopBalloon(Transform balloon, bool destroyer = false)
    {
        if(spawnIndex >= poppedBalloons.Length)
            Debug.Log("spawn index = " + spawnIndex + 
                      " gone out poppedBalloons.length  = " + poppedBalloons.Length);

        if (spawnIndex < howMuchToSpawn.Length - 1
            && poppedCount == poppedBalloons[spawnIndex])
            spawnIndex++;

        // The collider is disabled first so the balloon cannot be popped again during the 0.1 s
        // shake.
        balloon.GetComponent<Collider2D>().enabled = false;
        balloon.GetComponent<ParticleEmitter>().DOPlay();

        Sequence shake = DOTween.Sequence();
        shake.Append(balloon.DOShakeScale(0.1f, 1f, 10, 50));
        shake.Append(balloon.DOScale(Vector3.zero, 0.01f));
        shake.AppendCallback(() =>
        {
            // Skips hiding and respawning if the controller was deactivated while the shake ran.
            if (gameObject.activeInHierarchy)
            {
                if(!destroyer)
                    PoofEffect(balloon.transform.position);
                
                balloon.gameObject.SetActive(false);
                ShowBallon(false);
            }
        });

        if (!destroyer)
            SetPoppedCount(true);
    }

    /// <summary>
    /// Refreshes the list of inactive pool slots, then spawns a random number of them. iterator
    /// persists between calls and wraps by the list's current size, so successive calls move on
    /// through different slots; nothing happens when create_pool is off.
    /// </summary>
    private void ShowBallon(bool init = false)
    {
        if (create_pool)
        {
            // return inactive balloons indexes
            GetInactiveBalloons(ref InactiveBalloons);

            int amount = UnityEngine.Random.Range(1, howMuchToSpawn[spawnIndex]);
            for (int i = 0; i < amount; i++)
            {
                if(iterator < InactiveBalloons.Count)
                    SpawnBalloon(InactiveBalloons[iterator], init);

                if (InactiveBalloons.Count != 0)
                    iterator = (iterator + 1) % InactiveBalloons.Count;
            }
        }
    }

    // increment balloons popped count or reset it to 0
    private void SetPoppedCount(bool increase)
    {
        // false resets the count to 0 and blanks the label.
        poppedCount = increase ? poppedCount + 1 : 0;
        if(poppedCountLabel != null)
            poppedCountLabel.text = increase ? poppedCount.ToString() : string.Empty;
    }

    private void FillPool(int count, Vector3 pos)
    {
        for(int i = 0; i < count; i++)
        {
            BalloonsPool.Add(CreateGameObject(BalloonPrefabs[UnityEngine.Random.Range(0, BalloonPrefabs.Length)], true, pos).transform);
            BalloonsPool[BalloonsPool.Count - 1].gameObject.SetActive(false);
        }
    }

    private RaycastHit2D hit;
    private Transform focus;
    private Vector2 touch_offset = Vector2.zero;
    private BalloonCenter ball_c;
    private void Start()
    {
        spawnIndex = 0;
        
        SetPoppedCount(false);

        // The pool waits at (0, -6, -1), below the screen, inactive.
        Vector3 startPos = Vector3.down * 6 - Vector3.forward;
        if (create_pool)
        {
            if (BalloonsPool == null || BalloonsPool.Count == 0)
            {
                BalloonsPool = new List<Transform>();
                FillPool(poolSize, startPos);


                foreach (ParticleSystem item in PoofParticles)
                {
                    Renderer rend = item.GetComponent<Renderer>();
                    rend.sortingLayerName = "Default";
                    rend.sortingOrder = 6;
                }
            }
            else
            {
                // An existing pool is reused by resetting each position and deactivating it.
                for (int i = 0;  i < BalloonsPool.Count; i++)
                {
                    BalloonsPool[i].position = startPos;
                    BalloonsPool[i].gameObject.SetActive(false);
                }
            }
        }

        foreach (Transform balloon in Balloons)
        {
            balloon.GetComponent<Collider2D>().enabled = true;
            balloon.transform.localScale = Vector3.one;
            balloon.transform.localPosition = Vector3.zero;
            balloon.gameObject.SetActive(true);
        }

        move = true;
    }

    private void Update()
    {
        if (move)
            MoveBalloons();
    }

    private void OnDestroy()
    {
        if(BalloonsPool != null)
        {
            for (int i = 0; i < BalloonsPool.Count; i++)
                Destroy(BalloonsPool[i].gameObject);

            BalloonsPool.Clear();
        }
    }

    // floating movement
    public void MoveBalloons()
    {
        // move stays false until a shake completes, so Update starts a new 5 s round only after
        // the previous one ends.
        move = false;
        foreach (Transform balloon in Balloons)
        {
            balloon.DOShakePosition(5, 0.5f, -1, 100, false).SetEase(Ease.InOutSine).OnComplete(() => move = true);
        }
    }


    // pool is an array of balloons
    // balloons can be active or non active
    private void GetInactiveBalloons(ref List<int> result)
    {
        result.Clear();
        for (int i = 0; i < BalloonsPool.Count; i++)
        {
            if (!BalloonsPool[i].gameObject.activeInHierarchy)
                result.Add(i);
        }
    }

    private void SpawnBalloon(int index, bool init = false)
    {
        // Spawn height starts at -7 in init mode and -10 otherwise, then a value in [-1, 2] is
        // subtracted. That gives y between -9 and -6 for init and between -12 and -9 otherwise,
        // with x random across the GetScreen bounds.
        Vector3 pos = Vector3.down * (init ? 7 : 10);
        pos.x = UnityEngine.Random.Range(GetScreen.left, GetScreen.right);
        pos.y -= UnityEngine.Random.Range(-1f, 2f);
        pos.z = -1f;
        BalloonsPool[index].transform.DORotate(Vector3.zero, 0f);
        BalloonsPool[index].position = pos;
        BalloonsPool[index].GetComponent<Collider2D>().enabled = true;
        BalloonsPool[index].gameObject.SetActive(true);
        BalloonsPool[index].localScale = Vector3.one;
        // Drag ends up between 4.5 and 10.
        BalloonsPool[index].GetComponent<Rigidbody2D>().drag = 8 + UnityEngine.Random.Range(-3.5f, 2f);
    }
}
