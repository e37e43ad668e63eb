/*
 * Acts as a Body or Head slot that accepts a costume or mask by drop, or, for a tapped item with
 * the same name, by pointer down. A drop is matched on the dragged item's name and this slot's
 * tag. On a match, the item is reparented under the slot and both are hidden. The slot then raises
 * the item's Activate event, HideBody or HideHead where the item covers the base sprite, and
 * finally RacconOneItemDressed with the item name. Once the slot has a child it counts as filled,
 * which blocks further drops and pointer-down handling on it. The static events mirror those on
 * TapablePers, and listeners subscribe to both.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DropPesonResiver : MonoBehaviour, IDropHandler, IPointerDownHandler
{
    public delegate void Callback();
    public delegate void Callback2(string item);
    public static event Callback2 RacconOneItemDressed;
    public static event Callback DogOneItemDressed;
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

    private Animator anim;

    /// <summary>
    /// Returns the slot's first child, or null when the slot is empty; a successful drop makes the
    /// dragged item that child, so the slot fills after one item.
    /// </summary>
    public GameObject itemPosition
    {
        get
        {
            if (0 < transform.childCount)
            {
                return transform.GetChild(0).gameObject;
            }
            else
            {
                return null;
            }
        }
    }

    private GameObject player;

    private void Awake()
    {
    }

    private void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Acts only when the slot is empty and this object's name equals the tapped item's name.
        // It hides the tapped item and this slot's sprite but raises no events.
        if (!itemPosition && TapablePers.itemBeginTapable != null &&
            gameObject.name.Equals(TapablePers.itemBeginTapable.name))
        {
            TapablePers.itemBeginTapable.SetActive(false);
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        // Because the names differ, name and tag together pick at most one branch. A name with no
        // branch, or a body item dropped on a Head slot, changes nothing, and OnEndDrag then sends
        // the item back.
        if (!itemPosition && DragablePers.itemBeginDragged != null)
        {
            // super raises no HideBody, so the base body sprite stays visible under it; spider,
            // hulk and iron below do raise it.
            if (DragablePers.itemBeginDragged.name.Equals("super") && gameObject.CompareTag("Body"))
            {
                SetParent();
                if (ActivateSuper != null)
                {
                    ActivateSuper();
                }

                if (RacconOneItemDressed != null)
                {
                    RacconOneItemDressed("super");
                }
            }

            if (DragablePers.itemBeginDragged.name.Equals("spider") && gameObject.CompareTag("Body"))
            {
                SetParent();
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

            // bat, like super, activates its costume without hiding the body.
            if (DragablePers.itemBeginDragged.name.Equals("bat") && gameObject.CompareTag("Body"))
            {
                SetParent();
                if (ActivateBat != null)
                {
                    ActivateBat();
                }

                if (RacconOneItemDressed != null)
                {
                    RacconOneItemDressed("bat");
                }
            }

            if (DragablePers.itemBeginDragged.name.Equals("hulk") && gameObject.CompareTag("Body"))
            {
                SetParent();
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

            if (DragablePers.itemBeginDragged.name.Equals("iron") && gameObject.CompareTag("Body"))
            {
                SetParent();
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

            // Mask item names begin with Mask, and C_RacconDressControl uses that prefix to count
            // the item as a head item.
            if (DragablePers.itemBeginDragged.name.Equals("Maskbat") && gameObject.CompareTag("Head"))
            {
                SetParent();
                if (ActivateBatMask != null)
                {
                    ActivateBatMask();
                }

                if (RacconOneItemDressed != null)
                {
                    RacconOneItemDressed("Maskbat");
                }
            }

            if (DragablePers.itemBeginDragged.name.Equals("Maskiron") && gameObject.CompareTag("Head"))
            {
                SetParent();
                if (ActivateIronMask != null)
                {
                    ActivateIronMask();
                }

                if (RacconOneItemDressed != null)
                {
                    RacconOneItemDressed("Maskiron");
                }
            }

            // Only the spider and hulk masks raise HideHead; Maskbat and Maskiron leave the base
            // head showing.
            if (DragablePers.itemBeginDragged.name.Equals("Maskspider") && gameObject.CompareTag("Head"))
            {
                SetParent();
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

            if (DragablePers.itemBeginDragged.name.Equals("Maskhulk") && gameObject.CompareTag("Head"))
            {
                SetParent();
                if (ActivateHulkMask != null)
                {
                    ActivateHulkMask();
                }

                if (HideHead != null)
                {
                    HideHead();
                }

                // In every branch RacconOneItemDressed is raised last, after the activation and
                // hide events, so a listener that reaches its item limit acts after the visuals
                // have changed.
                if (RacconOneItemDressed != null)
                {
                    RacconOneItemDressed("Maskhulk");
                }
            }
        }
    }

    /// <summary>
    /// The new parent both fills this slot and tells DragablePers in OnEndDrag that the drop was
    /// accepted. The dragged item is deactivated, taps are allowed again, and this slot's own
    /// sprite is hidden.
    /// </summary>
    private void SetParent()
    {
        C_LevelController.Instance.canTap = true;

        DragablePers.itemBeginDragged.SetActive(false);
        DragablePers.itemBeginDragged.transform.SetParent(transform);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
}
