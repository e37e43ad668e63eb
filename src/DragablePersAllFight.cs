/*
 * Lets the player drag a character with EventSystem pointer events. OnBeginDrag publishes the item
 * through the static itemBeginDragged, turns off its BoxCollider2D and stores its local position.
 * It stores the current parent as startParentUp on a first drag, or as startParentRoad afterwards.
 * OnDrag eases the item toward the pointer. A drop receiver may reparent the item, and since the
 * EventSystem sends OnDrop before OnEndDrag, OnEndDrag sees the result. An unchanged parent snaps
 * the item back, and a new parent on a first drag creates the Peppa marker.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

//! drug personage
public class DragablePersAllFight : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// This static is set in OnBeginDrag and cleared in OnEndDrag, so drop receivers read it during
    /// a drag and it is null between drags. Only one dragged item is tracked at a time.
    /// </summary>
    public static GameObject itemBeginDragged;
    private ColourController colourController;
    public bool candrug = true;

    public void Awake()
    {
        colourController = gameObject.GetComponent<ColourController>();
    }

    /// on start drug
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (candrug == true)
        {
            colourController.isStandOnPos = false;
            itemBeginDragged = gameObject;
            // With its collider off, the dragged item stops blocking pointer raycasts to the slot
            // beneath it.
            itemBeginDragged.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colourController.startPosition = transform.localPosition;
            // The top-row parent is recorded only on a first drag. Later drags record the slot
            // they leave.
            if (colourController.isFirstDrag == true)
            {
                colourController.startParentUp = transform.parent;
                colourController.StopScale();
                colourController.ResetScale();
            }
            else
            {
                colourController.startParentRoad = transform.parent;
            }
        }
    }

    /// processing drug
    public void OnDrag(PointerEventData eventData)
    {
        if (candrug == true)
        {
            colourController.StopScale();
            Vector3 screenPos;
            // This reads Input.mousePosition, not eventData.position, and its z is dropped when
            // the target is built.
            screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Outside world X from -20 to -7, the item stays where it last was.
            if (screenPos.x < -7 && screenPos.x > -20)
            {
                // Each event moves a tenth of the remaining gap, so the item trails the pointer.
                // For example, from 10 units away it moves 1 unit.
                transform.position = Vector3.Lerp(transform.position, new Vector3(screenPos.x, screenPos.y, 0),
                    0.1f);
            }
        }
    }

    //! on end drug
    public void OnEndDrag(PointerEventData eventData)
    {
        print("EndDrug");
        if (candrug == true)
        {
            itemBeginDragged.gameObject.GetComponent<BoxCollider2D>().enabled = true;

            // An unchanged parent means no receiver took the item, so it goes back to its stored
            // local position.
            if (transform.parent == colourController.startParentUp)
            {
                colourController.DestroyPeppa();
                colourController.ResetScale();
                transform.localPosition = colourController.startPosition;
            }
            else if (transform.parent == colourController.startParentRoad)
            {
                transform.localPosition = colourController.startPosition;
            }
            else if (transform.parent != colourController.startParentRoad &&
                     transform.parent != colourController.startParentUp)
            {
                print(colourController.Peppa);
                print(itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag);
                // A marker is created only if the Peppa prefab is assigned and the item is leaving
                // the top row for the first time. isFirstDrag then turns false, so later moves are
                // slot-to-slot.
                if (colourController.Peppa && itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag)
                {
                    colourController.CreatePeppa();
                    itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag = false;
                }
                else
                {
                }
            }
        }

        // The static is cleared even when dragging is disabled.
        itemBeginDragged = null;
    }

    //! returns from a wrong place
    public void MoveBack()
    {
        StartCoroutine(BackItem());
    }

    //! return object
    IEnumerator BackItem()
    {
        // Each frame covers 10 × deltaTime of the remaining gap, about one sixth at 60 fps. It
        // stops within 0.05 and snaps to the exact position.
        while (Vector3.Distance(transform.localPosition, colourController.startPosition) > 0.05f)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition,
                colourController.startPosition, Time.deltaTime * 10);
            yield return null;
        }

        transform.localPosition = colourController.startPosition;
    }
}
