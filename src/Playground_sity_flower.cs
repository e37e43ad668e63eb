/*
 * Schedules the flower stage's hazards and keeps the monster's animation in step with the hero.
 * Two seconds after start it begins three repeating spawns: spikes shot from the monster every 3
 * seconds, spike balls dropped from the sky every 8, and a rolling pole every 10. Each is a pooled
 * object driven by its Spike_controller. Boss time cancels all three, and hero stop and go switch
 * the monster between its idle and move triggers.
 */
using UnityEngine;
using DG.Tweening;

public class Playground_sity_flower : MonoBehaviour
{

	public Transform spikePosSky;
	public Transform spikePosMonster;

	public Transform polePosStart;
	public Transform polePosEnd;

	public Animator monsterAnim;

	GameObject spike;
	GameObject spikeBall;
	
	// Use this for initialization
	void Start()
	{
		DOVirtual.DelayedCall(2f, delegate {
			// These delays add to the two-second wait, so the first spike ball comes at about 4
			// seconds and the first spike and pole at about 5.
			InvokeRepeating("GenerateSpike", 3f, 3f);
			InvokeRepeating("GenerateSpikeBall", 2f, 8f);			
			InvokeRepeating("GeneratePerecotiPole", 3f, 10f);
		});
	}

	// Update is called once per frame
	void Update()
	{

	}

	protected virtual void OnEnable()
	{
		PlaygroundController.BossTime += BreakAllInvoke;
		PersonageHero.Stop += MonsterStop;
		PersonageHero.Go += MonsterGo;
	}

	protected virtual void OnDisable()
	{
		PlaygroundController.BossTime -= BreakAllInvoke;
		PersonageHero.Stop -= MonsterStop;
		PersonageHero.Go -= MonsterGo;
	}
	

	void MonsterStop() {
		monsterAnim.SetTrigger("Idle");
	}

	void MonsterGo() {
		monsterAnim.SetTrigger("Move");
	}
	void GenerateSpike()
	{
		AudioController.PlaySound("sliz 3");
		// The shot animation is triggered together with the spawn, so the spike leaves as the
		// monster fires.
		monsterAnim.SetTrigger("Shot");
		int rndSpawnPos = UnityEngine.Random.Range(0, 3);
		spike = PoolManager.GetObject("Spike", spikePosMonster.transform.position);		
		spike.gameObject.GetComponent<Spike_controller>().AddForceStrikeBall();
	}

	void GenerateSpikeBall()
	{
		
		spikeBall = PoolManager.GetObject("SpikeBall", spikePosSky.transform.position);
		spikeBall.gameObject.GetComponent<Spike_controller>().FallStrike();
	}

	void GeneratePerecotiPole()
	{
		spike = PoolManager.GetObject("Perecotipole", polePosStart.transform.position);
		spike.gameObject.GetComponent<Spike_controller>().MovePerecotiPole(polePosEnd);
	}

	void BreakAllInvoke()
	{
		CancelInvoke();
	}
}
