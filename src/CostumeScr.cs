/*
 * Raises the static TappedObject event with this object's HeroType when a LeanTouch finger press
 * raycasts onto this object's collider.
 */
using UnityEngine;
using Lean;
using GD;

public class CostumeScr : MonoBehaviour {

    public delegate void CallBack(Powers type);
    public static event CallBack TappedObject;
    public Powers HeroType;

    protected virtual void OnEnable()
    {
        LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerDown -= OnFingerDown;
    }

    public void OnFingerDown(LeanFinger finger)
    {
        Ray ray = finger.GetRay();

        RaycastHit hit;

        // Uses 3D physics, so only a 3D Collider on this object can register a tap.
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject == gameObject)
            {
                TappedObject(HeroType);
            }
        }
        
    }

}
