/*
 * Holds the bounds and offset for a horizontally dragged road piece. Awake caches its Collider2D,
 * its Rigidbody2D and its starting position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


public class DragableRoad : MonoBehaviour {

    public static bool stand;
    public static GameObject itemBeginDragged = null;
    private float maxX = 3.5f;
    private float minX = -3.5f;
    private float ofsetX = -8f;
    private Vector3 startPosX;
    private Collider2D coll;
    private Rigidbody2D rb;
    private float deltaPosition;

    private void Awake()
    {
        coll = gameObject.GetComponent<Collider2D>();
        rb = gameObject.GetComponent<Rigidbody2D>();
        // Stores the full position taken in Awake, despite the X in the name.
        startPosX = transform.position;
    }

    private void Update()
    {
    }
}
