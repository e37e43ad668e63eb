/*
 * Lets a character item be dragged onto drop targets through Unity's event system, gated by the
 * level controller's canDrug flag. Starting a drag raises StopMove, disables the item's collider
 * and records the item in the shared static itemBeginDragged, together with its start position and
 * parent. On release, an unchanged parent means no receiver took the item, so it tweens back. A
 * changed parent means a receiver reparented it, and further dragging is turned off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragablePers : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void Callback();
    public static event Callback StopMove;

    /// <summary>
    /// Drop receivers read this in OnDrop. It stays set after a successful drop and is cleared only
    /// when MoveBack finishes.
    /// </summary>
    public static GameObject itemBeginDragged = null;
    private Transform startParent;
    public Vector3 startPosition { get; set; }
    private Vector3 positionDestination { get; set; }
    public bool isInSlot { get; set; }
    public bool isCanDrag { get; set; }
    public bool isCanTapBack { get; set; }

    private BoxCollider2D boxCol;

    public void Awake()
    {
        boxCol = gameObject.GetComponent<BoxCollider2D>();
        isCanDrag = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (C_LevelController.Instance.canDrug)
        {
            if (StopMove != null)
            {
                StopMove();
            }

            // Turning the collider off lets the pointer reach the drop target beneath the dragged
            // item.
            boxCol.enabled = false;

            itemBeginDragged = gameObject;
            startPosition = itemBeginDragged.transform.position;
            startParent = itemBeginDragged.transform.parent;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (C_LevelController.Instance.canDrug && itemBeginDragged != null)
        {
            Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Each event moves the item 10 percent of the remaining distance toward the pointer
            // and flattens z to 0, so the item trails the cursor.
            itemBeginDragged.transform.position = Vector3.Lerp(itemBeginDragged.transform.position, new Vector3(curScreenPoint.x, curScreenPoint.y, 0), 0.1f);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (C_LevelController.Instance.canDrug && itemBeginDragged != null)
        {
            C_LevelController.Instance.canTap = true;

            // Unity runs the receiver's OnDrop before OnEndDrag, so by now a matching receiver has
            // already reparented the item.
            if (itemBeginDragged.transform.parent == startParent)
            {
                MoveBack();
                boxCol.enabled = true;
            }
            else
            {
                isCanDrag = false;
            }
        }
    }

    /// <summary>
    /// Locks both drag and tap for the 2-second return tween, then unlocks them and clears
    /// itemBeginDragged when the tween completes.
    /// </summary>
    public void MoveBack()
    {
        C_LevelController.Instance.canDrug = false;
        C_LevelController.Instance.canTap = false;

        itemBeginDragged.transform.DOMove(startPosition, 2f)
                    .OnComplete(() =>
                    {
                        C_LevelController.Instance.canDrug = true;
                        C_LevelController.Instance.canTap = true;

                        itemBeginDragged = null;
                    });
    }
}
