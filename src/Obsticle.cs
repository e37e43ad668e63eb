using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A playground obstacle the hero has to clear (PersonageHero taps it). The hero stops once it is within
/// reach and runs on when it is gone. A far shot cuts a spider's rope or crashes a meteor; a close hit
/// (CloseHit, e.g. a landed big spider) crashes it. Objects with their own tap handler clear themselves;
/// any other obstacle is simply removed.
/// </summary>
public class Obsticle : MonoBehaviour
{
    public bool CloseHit;

    public bool IsHeroNear { get; private set; }

    private bool locked;

    private SpiderScr spider { get { return GetComponent<SpiderScr>(); } }
    private Metor metor { get { return GetComponent<Metor>(); } }

    private void OnEnable()
    {
        IsHeroNear = false;
        if (locked)
        {
            locked = false;
            SetColliders(true);
        }
    }

    // Gone (crashed, cleared, back in a pool): the hero looks ahead again.
    private void OnDisable()
    {
        CheckHero();
    }

    public void SetNearMark()
    {
        IsHeroNear = true;
        CheckHero();
    }

    public Transform GetPositionForAFarShot()
    {
        return spider != null ? spider.GetFarShootPos() : transform;
    }

    // The shot is on its way: what it will remove no longer blocks the hero or takes another shot.
    // A spider keeps its colliders, it falls on them.
    public void FarHitActionPrepare()
    {
        if (spider == null && !HasOwnTap())
        {
            locked = true;
            SetColliders(false);
        }
    }

    public void FarHitAction()
    {
        if (spider != null)
        {
            spider.Fall();
        }
        else
        {
            Clear();
        }
    }

    public void CloseHitAction()
    {
        if (spider != null)
        {
            spider.CrashSpider();
        }
        else
        {
            Clear();
        }

        CheckHero();
    }

    private void Clear()
    {
        if (metor != null)
        {
            metor.CrashMeteor(false);
        }
        else if (!HasOwnTap())
        {
            gameObject.SetActive(false);
        }
    }

    private bool HasOwnTap()
    {
        return GetComponent<IPointerDownHandler>() != null;
    }

    private void SetColliders(bool on)
    {
        foreach (Collider2D col in GetComponents<Collider2D>())
        {
            col.enabled = on;
        }
    }

    // The hero stands while an obstacle is ahead of him and runs when the way is clear.
    private void CheckHero()
    {
        FindObjectOfType<PersonageHero>().Check4ObjectsAhead();
    }
}
