/*
 * Moves the rigidbody's centre of mass onto Center at start, then raises the static OnPop event:
 * with true when the body hits an object tagged Finish, or false when a finger press lands on its
 * own collider, listened for only while enabled. Other collisions tween its rotation back upright
 * after a delay.
 */
using DG.Tweening;
using Lean;
using UnityEngine;

public class BalloonCenter : MonoBehaviour {
    public delegate void Callback(Transform victim, bool destroyer);
    public static event Callback OnPop;
    public Rigidbody2D _rigidbody;
    public Transform Center;
    public LayerMask LayerMask = -5;

    private void Init() {
        if (Center && _rigidbody) {
            // centerOfMass is in the body's local space, so the world point is converted first.
            _rigidbody.centerOfMass = _rigidbody.transform.InverseTransformPoint(Center.position);
        }
    }

    private void Start() {
        Init();
    }

    private void OnCollisionEnter2D(Collision2D hit) {
        if (hit.gameObject.tag.Equals("Finish"))
        {
            if (OnPop != null)
            {
                OnPop(transform, true);
            }
        }
        else
        {
            if (_rigidbody)
                _rigidbody.transform.DORotate(Vector3.zero, 3f).SetEase(Ease.InOutQuint).SetDelay(2f);
        }
        
    }
    
    void PopBalloon(LeanFinger finger)
    {
        var worldPos = finger.GetLastWorldPosition(0f, null);
        // A zero direction makes the raycast report only the collider under the touch point.
        RaycastHit2D raycast = Physics2D.Raycast(worldPos, Vector2.zero, 20f, LayerMask);

        if (raycast.collider!=null && raycast.collider.gameObject==this.gameObject)
        {
            if (OnPop != null) OnPop(transform, false);
        }
        
    }


    void OnEnable()
    {
        LeanTouch.OnFingerDown += PopBalloon;

    }

    void OnDisable()
    {
        LeanTouch.OnFingerDown -= PopBalloon;
    }
}
