/*
 * Drives the player hero from touch input, physics contacts and tweens, and keeps an Animator and
 * a State field in step. A finger down casts at the touch point. An obstacle there gets either a
 * close hit or a far shot, and empty space gets a far shot at a movable target object. Collisions
 * are sorted by tag into a fall, a tornado ride or a shock, and each of these sets State to
 * Falling, which blocks further input. ShowUp must finish before far shots fire, and Update raises
 * the static Go or Stop events when the moving flag changes.
 */
using UnityEngine;
using DG.Tweening;

public class PersonageHero : MonoBehaviour {


	public SpriteRenderer eyes;
    ShotInBossPlayground shot;

    Animator HeroAnim;

    public LaserGun Laser;
    public ParticleWeapon HeroParticleWeapons;
    public ParticleSystem CloseShotParticles;

    public enum state {
		Standing,
		Running,
		CloseHit,
		FarHit,
		Falling
	}
    public enum HeroType
    {
        super,spider,bat,hulk,iron
    }
    public HeroType Type;

    public state State;

	bool isStanding = false;

    bool initialized = false;

	bool isMoving = false;
    bool isWinner = false;
	bool prewMoving;

	/// <summary>
	/// -5 has every bit set except bit 2, so casts hit every layer except layer 2.
	/// </summary>
	public LayerMask LayerMask = -5;

	public float FarHitDuration = 0.5f;

	/// <summary>
	/// Scene object used as the far-shot aim point when the touch hits no obstacle; recreated on
	/// demand if destroyed.
	/// </summary>
	GameObject Empty ;

    #region events
    public delegate void Callback();
    /// <summary>
    /// Static, so handlers are shared by every hero instance.
    /// </summary>
    public static event Callback Stop, StopWinn, Go, Initialized;
    #endregion
    void Awake()
	{
		Empty = new GameObject("Target Touch FarHit");
        shot = gameObject.GetComponent<ShotInBossPlayground>();
        HeroAnim = GetComponent<Animator>();
    }
    protected virtual void OnEnable()
    {
        PlaygroundController.LevelWon += WinAct;
        PlaygroundController.BossTime += Stand;
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {

        PlaygroundController.LevelWon -= WinAct;
        PlaygroundController.BossTime -= Stand;
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
    }
    /// <summary>
    /// Touches are ignored entirely while State is Falling.
    /// </summary>
    void OnFingerDown(Lean.LeanFinger finger)
	{
        if (State != state.Falling)
        {
            
            // Try and find a component on the object we hit
            RaycastHit2D hit = Physics2D.Raycast(finger.GetWorldPosition(0f), Vector2.zero, 20f, LayerMask);
            var pos = finger.GetWorldPosition(0f);
            pos.z = -2;
            if (Empty != null)
            {
                // The aim target follows every touch, even one that lands on an obstacle.
                Empty.transform.position = pos;
            }
          

            if (hit.collider != null)
            {
                var Obst = hit.collider.gameObject.GetComponent<Obsticle>();
                if (Obst != null)
                {
                    if (!Obst.CloseHit)
                    {
                        // Far-hit obstacles react after FarHitDuration, and only then is the path
                        // ahead re-checked.
                        FarHit(Obst);
                        Obst.FarHitActionPrepare();
                        DOVirtual.DelayedCall(FarHitDuration, () => { Obst.FarHitAction(); Check4ObjectsAhead(); });
                    }
                    else
                    {
                        if (Obst.IsHeroNear)
                        {
                            Obst.CloseHitAction();
                            CloseHitAct();
                        }
                        else
                        {
                            // A close-hit obstacle that is still out of reach is shot at from
                            // range instead.
                            FarHit(Obst);
                            Check4ObjectsAhead();
                        }


                    }
                }
            }
            else
            {
                if (Empty != null)
                {
                    FarHit(null);
                }
            }
        }
    }

	/// <summary>
	/// Replaces the aim target, slides the hero in along local x over two seconds, and only on
	/// completion sets initialized and raises Initialized.
	/// </summary>
	public void ShowUp()
	{
		Destroy(Empty);
		Empty = new GameObject("TouchTarget");
		// Aspect × 100 truncated: 4:3 gives 133 and lands at x −7, while 16:9 gives 177 and lands
		// at −9.
		int camAspect = (int)( Camera.main.aspect * 100);
		int pos = 0;

		if (camAspect > 130 && camAspect < 140)
		{
			pos = -7;
		}
		else
		{
			pos = -9;
		}
            
		transform.DOLocalMoveX(pos, 2).OnComplete(()=>{initialized = true;if(Initialized != null)Initialized();});
		if (HeroAnim == null)
		{
			HeroAnim = GetComponent<Animator>();
		}

		Run();

	}

	/// <summary>
	/// Entering a trigger flags the obstacle as near, which the close-hit branch of OnFingerDown
	/// checks.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		Obsticle Obst = coll.gameObject.GetComponent<Obsticle>();
		if (Obst != null)
		{
			Obst.SetNearMark();
		}

	}

	void OnCollisionEnter2D(Collision2D coll)
	{
        Vibration.Vibrate(30);
        


		bool trig = false;
        bool tornado = false;
        bool light = false;
        // Tags in this list count as a fall. "Spider" is added below only when a SpiderScr is
        // present.
        if (coll.gameObject.tag.Equals("Luk") || 
		    coll.gameObject.tag.Equals("Kran") || 
		    coll.gameObject.tag.Equals("Krater") || 
		    coll.gameObject.tag.Equals("Meteor")||
		    coll.gameObject.tag.Equals("Box")||
			coll.gameObject.tag.Equals("SlimeSmall")||
			coll.gameObject.tag.Equals("SlimeBig")||
			coll.gameObject.tag.Equals("SpikeBall"))
		{

			trig = true;
		}
        if (coll.gameObject.tag.Equals("Strike") || coll.gameObject.tag.Equals("StrikeBall"))
        {
            light = true;
        }
        // The hero is reparented beside the tornado at local (2,0) for two seconds, then restored
        // to its old parent and local position. The tornado's child box collider stays disabled.
        if(coll.gameObject.tag.Equals("TornadoSmall"))
        {
            tornado = true;
			Vector3 old = gameObject.transform.localPosition;
			Transform oldParent = gameObject.transform.parent;
            var boxColl = coll.gameObject.GetComponentInChildren<BoxCollider2D>();
            boxColl.enabled = false;
            var par = coll.gameObject.transform.parent;
			gameObject.transform.parent = par;
			gameObject.transform.localPosition = new Vector3(2,0);
			print(gameObject.transform.localPosition);
			DOVirtual.DelayedCall(2, () => { gameObject.transform.parent = oldParent; gameObject.transform.localPosition = old; });
        }
        Debug.Log("coll.tag = " + coll.gameObject.tag + "\ntrig = " + trig);
		if (coll.gameObject.tag.Equals("Meteor"))
		{
			Metor met = coll.gameObject.GetComponent<Metor>();
			if(met!=null)
			met.CrashMeteor(false);
		}
		if (coll.gameObject.tag.Equals("Box"))
		{
			BoxController Box = coll.gameObject.GetComponent<BoxController>();
            if (Box != null)
                Box.DestroyBox();
		}
		if (coll.gameObject.tag.Equals("Spider"))
		{
			SpiderScr Spider = coll.gameObject.GetComponent<SpiderScr>();
            if (Spider != null)
                trig = true;
		}
		// A single object has a single tag, so at most one of these branches runs; other tags only
		// vibrate and log.
		if (trig && !tornado && !light)
		{
			Fall();
		} 
        else if (!trig && !light && tornado)
        {
            FlyInTorn();
        }
        else if (!trig && light && !tornado)
        {
            ShutLighting();
        }

    }

    /// <summary>
    /// Ignored while falling; it does not update the animator.
    /// </summary>
    public void SetMoovingState()
    {
        if (State != state.Falling)
        {
            isMoving = true;
            State = state.Running;
        }
    }

	public void SetIdleState()
	{
		State = state.Standing;
	}

	/// <summary>
	/// Five horizontal linecasts, one unit apart upward from the hero, each 4.5 units long. The
	/// first non-trigger Obsticle not tagged TornadoSmall counts as blocking.
	/// </summary>
	bool IsObsticleAhead()
	{
		var rayCount = 5;
		for (int i = 0; i < rayCount; i++) 
		{
			Vector3 startPoint = transform.position + Vector3.up * i;
			Vector3 endPoint = transform.position + Vector3.right * 4.5f + Vector3.up * i;

			Debug.DrawLine(startPoint, endPoint, Color.red, 2f);

			RaycastHit2D hit = Physics2D.Linecast(startPoint, endPoint, LayerMask);

			if (hit.collider != null)
			{
				/// If trigger -> continue
				if (hit.collider.gameObject.GetComponent<Obsticle>() != null && !hit.collider.isTrigger && !hit.collider.gameObject.tag.Equals("TornadoSmall"))
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// After a win the hero always stands; otherwise it stands only while something blocks the path
	/// ahead.
	/// </summary>
	public void Check4ObjectsAhead()
	{		
        {
            if (!isWinner)
            {
                bool foundOBj = IsObsticleAhead();

                if (foundOBj)
                {
                    // We have an obsticle, we have to stop
                    isStanding = true;

                }
                else
                {
                    isStanding = false;
                }

            }
            else
            {
                isStanding = true;
            }

		    HeroAnim.SetBool("isStanding", isStanding);
        }
	}

	void Run()
	{
		HeroAnim.SetBool("isStanding", false);
		isMoving = true;
		State = state.Running;
	}

	void Stand()
	{
		HeroAnim.SetBool("isStanding", true);
		isMoving = false;
		State = state.Standing;
	}

	/// <summary>
	/// Raises Stop directly, and Update later raises Stop again when it sees isMoving change. The
	/// world position captured on entry is put back at the end.
	/// </summary>
	void Fall()
	{
        AudioController.PlaySound("padaet 1");
		Vector3 oldT = gameObject.transform.position;
		State = state.Falling;
		if (Stop != null)
			Stop();
		isMoving = false;
		HeroAnim.SetTrigger("Fall");
		Check4ObjectsAhead();
		gameObject.transform.position = oldT;
	}
    void FlyInTorn()
    {
        State = state.Falling;
        if (Stop != null)
            Stop();
        isMoving = false;
        HeroAnim.SetTrigger("FlyTorn");
        Check4ObjectsAhead();
    }
    void ShutLighting ()
    {
		AudioController.PlaySound("throu_electric-short");
        State = state.Falling;
        if (Stop != null)
            Stop();
        isMoving = false;
        HeroAnim.SetTrigger("Shut");
        // Invoked by name after two seconds to let the animator leave the shock state.
        Invoke("StopShut",2);
        Check4ObjectsAhead();
    }
    void StopShut()
    {
        HeroAnim.SetBool("StopShut", true);
        HeroAnim.SetBool("isStanding", false);
    }

    /// <summary>
    /// Far shots use the "_2" sound of each hero type and close hits the "_1" sound; an unmatched
    /// type plays the empty name.
    /// </summary>
    void PlayEffect(bool isFarhit = true)
    {
		string soundName = string.Empty;
        switch (Type)
        {
            case HeroType.super:
			soundName = "su_2";
                if (!isFarhit)
				soundName = "su_1";
                break;
            case HeroType.bat:
			soundName = "bt_2";
                if (!isFarhit)
				soundName = "bt_1";
                break;
            case HeroType.spider:
			soundName = "sp_2";
                if (!isFarhit)
				soundName = "sp_1";
                break;
            case HeroType.hulk:
			soundName = "hk_2";
                if (!isFarhit)
				soundName = "hk_1";
                break;
            case HeroType.iron:
			soundName = "im_2";
                if (!isFarhit)
				soundName = "im_1";
                break;

        }
		AudioController.PlaySound(soundName);
    }
	void CloseHitAct()
    {
        if(State!=state.Falling)
        {
            HeroAnim.SetTrigger("Hit");
            State = state.CloseHit;
            CloseShotParticles.Play();
            PlayEffect(false);
        }
    }
	/// <summary>
	/// Aims at the obstacle's far-shot point, or at the touch target when obj is null. It fires
	/// only while Running or Standing, after ShowUp has finished, and when the target is more than
	/// one unit ahead: hero x 0 with target x 0.8 does nothing.
	/// </summary>
	void FarHit( Obsticle obj)
	{
        float delay = 0;
        float distAdd = 0;
        if (Empty == null)
        {
            Empty = new GameObject("Target Touch FarHit");

        }
        var point = Empty.transform;
		if(obj != null)
		{
			point = obj.GetPositionForAFarShot();
		}
        state prevS = State;
        if (State == state.Running || State == state.Standing)
		{ 
			if (initialized)
            {
				if (point.transform.position.x > transform.position.x + 1)
                {

                    if(eyes)
                        eyes.enabled = true;
                    State = state.FarHit;
                    HeroAnim.SetTrigger("FarHit");
                    PlayEffect();
                    // delay sets when the particle weapon fires and how long the eyes stay
                    // visible; distAdd is passed to the shot component.
                    switch (Type)
                    {
                        
                        case HeroType.super: delay = 0.4f; distAdd = 0.1f; break;
                        case HeroType.bat: delay = 0.5f; distAdd = 1.3f; break;
                        case HeroType.spider: delay = 0.5f; distAdd = 1.2f; break;
                        case HeroType.hulk:delay = 0.5f; distAdd = 0.5f; break;
                        case HeroType.iron:delay = 0.2f; distAdd = 0.5f; break;

                    }
                    HeroParticleWeapons.Activate(point, delay);
                    shot.Hit(distAdd);
                    // State goes back within the same call, so FarHit is only visible to code run
                    // inside this block.
                    State = prevS;
                    DOVirtual.DelayedCall(delay, () => { if (eyes) eyes.enabled = false; });

                }
            }
        }
	}

	/// <summary>
	/// Deactivating the object runs OnDisable, which unsubscribes from input and level events, and
	/// pauses Update, so the Go/Stop edge check stops too.
	/// </summary>
	void WinAct()
	{
		gameObject.SetActive(false);
        isWinner = true;

		isMoving = false;
		State = state.Standing;
		if (Stop != null)
			Stop();
		if (StopWinn != null)
			StopWinn();


	}

	void Update()
	{
        // Fires Go or Stop only on a change of isMoving and never after a win; prewMoving starts
        // false, so the first Run raises Go.
        if (prewMoving != isMoving)
        {
            if (!isWinner)
            {
                if (isMoving)
                {
                    if (Go != null)
                        Go();
                }
                else
                {
                    if (Stop != null)
                        Stop();
                }
            }
        }

        prewMoving = isMoving;

        
       

    }
    /// <summary>
    /// Sets initialized and raises Initialized without the ShowUp slide.
    /// </summary>
    void jj()
    {
            initialized = true;
        if (Initialized != null)
            Initialized();
    }
}
