/*
 * On a drop, sends the item held in DragableRoad.itemBeginDragged to the road matching this
 * target's ID, then sets DragableRoad.stand.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropPesonRoad : MonoBehaviour, IDropHandler
{
    public int ID;

    private void Awake()
    {
    }

    private void Update()
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        Debug.Log("Stand");
        if (DragableRoad.itemBeginDragged != null)
        {
            DragableRoad.itemBeginDragged.GetComponentInChildren<AHeroRoadController>().MoveToRoad(ID);
            DragableRoad.stand = true;
        }
    }
}
