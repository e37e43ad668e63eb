/*
 * Relays a button's press and release as the static Press and Unpress events; each raise is
 * skipped when no handler is subscribed.
 */
using UnityEngine;

public class UpButtonMove : MonoBehaviour
{
    public delegate void Callback();
    public static event Callback Press, Unpress;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Pressed()
    {
        if (Press != null)
        {
            Press();
        }
    }

    public void Up()
    {
        if (Unpress != null)
        {
            Unpress();
        }
    }
}
