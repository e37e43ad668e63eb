/*
 * Lets the player tap a costume or mask so it flies to the character instead of being dragged. A
 * tap is allowed only while canTap is set. It clears canTap, records the item in the shared static
 * itemBeginTapable, raises TapOnMask or TapOnCostume, and tweens the item to the Head or Body
 * object found by tag in Awake. When the tween completes, drag and tap are re-enabled and both
 * sprites are hidden. PostEvent then raises the same activation, hide and RacconOneItemDressed
 * events that DropPesonResiver raises for a drop. Any drag start raises StopMove, which kills
 * every running DOTween tween.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TapablePers : MonoBehaviour, IPointerDownHandler
{
    public delegate void Callback();
    public delegate void Callback2(string item);
    public static event Callback2 RacconOneItemDressed;
    public static event Callback ActivateSuper;
    public static event Callback ActivateSpider;
    public static event Callback ActivateIron;
    public static event Callback ActivateHulk;
    public static event Callback ActivateBat;
    public static event Callback ActivateIronMask;
    public static event Callback ActivateBatMask;
    public static event Callback ActivateSpiderMask;
    public static event Callback ActivateHulkMask;
    public static event Callback HideBody;
    public static event Callback HideHead;

    public static event Callback TapOnMask;
    public static event Callback TapOnCostume;

    /// <summary>
    /// Set on tap and cleared when the flight ends; DropPesonResiver reads it in OnPointerDown to
    /// match a tapped item to a slot by name.
    /// </summary>
    public static GameObject itemBeginTapable = null;

    /// <summary>
    /// Recorded as a local position on each tap, whereas DragablePers records a world position.
    /// </summary>
    public Vector3 startPosition { get; set; }

    private GameObject body;
    private GameObject head;
    private Transform startParent;

    private SpriteRenderer sprite;
    private float speed;

    public void Awake()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        // Looked up once in Awake; if several objects carry the same tag, Unity returns just one
        // of them as the flight target.
        body = GameObject.FindGameObjectWithTag("Body");
        head = GameObject.FindGameObjectWithTag("Head");
    }

    private void OnEnable()
    {
        DragablePers.StopMove += On_StopMove;
    }

    private void On_StopMove()
    {
        // KillAll stops every DOTween tween in the scene, not only this item's, and a killed tween
        // does not run its OnComplete.
        DOTween.KillAll();
    }

    private void OnDisable()
    {
        DragablePers.StopMove -= On_StopMove;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // canTap is shared with DragablePers and DropPesonResiver, so one tap blocks further taps
        // until this flight ends or another path sets it true again.
        if (C_LevelController.Instance.canTap)
        {
            C_LevelController.Instance.canTap = false;

            itemBeginTapable = gameObject;
            startPosition = transform.localPosition;
            startParent = transform.parent;

            // Names beginning with Mask fly to the head and all other names fly to the body; the
            // destination then decides which PostEvent branch can match.
            if (gameObject.name.StartsWith("Mask"))
            {
                if (TapOnMask != null)
                {
                    TapOnMask();
                }

                Move(head);
            }
            else
            {
                if (TapOnCostume != null)
                {
                    TapOnCostume();
                }

                Move(body);
            }
        }
    }

    private void Move(GameObject destination)
    {
        C_LevelController.Instance.canDrug = false;

        // The flight takes 1 second with DOTween's default ease. Inside the callback, PostEvent
        // still reads itemBeginTapable, so clearing it must stay last.
        transform.DOMove(destination.transform.position, 1f)
                   .OnComplete(() =>
                   {
                       C_LevelController.Instance.canDrug = true;
                       C_LevelController.Instance.canTap = true;

                       // Hides the base Body or Head sprite, then this item's sprite. The item
                       // itself stays active, whereas a dropped item is deactivated by SetParent.
                       destination.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                       sprite.enabled = false;

                       PostEvent(destination);

                       itemBeginTapable = null;
                   });
    }

    /// <summary>
    /// Matches the item's name against the destination tag. A name with no branch raises nothing,
    /// so the item ends up hidden without counting as dressed.
    /// </summary>
    private void PostEvent(GameObject destination)
    {
        // Example: tapping super flies it to the body and raises ActivateSuper and
        // RacconOneItemDressed with super; for SuperHippa that single item reaches the limit of
        // one.
        if (itemBeginTapable.name.Equals("super") && destination.CompareTag("Body"))
        {
            if (ActivateSuper != null)
            {
                ActivateSuper();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("super");
            }
        }

        // spider, hulk and iron also raise HideBody; super and bat do not.
        if (itemBeginTapable.name.Equals("spider") && destination.CompareTag("Body"))
        {
            if (ActivateSpider != null)
            {
                ActivateSpider();
            }

            if (HideBody != null)
            {
                HideBody();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("spider");
            }
        }

        if (itemBeginTapable.name.Equals("bat") && destination.CompareTag("Body"))
        {
            if (ActivateBat != null)
            {
                ActivateBat();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("bat");
            }
        }

        if (itemBeginTapable.name.Equals("hulk") && destination.CompareTag("Body"))
        {
            if (ActivateHulk != null)
            {
                ActivateHulk();
            }

            if (HideBody != null)
            {
                HideBody();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("hulk");
            }
        }

        if (itemBeginTapable.name.Equals("iron") && destination.CompareTag("Body"))
        {
            if (ActivateIron != null)
            {
                ActivateIron();
            }

            if (HideBody != null)
            {
                HideBody();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("iron");
            }
        }

        // Only Maskspider and Maskhulk raise HideHead; the bat and iron masks leave the base head
        // visible.
        if (itemBeginTapable.name.Equals("Maskbat") && destination.CompareTag("Head"))
        {
            if (ActivateBatMask != null)
            {
                ActivateBatMask();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskbat");
            }
        }

        if (itemBeginTapable.name.Equals("Maskiron") && destination.CompareTag("Head"))
        {
            if (ActivateIronMask != null)
            {
                ActivateIronMask();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskiron");
            }
        }

        if (itemBeginTapable.name.Equals("Maskspider") && destination.CompareTag("Head"))
        {
            if (ActivateSpiderMask != null)
            {
                ActivateSpiderMask();
            }

            if (HideHead != null)
            {
                HideHead();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskspider");
            }
        }

        if (itemBeginTapable.name.Equals("Maskhulk") && destination.CompareTag("Head"))
        {
            if (ActivateHulkMask != null)
            {
                ActivateHulkMask();
            }

            if (HideHead != null)
            {
                HideHead();
            }

            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskhulk");
            }
        }
    }
}
