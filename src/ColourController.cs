/*
 * Holds the drag state of a placeable character that DragablePersAllFight and
 * DropPesonResiverAllFight read and write: the start position, the original parents, the slot ID,
 * and flags for a first drag and for standing in a slot. It also runs an attention hint. Once
 * startTimerScale is set, Update waits 500 frames, then starts a punch-scale that repeats every 7
 * s while the item has never left the top row. StopScale cancels the hint. The Peppa prefab is
 * created as a child once the item is placed and removed on return.
 */
using DG.Tweening;
using UnityEngine;

public class ColourController : MonoBehaviour
{
    public GameObject Peppa;
    public GameObject Light;
    /// <summary>
    /// This field hides the inherited transform, so inside this class transform means this cached
    /// reference, set in Awake.
    /// </summary>
    private Transform transform;
    /// <summary>
    /// The slot ID of this item; drop receivers overwrite or swap it.
    /// </summary>
    public int IDpos;

    private float timerScale;
    private GameObject peppa;

    public bool isFirstDrag = true;

    /// <summary>
    /// field: SerializeField serializes each auto-property's backing field, so these values appear
    /// in the Inspector.
    /// </summary>
    [field: SerializeField] public Vector3 startPosition { get; set; }
    [field: SerializeField] public bool isInSlot {get; set; }
    [field: SerializeField] public bool isCanDrag {get; set; }
    [field: SerializeField] public bool isCanTapBack { get; set; }
    [field: SerializeField] public Transform startParentUp {get; set; }
    [field: SerializeField] public Transform startParentRoad {get; set; }
    [field: SerializeField] public Vector3 positionDestination { get; set; }
    [field: SerializeField] public bool isStandOnPos { get; set; }
    [field: SerializeField] public bool startHit { get; set; }
    [field: SerializeField] public bool startTimerScale { get; set; }

    void Awake()
    {
        transform = gameObject.GetComponent<Transform>();
        isCanDrag = true;
    }

    void Start()
    {
    }

    void Update()
    {
        if (startTimerScale)
        {
            // This counts frames, not seconds, so 500 frames is about 8.3 s at 60 fps but varies
            // with frame rate.
            timerScale++;
            if (timerScale >= 500)
            {
                StartScale();
                startTimerScale = false;
                timerScale = 0;
            }
        }
    }

    private void OnEnable()
    {
        AllFightController.DestroyAllBoss += On_DestroyAllBoss;
    }

    private void OnDisable()
    {
        AllFightController.DestroyAllBoss -= On_DestroyAllBoss;
    }

    /// <summary>
    /// Once all bosses are destroyed, dragging is switched off.
    /// </summary>
    void On_DestroyAllBoss()
    {
        GetComponent<DragablePersAllFight>().candrug = false;
    }

    public void ReturnToUpPosition()
    {
        DestroyPeppa();
        isFirstDrag = true;
        gameObject.transform.SetParent(startParentUp);
        gameObject.transform.localPosition = Vector2.zero;
        ResetScale();
        // Clearing both parents makes the next drag record them afresh. Because isFirstDrag is
        // true, that drag stores startParentUp again.
        startParentUp = null;
        startParentRoad = null;
    }

    public void Scale()
    {
        transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0), 3, 10, 1);
    }

    public void ResetScale()
    {
        // Scale 2 is the resting size that the punch tween oscillates around.
        transform.localScale = new Vector3(2, 2, 0);
    }

    public void StartScale()
    {
        if (isFirstDrag == true)
        {
            // The first punch runs at once, and the next repeats every 7 s until CancelInvoke in
            // StopScale.
            InvokeRepeating("Scale", 0, 7);
        }
    }

    public void StopScale()
    {
        timerScale = 0;
        startTimerScale = false;
        // DOKill stops any punch still running, so the scale doesn't keep changing after the hint
        // is cancelled.
        transform.DOKill();
        CancelInvoke();
    }

    public void CreatePeppa()
    {
        // Only the latest instance is kept in peppa, and that is the one DestroyPeppa removes.
        peppa = Instantiate(Peppa);
        peppa.transform.SetParent(gameObject.transform);
        peppa.transform.localPosition = Vector2.zero;
        // Vector2.one converts to (1, 1, 0).
        peppa.transform.localScale = Vector2.one;
    }

    public void DestroyPeppa()
    {
        Destroy(peppa);
    }

    public void StartRedLight()
    {
        Light.SetActive(true);
    }

    public void StopRedLight()
    {
        Light.SetActive(false);
    }
}
