/*
 * Turns a tap on a slimed lamp into the static ShotInSlime event, which every enabled
 * LampPostSlime handles by showing its light and raising CanCreateLampPost.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlimeLamp_controller : MonoBehaviour, IPointerDownHandler
{
    public static event Callback ShotInSlime;
    public delegate void Callback();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (ShotInSlime != null)
            ShotInSlime();
    }
}
