/*
 * Sends a fire object from its resting spot toward the pointer's world position, then puts it back
 * and hides it when the move ends.
 */
using UnityEngine;
using DG.Tweening;

public class ShotInBossPlayground : MonoBehaviour
{
    #region Uno
    public GameObject fire;
    private Vector3 startFirePosition;
    #endregion
    #region Methods
    void Start()
    {
        // The start is stored in local space, so the reset after each shot returns the fire to the
        // same spot relative to its parent.
        startFirePosition = fire.transform.localPosition;
    }
    void Update()
    {
    }
    public void Hit(float duration)
    {
        fire.gameObject.SetActive(true);
        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        fire.gameObject.transform.DOMove(target, duration).OnComplete(() => LateDisabledFire());
    }
    private void LateDisabledFire()
    {
        fire.gameObject.transform.localPosition = startFirePosition;
        fire.gameObject.SetActive(false);
    }
    #endregion
}
