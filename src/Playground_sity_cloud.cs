/*
 * Drives the cloud stage's hazards. Three seconds after start it spawns pooled lightning strikes
 * every 3 seconds and strike balls every 10, each at a random point from strikePoses. The
 * boss-time event cancels every repeating call on this component.
 */
using DG.Tweening;
using UnityEngine;


public class Playground_sity_cloud : MonoBehaviour
{
	public Transform[] strikePoses;

	public Transform strikeBallStopPos;
	public Transform hero;

	GameObject strike;
	GameObject strikeBall;

	// Use this for initialization
	void Start()
	{
		DOVirtual.DelayedCall(3f, delegate {
			InvokeRepeating("GenerateStrike", 0f, 3f);
			InvokeRepeating("GenerateStrikeBall", 0f, 10f);
		});
	}

	// Update is called once per frame
	void Update()
	{

	}

	protected virtual void OnEnable()
	{
		PlaygroundController.BossTime += BreakAllInvoke;
	}

	protected virtual void OnDisable()
	{
		PlaygroundController.BossTime -= BreakAllInvoke;
	}

	void GenerateStrike()
	{
		AudioController.PlaySound("throu_electric-remade");
		// This gives an index from 0 to 3, so strikePoses needs at least four entries. Index 3
		// throws the strike sideways with Move; the others drop it with FallStrike.
		int rndSpaunPos = UnityEngine.Random.Range(0, 4);
		strike = PoolManager.GetObject("Strike", strikePoses[rndSpaunPos].position);
		if (rndSpaunPos == 3)
		{
			strike.gameObject.GetComponent<StrikeBallController>().Move();
		}
		else {
			strike.gameObject.GetComponent<StrikeBallController>().FallStrike();
		}
	}

	void GenerateStrikeBall()
	{
		// Only the first three poses are used. The ball then glides to strikeBallStopPos before
		// being thrown.
		int rndSpaunPos = UnityEngine.Random.Range(0, 3);
		strikeBall = PoolManager.GetObject("StrikeBall", strikePoses[rndSpaunPos].position);
		strikeBall.gameObject.GetComponent<StrikeBallController>().FallStrikeBall(strikeBallStopPos);
	}

	void BreakAllInvoke()
	{
		// CancelInvoke with no name stops both repeating spawns at once.
		CancelInvoke();
	}
}
