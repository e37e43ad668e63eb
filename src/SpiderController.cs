/*
 * Spawns spider obstacles, each hanging from a web, while the hero is moving, and places pooled
 * explosions where spiders crash. Go and Stop events from the hero switch counting on and off.
 * Update adds time only while counting, and every 3 s of counted time it rolls for a new spider. A
 * spider is large only once 5 s of counted time have passed since the last large one.
 */
using UnityEngine;

public class SpiderController : MonoBehaviour
{
    #region Uno
    public GameObject SpiderPrefab, WebPrefab;
    public GameObject[] ExplosionPool;
    /// <summary>
    /// Seconds of counted time between spawn rolls.
    /// </summary>
    private float SmallInterval = 3;
    private float CurrentDistance;
    /// <summary>
    /// Counted seconds that must pass before a spawned spider may be large.
    /// </summary>
    private float BigInterval = 5;
    private float CurrentBigDistance;
    public Transform Parent;
    public Transform SpawnPosition;
    private bool CanCount;
    private int index, ExplodeIndex;
    #endregion
    #region Methods
    void Start()
    {
        // One spider is spawned at once; CurrentBigDistance is still 0, so this first one is
        // always small.
        SetObsticle();
    }
    private void OnEnable()
    {
        SpiderScr.Crash += SpiderCrash;
        PersonageHero.Go += Go;
        PersonageHero.Stop += Stop;
    }
    private void OnDisable()
    {
        SpiderScr.Crash -= SpiderCrash;
        PersonageHero.Go -= Go;
        PersonageHero.Stop -= Stop;
    }
    private void Stop()
    {
        CanCount = false;
    }
    private void Go()
    {
        CanCount = true;
    }
    private void SetObsticle()
    {
        index++;
        GameObject Spider = Instantiate(SpiderPrefab);
        GameObject Web = Instantiate(WebPrefab);
        Vector3 pos = SpawnPosition.position;
        float scal = Random.Range(0.7f, 0.85f);
        // Example: with 6 s counted since the last large spider, 6 >= 5 keeps a scale of 0.7–0.85
        // and resets the timer; otherwise the scale is 0.35–0.5. SpiderScr treats scale above 0.6
        // as big.
        if (CurrentBigDistance >= BigInterval)
        {
            CurrentBigDistance = 0;
        }
        else
        {
            scal = Random.Range(0.35f, 0.5f);
        }
        // Resetting here also restarts the 3 s roll countdown after the spawn in Start.
        CurrentDistance = 0;
        Spider.transform.localScale = Vector3.one * scal;
        Web.transform.localScale = Vector3.one * scal;
        Spider.transform.position = pos;
        Spider.transform.parent = Parent;
        // The web keeps the spider's x and z but sits at GetScreen.top.
        pos.y = GetScreen.top;
        Web.transform.position = pos;
        Web.transform.parent = Parent;
        Web.SetActive(true);
        Spider.SetActive(true);
    }
    /// <summary>
    /// Explosions are reused round-robin and wrap back to slot 0 at the end of the pool. Turning a
    /// slot off before turning it on again makes it go through OnDisable and OnEnable even if it
    /// was still showing.
    /// </summary>
    private void SpiderCrash(Transform tra, float scale)
    {
        ExplosionPool[ExplodeIndex].SetActive(false);
        ExplosionPool[ExplodeIndex].transform.parent = tra.parent;
        ExplosionPool[ExplodeIndex].transform.position = tra.position;
        ExplosionPool[ExplodeIndex].transform.localScale = Vector3.one * scale;
        ExplosionPool[ExplodeIndex].SetActive(true);
        ExplodeIndex++;
        if (ExplodeIndex >= ExplosionPool.Length)
        {
            ExplodeIndex = 0;
        }
    }
    void Update()
    {
        if (CanCount)
        {
            CurrentDistance += Time.deltaTime;
            CurrentBigDistance += Time.deltaTime;
            if (CurrentDistance >= SmallInterval)
            {
                CurrentDistance = 0;
                // Random.Range with ints excludes the upper bound, giving 0–100; values 20–100
                // pass, which is 81 of 101, about 80%.
                int rand = Random.Range(0, 101);
                if (rand >= 20)
                {
                    SetObsticle();
                }
            }
        }
    }
    #endregion
}
