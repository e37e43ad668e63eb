/*
 * The edges of the main camera's view in world units, read anew on each access because the camera
 * moves and zooms.
 */
using UnityEngine;

public static class GetScreen
{
    static float HalfWidth { get { return Camera.main.orthographicSize * Camera.main.aspect; } }

    public static float left { get { return Camera.main.transform.position.x - HalfWidth; } }
    public static float right { get { return Camera.main.transform.position.x + HalfWidth; } }
    public static float top { get { return Camera.main.transform.position.y + Camera.main.orthographicSize; } }
}
