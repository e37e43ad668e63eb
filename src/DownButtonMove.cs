/*
 * Relays button presses to the static Press and Unpress events, which all instances share. Each
 * event is raised only when a handler is subscribed.
 */
using UnityEngine;

public class DownButtonMove : MonoBehaviour
{
    public delegate void Callback();

    public static event Callback Press;

    public static event Callback Unpress;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Pressed()
    {
        if (Press != null)
            Press();
    }

    public void Up()
    {
        if (Unpress != null)
            Unpress();
    }
}
