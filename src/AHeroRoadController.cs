/*
 * Moves the hero on a four-lane road and turns its collisions into game events. Lane changes and
 * tap targets both end in Move, which clamps the Y value and tweens to it, while the current lane
 * is kept in road. Collisions are sorted by the other object's tag. Each case raises static
 * events, which PlaygroundController turns into background speed changes, sets animator bools and
 * plays a sound. It also schedules DOVirtual delayed calls that later re-enable the obstacle's
 * collider, return pooled effects and raise SpeadNormalized. Fuel, time and background-stop events
 * from other controllers are subscribed in OnEnable.
 */
using DG.Tweening;
using UnityEngine;

public abstract class AHeroRoadController : MonoBehaviour
{
    public delegate void CallBack();

    /// <summary>
    /// These static events are shared by every hero instance. Each raise checks for null first
    /// because an event with no subscribers is null.
    /// </summary>
    public static event CallBack SpeadFaster;
    public static event CallBack SpeadNormalized;
    public static event CallBack SpeadSlowly;
    public static event CallBack SpeadStop;
    public static event CallBack SpeadWerySlow;
    public static event CallBack StopSpeedBack;

    public static event CallBack EatBattary;
    public static event CallBack GotInObsticle;
    public static event CallBack GotInHole;
    public static event CallBack GotInBalloon;
    public static event CallBack GotInPlane;
    public static event CallBack StartSwipe;

    /// <summary>
    /// Cleared by StopMoveOnRoad; nothing in this class sets it back to true.
    /// </summary>
    protected bool canMove = true;
    /// <summary>
    /// Current lane, from 1 (top, Y 1.96) to 4 (bottom, Y -2.84); MoveUp and MoveDown keep it in
    /// that range.
    /// </summary>
    private int road = 1;
    private float maxLocalPosY = 3.81f;
    private float minLocalPosY = -4.36f;
    protected bool swiped;
    Animator anim;
    PolygonCollider2D coll;
    Transform transf;

    void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        coll = gameObject.GetComponent<PolygonCollider2D>();
        transf = transform;
    }

    protected virtual void OnEnable()
    {
        RoadController.TimeEnd += StopMoveWhenFuelEnd;
        RoadController.FuelEnd += StopMoveWhenFuelEnd;

        SkyController.TimeEnd += StopMoveWhenEnergyEnd;
        SkyController.FuelEnd += StopMoveWhenEnergyEnd;

        PlaygroundController.BgStop += StopMoveAnim;

        MoveToPoint.UserTap += MoveToPont;
    }

    protected virtual void OnDisable()
    {
        RoadController.TimeEnd -= StopMoveWhenFuelEnd;
        RoadController.FuelEnd -= StopMoveWhenFuelEnd;

        SkyController.TimeEnd -= StopMoveWhenEnergyEnd;
        SkyController.FuelEnd -= StopMoveWhenEnergyEnd;

        PlaygroundController.BgStop -= StopMoveAnim;
        MoveToPoint.UserTap -= MoveToPont;
    }

    /// <summary>
    /// Raises StartSwipe 3 seconds after the call; the delay is a DOTween tween, so clearing
    /// DOTween before then cancels it.
    /// </summary>
    protected void PostEventSwipe()
    {
        DOVirtual.DelayedCall(3, () =>
        {
            if (StartSwipe != null)
            {
                StartSwipe();
            }
        });
    }

    protected GameObject CheckPoint(Vector3 vect)
    {
        // Only colliders on layer 17 (mask 1 << 17) are tested. If several overlap the point, the
        // first in the array is returned, and null comes back if none do.
        Collider2D[] allmapobjects = Physics2D.OverlapPointAll(vect, 1 << 17);
        GameObject hitted = null;
        if (allmapobjects.Length > 0)
        {
            hitted = allmapobjects[0].gameObject;
        }
        return hitted;
    }

    void MoveUp()
    {
        // At lane 1 the index stays put, but MoveToRoad still runs and tweens the hero back onto
        // the lane line.
        if (road > 1)
        {
            road--;
        }
        MoveToRoad(road);
    }

    void MoveDown()
    {
        if (road < 4)
        {
            road++;
        }
        MoveToRoad(road);
    }
    void StopMoveVertical()
    {
        // Passing false kills this transform's tweens without completing them, leaving the hero
        // wherever the Y tween had reached.
        transf.DOKill(false);
    }

    /// <summary>
    /// Empty hooks for subclasses to override; the base does nothing.
    /// </summary>
    public virtual void Run()
    {

    }

    public virtual void Atack()
    {

    }

    public virtual void RunDubler(Transform parrentForPlane)
    {

    }

    public virtual void AtackDubler()
    {

    }

    public virtual void MoveToRoad(int index)
    {
        // Indices outside 1 to 4 match no case, so the call does nothing.
        switch (index)
        {
            case 1:
                Move(1.96f);
                break;
            case 2:
                Move(0.48f);
                break;
            case 3:
                Move(-0.95f);
                break;
            case 4:
                Move(-2.84f);
                break;
        }
    }

    /// <summary>
    /// Only the Y of the tapped point is used; X is ignored and Move clamps the value to the road.
    /// </summary>
    public void MoveToPont(Vector3 point)
    {
        Move(point.y);
    }

    public virtual void Move(float Y)
    {
        // Clamps to the outer lanes: a tap at Y 3.0 becomes 1.96 and one at -5 becomes -2.84.
        if (Y > 1.96f)
            Y = 1.96f;
        if (Y < -2.84f)
            Y = -2.84f;

        // Tweens world Y over 1 second, and OutBack overshoots the target slightly before
        // settling. This code does not kill a running tween before starting a new one.
        transform.DOMoveY(Y, 1, false).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// When road time or fuel runs out, this only raises SpeadWerySlow; PlaygroundController then
    /// winds the background down gradually.
    /// </summary>
    void StopMoveWhenFuelEnd()
    {
        if (SpeadWerySlow != null)
        {
            SpeadWerySlow();
        }
    }

    void StopMoveWhenEnergyEnd()
    {
        // When sky time or energy runs out, this waits 3 seconds, then plays the sound and fires
        // the animator's Down trigger.
        DOVirtual.DelayedCall(3, () =>
        {
            AudioController.PlaySound("yletel");
            GoDown();
        });
    }
    public void StopMoveOnRoad()
    {
        canMove = false;
    }

    void GoMove()
    {
        if (SpeadNormalized != null)
        {
            SpeadNormalized();
        }
        anim.SetBool("Stop", false);
    }

    void GoDown()
    {
        anim.SetTrigger("Down");
    }

    void StopMoveAnim()
    {
        anim.SetBool("Stop", true);
    }

    /// <summary>
    /// Each branch tests a different tag, so at most one runs per collision. The delayed calls fire
    /// in order of their seconds, not in the order they are written.
    /// </summary>
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Arrow"))
        {
            // Scheduled before the collider is disabled; 1 second later it re-enables the arrow's
            // collider so it can be hit again, and restores normal speed.
            DOVirtual.DelayedCall(1, () =>
            {
                collision.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            // Turning the collider off at once keeps the same arrow from triggering again while
            // the hero passes through it.
            collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

            if (SpeadFaster != null)
            {
                SpeadFaster();

            }
            // Clears any energy, hole or obstacle animation state so the boost shows the plain
            // run.
            anim.SetBool("Energy", false);
            anim.SetBool("InHole", false);
            anim.SetBool("Obstacle", false);
            AudioController.PlaySound("Strelka");
        }
        if (collision.gameObject.tag.Equals("Battary"))
        {
            // The battery is returned through its controller. The Energy animation then runs for
            // 0.8 seconds before speed is normalized, and no speed event is raised at the moment
            // of the hit.
            collision.gameObject.GetComponent<BattaryController>().Destroy();
            if (EatBattary != null)
            {
                EatBattary();
            }
            anim.SetBool("Energy", true);
            AudioController.PlaySound("Batareiki");
            DOVirtual.DelayedCall(0.8f, () =>
            {
                anim.SetBool("Energy", false);
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
        }
        if (collision.gameObject.tag.Equals("Hole"))
        {
            // A hole raises both the general obstacle event and GotInHole; its collider stays off
            // for 3 seconds while InHole shows for 0.5.
            if (GotInObsticle != null)
                GotInObsticle();
            if (GotInHole != null)
            {
                GotInHole();
            }
            DOVirtual.DelayedCall(3, () =>
            {
                collision.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            anim.SetBool("InHole", true);
            AudioController.PlaySound("car-hole");
            DOVirtual.DelayedCall(0.5f, () =>
            {
                anim.SetBool("InHole", false);
            });
        }
        if (collision.gameObject.tag.Equals("Buckler"))
        {
            // StopSpeedBack makes PlaygroundController run the background backwards at speed 20
            // for 0.2 seconds, which gives a knock-back.
            if (StopSpeedBack != null)
            {
                StopSpeedBack();
            }
            collision.gameObject.GetComponent<BucklerController>().Destroy();
            if (GotInObsticle != null)
                GotInObsticle();
            // The explosion is taken from the pool at the obstacle's localPosition and returned 2
            // seconds later. Speed normalizes after 1 second, and the Obstacle bool is held for
            // only 0.1 seconds.
            GameObject explosion = PoolManager.GetObject("ComicExplosion", collision.gameObject.transform.localPosition);
            DOVirtual.DelayedCall(1, () =>
            {
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            DOVirtual.DelayedCall(2, () =>
            {
                explosion.gameObject.GetComponent<PoolObject>().ReturnToPool();
            });
            anim.SetBool("Obstacle", true);
            AudioController.PlaySound("vzriv");
            DOVirtual.DelayedCall(0.1f, () =>
            {
                anim.SetBool("Obstacle", false);
            });
        }
        if (collision.gameObject.tag.Equals("Wheel"))
        {
            if (StopSpeedBack != null)
            {
                StopSpeedBack();
            }
            // Wheels are handled like bucklers, including the BucklerController lookup, but show
            // the ExplosionText effect.
            collision.gameObject.GetComponent<BucklerController>().Destroy();
            if (GotInObsticle != null)
                GotInObsticle();
            GameObject explosion = PoolManager.GetObject("ExplosionText", collision.gameObject.transform.localPosition);
            DOVirtual.DelayedCall(1, () =>
            {
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            DOVirtual.DelayedCall(2, () =>
            {
                explosion.gameObject.GetComponent<PoolObject>().ReturnToPool();
            });
            anim.SetBool("Obstacle", true);
            AudioController.PlaySound("vzriv");
            DOVirtual.DelayedCall(0.1f, () =>
            {
                anim.SetBool("Obstacle", false);
            });
        }
        // Water raises SpeadSlowly instead of pushing the background back. It keeps its collider
        // off for 2 seconds and places the splash at the world position, with no animator bool
        // change.
        if (collision.gameObject.tag.Equals("Water"))
        {
            AudioController.PlaySound("Puddle");
            DOVirtual.DelayedCall(2, () =>
            {
                collision.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            if (SpeadSlowly != null)
            {
                SpeadSlowly();
            }
            if (GotInObsticle != null)
                GotInObsticle();
            GameObject waterSplash = PoolManager.GetObject("WaterSplash", collision.gameObject.transform.position);
            DOVirtual.DelayedCall(2, () =>
            {
                waterSplash.gameObject.GetComponent<PoolObject>().ReturnToPool();
            });
        }
        // Balloons and planes are removed through their own controllers and raise their own event
        // besides GotInObsticle. They raise no speed event on impact, only SpeadNormalized after 1
        // second.
        if (collision.gameObject.tag.Equals("Balloon"))
        {
            AudioController.PlaySound("vzriv");
            collision.gameObject.GetComponent<BallonController>().Destroy();
            if (GotInObsticle != null)
                GotInObsticle();
            if (GotInBalloon != null)
            {
                GotInBalloon();
            }
            GameObject explosion = PoolManager.GetObject("ComicExplosion", collision.gameObject.transform.localPosition);
            DOVirtual.DelayedCall(1, () =>
            {
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            DOVirtual.DelayedCall(2, () =>
            {
                explosion.gameObject.GetComponent<PoolObject>().ReturnToPool();
            });
            anim.SetBool("Obstacle", true);
            DOVirtual.DelayedCall(0.1f, () =>
            {
                anim.SetBool("Obstacle", false);
            });
        }
        if (collision.gameObject.tag.Equals("Plane"))
        {
            AudioController.PlaySound("vzriv");
            collision.gameObject.GetComponent<PlaneController>().Destroy();
            if (GotInObsticle != null)
                GotInObsticle();
            if (GotInPlane != null)
            {
                GotInPlane();
            }
            GameObject explosion = PoolManager.GetObject("ComicExplosion", collision.gameObject.transform.localPosition);
            DOVirtual.DelayedCall(1, () =>
            {
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            DOVirtual.DelayedCall(2, () =>
            {
                explosion.gameObject.GetComponent<PoolObject>().ReturnToPool();
            });
            anim.SetBool("Obstacle", true);
            DOVirtual.DelayedCall(0.1f, () =>
            {
                anim.SetBool("Obstacle", false);
            });
        }
        // A crow is bumped rather than removed and also raises GotInHole; its collider stays off
        // for 4 seconds, the longest of all the cases.
        if (collision.gameObject.tag.Equals("Crow"))
        {
            AudioController.PlaySound("VoronaCollision");
            collision.gameObject.GetComponent<CrowController>().Bump();
            if (GotInObsticle != null)
                GotInObsticle();
            if (GotInHole != null)
            {
                GotInHole();
            }
            DOVirtual.DelayedCall(4, () =>
            {
                collision.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
                if (SpeadNormalized != null)
                {
                    SpeadNormalized();
                }
            });
            collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            anim.SetBool("Obstacle", true);
            DOVirtual.DelayedCall(0.1f, () =>
            {
                anim.SetBool("Obstacle", false);
            });
        }
    }

    /// <summary>
    /// Leaving any collision, whatever its tag, restores normal speed and clears the Stop animator
    /// bool.
    /// </summary>
    public virtual void OnCollisionExit2D(Collision2D collision)
    {
        GoMove();
    }
}
