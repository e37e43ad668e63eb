/*
 * A drop slot for dragged characters. When an item is dropped during a drag and the slot is empty,
 * the item is parented and centred here, takes IDPos, is marked as standing, and TakePos and
 * StandInPosition fire. If the slot is occupied, the outcome depends on two things for each item:
 * whether its own first child's BoxCollider2D is active and enabled, and its isFirstDrag flag. Two
 * placed items swap slots and IDs. A fresh item pushes an occupant that came from a slot back to
 * the top row and takes its place. Any other combination changes nothing here, so OnEndDrag of the
 * dragged item snaps it back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// The place where the character stands up
public class DropPesonResiverAllFight : MonoBehaviour, IDropHandler
{
    public delegate void CallBack();
    /// <summary>
    /// Raised after any successful placement or swap.
    /// </summary>
    public static event CallBack TakePos;

    public delegate void CallBack2(string name);
    /// <summary>
    /// Carries the tag of the item placed in an empty slot.
    /// </summary>
    public static event CallBack2 StandInPosition;

    public GameObject itemPosition
    {
        get
        {
            if (transform.childCount < 0)
            {
                return transform.GetChild(0).gameObject;
            }

            return null;
        }
    }

    private Transform positionDestination;
    private int childCounter;

    /// <summary>
    /// The slot ID given to an item dropped into this slot while it is empty.
    /// </summary>
    public int IDPos;
    /// <summary>
    /// The string "empty" marks that no boss is set ahead of this slot.
    /// </summary>
    public string bossAhead = "empty";

    private void Awake()
    {
    }

    void Update()
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        bool firstChildEnabledItem = false;
        bool secondChildEnabledItem = false;
        Debug.Log("Stand");

        // Drops are handled only while DragablePersAllFight tracks a dragged item.
        if (!itemPosition && DragablePersAllFight.itemBeginDragged != null)
        {
            if (transform.childCount > 0)
            {
                // The first child is taken as the item already standing here.
                GameObject firstChild = transform.GetChild(0).gameObject;
                if (firstChild.transform.childCount > 0)
                {
                    GameObject objInFirstChildCollider =
                        firstChild.transform.GetChild(0).gameObject;

                    // Only the occupant's own first child is checked, and it must carry a
                    // BoxCollider2D or GetComponent yields null. isActiveAndEnabled is false if
                    // that object or its component is off.
                    firstChildEnabledItem = objInFirstChildCollider.GetComponent<BoxCollider2D>().isActiveAndEnabled;
                }

                if (DragablePersAllFight.itemBeginDragged.gameObject.transform.childCount > 0)
                {
                    GameObject objInSecondChildCollider =
                        DragablePersAllFight.itemBeginDragged.gameObject.transform.GetChild(0).gameObject;

                    // The same check is applied to the dragged item's first child.
                    secondChildEnabledItem = objInSecondChildCollider.GetComponent<BoxCollider2D>().isActiveAndEnabled;
                }

                if (firstChildEnabledItem && secondChildEnabledItem)
                {
                    // A false isFirstDrag means the item has already left the top row once.
                    bool isFirstObjDraging =
                        firstChild.gameObject.GetComponent<ColourController>().isFirstDrag;

                    bool isSecondObjDraging =
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag;

                    if (!isFirstObjDraging && !isSecondObjDraging)
                    {
                        // The dragged item's parent is saved before SetParent replaces it, so the
                        // occupant can move into the slot the dragged item came from.
                        Transform ParentTransformObjectBeginDrag = DragablePersAllFight.itemBeginDragged.transform.parent;
                        DragablePersAllFight.itemBeginDragged.transform.SetParent(transform);
                        DragablePersAllFight.itemBeginDragged.transform.localPosition = Vector2.zero;
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().isStandOnPos = true;
                        firstChild.transform.SetParent(ParentTransformObjectBeginDrag);
                        firstChild.transform.localPosition = Vector2.zero;
                        firstChild.gameObject.GetComponent<ColourController>().isStandOnPos = true;

                        // The IDs swap through a temporary. For example, dragged 3 and occupant 5
                        // become dragged 5 and occupant 3.
                        int tempID = DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().IDpos;
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().IDpos =
                            firstChild.gameObject.GetComponent<ColourController>().IDpos;
                        firstChild.gameObject.GetComponent<ColourController>().IDpos = tempID;

                        if (TakePos != null) TakePos();
                    }
                }
                else if (firstChildEnabledItem && secondChildEnabledItem==false)
                {
                    bool isFirstObjDraging =
                        firstChild.gameObject.GetComponent<ColourController>().isFirstDrag;
                    bool isSecondObjDraging =
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag;

                    // This applies only when the occupant came from a slot and the dragged item
                    // comes straight from the top row.
                    if (!isFirstObjDraging && isSecondObjDraging)
                    {
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().IDpos =
                            firstChild.gameObject.GetComponent<ColourController>().IDpos;

                        // ReturnToUpPosition depends on the occupant's startParentUp from its own
                        // first drag. It also destroys its marker and clears both stored parents.
                        firstChild.gameObject.GetComponent<ColourController>().ReturnToUpPosition();
                        firstChild.gameObject.GetComponent<DragablePersAllFight>().candrug = true;

                        // After this reparenting, OnEndDrag sees a new parent while isFirstDrag is
                        // still true, so it creates the marker.
                        DragablePersAllFight.itemBeginDragged.transform.SetParent(transform);
                        
                        print(DragablePersAllFight.itemBeginDragged.transform.parent.gameObject);
                        
                        DragablePersAllFight.itemBeginDragged.transform.localPosition = Vector2.zero;
                        
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>()
                            .isStandOnPos = true;
                        
                        if (TakePos != null) TakePos();
                    }
                }
            }
            else
            {
                ColourController itemColourController =
                    DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>();
                bool firstDrag =
                    DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag;

                // The training flag is set once, by a first-drag item whose tag differs from a
                // bossAhead that is not "empty".
                if ((DragablePersAllFight.itemBeginDragged.tag != bossAhead && bossAhead != "empty") && firstDrag &&
                    AllFightController.Instance.trainFinished == false)
                {
                    AllFightController.Instance.trainFinished = true;
                }
                else if (!firstDrag)
                {
                }

                // These updates run for every drop into an empty slot, whatever the training check
                // found.
                itemColourController.isStandOnPos = true;
                itemColourController.IDpos = IDPos;
                DragablePersAllFight.itemBeginDragged.transform.SetParent(transform);
                DragablePersAllFight.itemBeginDragged.transform.localPosition = Vector2.zero;

                if (TakePos != null) TakePos();
                // The item's tag is sent so listeners can tell which character stood here.
                if(StandInPosition != null) StandInPosition(DragablePersAllFight.itemBeginDragged.gameObject.tag);
            }
        }
    }
}
