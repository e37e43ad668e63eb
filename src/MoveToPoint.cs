using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The tap surface of the road and sky levels: a tap on it sends the vehicle to that height.</summary>
public class MoveToPoint : MonoBehaviour, IPointerDownHandler
{
    public delegate void TapHandler(Vector3 point);
    public static event TapHandler UserTap;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (UserTap != null)
        {
            UserTap(Camera.main.ScreenToWorldPoint(eventData.position));
        }
    }
}
