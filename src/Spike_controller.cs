/*
 * Controls a pooled slime hazard that acts as a pole when the object's name is exactly
 * "Perecotipole" and as a spike or ball otherwise. The spawner calls one launch method:
 * AddForceStrikeBall, FallStrike or MovePerecotiPole. A player attack, a tap, or contact with the
 * hero (or, for non-poles, the ground) sends the object back to its pool under "MainPool". It then
 * leaves a pooled cloud splash that is returned two seconds later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Spike_controller : MonoBehaviour, IPointerDownHandler
{
	public delegate void Callback();
	/// <summary>
	/// For spikes and balls this is raised on attack hits and taps. For poles it is raised only on
	/// taps, not when an attack or the hero destroys them.
	/// </summary>
	public static event Callback ShotInSpike;

	private Transform transf;
	private Transform posSplash;
	private Rigidbody2D rb;
	private CircleCollider2D col;
	private GameObject splash;
	private GameObject ground;

	private void Awake()
	{		
		transf = gameObject.GetComponent<Transform>();
		col = gameObject.GetComponent<CircleCollider2D>();
		rb = gameObject.GetComponent<Rigidbody2D>();		
	}

	// Use this for initialization
	void Start()
	{
		ground = GameObject.FindGameObjectWithTag("Ground");
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	// deth this ball
	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (!gameObject.name.Equals("Perecotipole"))
		{
			if (collision.gameObject.tag.Equals("Mouses") || collision.gameObject.tag.Equals("Scream") || collision.gameObject.tag.Equals("Fire") || collision.gameObject.tag.Equals("Web") || collision.gameObject.tag.Equals("Liser"))
			{
				// An attack hit is passed as "Personage" so the splash stays at the hit point
				// instead of being dropped to ground level.
				DestroySpike("Personage");
				if (ShotInSpike != null)
				{
					ShotInSpike();
				}
			}
			if (collision.gameObject.CompareTag("Personage"))
			{
				DestroySpike(collision.gameObject.tag);
			}
			if (collision.gameObject.CompareTag("Ground"))
			{
				DestroySpike(collision.gameObject.tag);
			}
		}
		else {
			// A pole ignores ground contact and is removed only by attacks or the hero.
			if (collision.gameObject.tag.Equals("Mouses") || collision.gameObject.tag.Equals("Scream") || collision.gameObject.tag.Equals("Fire") || collision.gameObject.tag.Equals("Web") || collision.gameObject.tag.Equals("Liser"))
			{
				DestroyPole();
			}
			if (collision.gameObject.CompareTag("Personage"))
			{
				DestroyPole();
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!gameObject.name.Equals("Perecotipole"))
		{
			DestroySpike("Personage");
			if (ShotInSpike != null)
			{
				ShotInSpike();
			}
		}
		else {
			DestroyPole();
			if (ShotInSpike != null)
			{
				ShotInSpike();
			}
		}
	}

	//deth strike
	public void DestroySpike(string collisionObj)
	{
		AudioController.PlaySound("kolyska");
		// posSplash references this object's own transform, so the splash below uses wherever the
		// object sits after ReturnToPool.
		posSplash = gameObject.transform;
		GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");
		gameObject.transform.parent = mainPool.transform;
		gameObject.GetComponent<PoolObject>().ReturnToPool();
		
		// For "Personage" the splash keeps its world position. For "Ground" its local y is set to
		// 0 under the ground object so it sits on the ground line.
		if (collisionObj.Equals("Personage"))
		{
			splash = PoolManager.GetObject("SlimeCloud", posSplash.position);
			splash.transform.parent = ground.transform;
		}
		if (collisionObj.Equals("Ground"))
		{
			splash = PoolManager.GetObject("SlimeCloud", posSplash.position);
			splash.transform.parent = ground.transform;
			splash.transform.localPosition = new Vector3(splash.transform.localPosition.x, 0, 0);
		}
		// Copying into a local lets the delayed call return this exact splash even if another
		// destroy overwrites the splash field within two seconds.
		GameObject lateSplash = splash;
		DOVirtual.DelayedCall(2, delegate { LateDestroySplash(lateSplash); });		
	}

	public void DestroyPole()
	{
		// This stops the looping roll sound that MovePerecotiPole started.
		AudioController.StopStreamPlayingByName("shyx 2");
		AudioController.PlaySound("vzriv 1");
		posSplash = gameObject.transform;
		GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");
		gameObject.transform.parent = mainPool.transform;
		gameObject.GetComponent<PoolObject>().ReturnToPool();
		splash = PoolManager.GetObject("BrownCloud", posSplash.position);
		splash.transform.parent = ground.transform;
		GameObject lateSplash = splash;
		DOVirtual.DelayedCall(2, delegate { LateDestroySplash(lateSplash); });		
	}

	void LateDestroySplash(GameObject splash) {
		GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");
		splash.transform.parent = mainPool.transform;
		splash.GetComponent<PoolObject>().ReturnToPool();
	}	

	/// <summary>
	/// This throws the spike up and to the left. The two forces sum to (-500, 350), (-500, 400) or
	/// (-500, 300) for rolls 0, 1 and 2.
	/// </summary>
	public void AddForceStrikeBall()
	{
		int rnd = UnityEngine.Random.Range(0, 3);
		if (rnd == 0)
		{
			rb.AddForce(Vector2.up * 500);
			rb.AddForce(new Vector2(-1, -0.3f) * 500);
		}
		if (rnd == 1)
		{
			rb.AddForce(Vector2.up * 500);
			rb.AddForce(new Vector2(-1, -0.2f) * 500);
		}
		if (rnd == 2)
		{
			rb.AddForce(Vector2.up * 500);
			rb.AddForce(new Vector2(-1, -0.4f) * 500);
		}
	}

	//fall strike
	public void FallStrike()
	{
		// Turning gravity on makes the small up-left push arc down toward the ground.
		rb.gravityScale = 1;
		rb.AddForce(Vector2.up * 50);
		rb.AddForce(Vector2.left * 200);
	}
	
	//move pole
	public void MovePerecotiPole(Transform endPos) {
		AudioController.PlaySoundLoop("shyx 2");
		// Only x is tweened, through the Rigidbody2D, over 5 seconds toward endPos.
		rb.DOMoveX(endPos.position.x, 5);
	}
}
