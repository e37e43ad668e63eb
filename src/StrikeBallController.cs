/*
 * Controls a pooled electric hazard that the cloud spawner launches as a strike or a ball. A
 * strike is thrown by Move or dropped by FallStrike. A ball glides to a stop point with
 * FallStrikeBall, switches its animation, and is then hurled by AddForceStrikeBall. An attack, a
 * tap, or contact with the hero or ground returns it to the pool under "MainPool" and leaves a
 * pooled electric splash that is returned two seconds later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class StrikeBallController : MonoBehaviour, IPointerDownHandler
{
	public delegate void Callback();
	/// <summary>
	/// This is raised only for attack hits and taps, never for hero or ground contact.
	/// </summary>
	public static event Callback ShotInStrike;

	private Transform transf;
	private Rigidbody2D rb;
	private CircleCollider2D col;
	private float maxVal = 50f;
	private float minVal = -50f;
	private Animator animator;
	private GameObject splash;
	private GameObject ground;
	private Transform posSplash;

	private void Awake()
	{
		animator = GetComponentInChildren<Animator>();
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
		if (collision.gameObject.tag.Equals("Mouses") || collision.gameObject.tag.Equals("Scream") || collision.gameObject.tag.Equals("Fire") || collision.gameObject.tag.Equals("Web") || collision.gameObject.tag.Equals("Liser"))
		{
			// An attack hit is treated like a hero hit, so the splash stays where the strike was
			// instead of snapping to the ground.
			DestroyStrike("Personage");
			if (ShotInStrike != null)
			{
				ShotInStrike();
			}
		}
		if (collision.gameObject.CompareTag("Personage"))
		{
			DestroyStrike("Personage");
		}
		if (collision.gameObject.CompareTag("Ground"))
		{
			DestroyStrike("Ground");
		}

	}

	public void OnPointerDown(PointerEventData eventData)
	{
		DestroyStrike("Personage");
		if (ShotInStrike != null)
		{
			ShotInStrike();
		}
	}

	//deth strike
	public void DestroyStrike(string collisionObj)
	{
		AudioController.PlaySound("electric-impulse-remade");
		// posSplash is this object's own transform, so the splash position is read after
		// ReturnToPool.
		posSplash = gameObject.transform;
		GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");
		gameObject.transform.parent = mainPool.transform;
		gameObject.GetComponent<PoolObject>().ReturnToPool();

		if (collisionObj.Equals("Personage"))
		{
			// Hero-level hits use "Hit_Electric" at the strike's position. Ground hits use
			// "Hit_Electric_Ground" with local y set to 0 under the ground object.
			splash = PoolManager.GetObject("Hit_Electric", posSplash.position);
			splash.transform.parent = ground.transform;
		}
		if (collisionObj.Equals("Ground"))
		{
			splash = PoolManager.GetObject("Hit_Electric_Ground", posSplash.position);
			splash.transform.parent = ground.transform;
			splash.transform.localPosition = new Vector3(splash.transform.localPosition.x, 0, 0);
		}
		// A local copy keeps the delayed return tied to this splash even if the field is
		// overwritten within two seconds.
		GameObject lateSplash = splash;
		DOVirtual.DelayedCall(2, delegate { LateDestroySplash(lateSplash); });		
	}

	void LateDestroySplash(GameObject splash) {
		GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");		
		splash.transform.parent = mainPool.transform;
		splash.GetComponent<PoolObject>().ReturnToPool();
	}

	//move
	public void Move()
	{
		// The roll is 0 to 2. All three throw 1500 to the left and differ only in the upward push:
		// 700, 500 or 200.
		int rndSpaunPos = UnityEngine.Random.Range(0, 3);
		rb.gravityScale = 1;
		if (rndSpaunPos == 0)
		{
			rb.AddForce(Vector2.up * 700);
			rb.AddForce(Vector2.left * 1500);			
		}
		if (rndSpaunPos == 1)
		{
			rb.AddForce(Vector2.up * 500);
			rb.AddForce(Vector2.left * 1500);			
		}
		if (rndSpaunPos == 2)
		{
			rb.AddForce(Vector2.up * 200);
			rb.AddForce(Vector2.left * 1500);			
		}
	}
	/// <summary>
	/// The force always points along (-1, 0.8), up and to the left, scaled by 3000, 2000 or 1500
	/// depending on the roll.
	/// </summary>
	public void AddForceStrikeBall() {
		int rnd = UnityEngine.Random.Range(0, 3);
		if (rnd == 0)
		{
			rb.AddForce(new Vector2(-1, 0.8f) * 3000);
		}
		if (rnd == 1)
		{
			rb.AddForce(new Vector2(-1, 0.8f) * 2000);
		}
		if (rnd == 2)
		{
			rb.AddForce(new Vector2(-1, 0.8f) * 1500);

		}
	}

	//fall strike
	public void FallStrike()
	{
		rb.gravityScale = 1;
		rb.AddForce(Vector2.up * 50);
		rb.AddForce(Vector2.left * 200);
	}

	//fall strike ball
	public void FallStrikeBall(Transform stopPos)
	{
		// The float Range still returns a value between 50 and -50 even though the larger bound is
		// given first.
		float rndScrikeBall = UnityEngine.Random.Range(maxVal, minVal);
		// the spread is in hundredths of a unit: the ball stops up to half a unit left or right of stopPos
		transf.DOMove((stopPos.position + Vector3.right * rndScrikeBall / 100f), 3).OnComplete(() =>
		{
			animator.SetTrigger("Move");
			// A zero-delay DelayedCall pushes the throw to a later DOTween update instead of
			// running it inside the move's completion callback.
			DOVirtual.DelayedCall(0f, delegate { AddForceStrikeBall();});			
		});		
	}
}
