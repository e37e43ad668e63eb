/*
 * Spawns falling meteors on a timer and plays pooled explosions when they crash. Update
 * accumulates time while CanCount is true; hero Go and Stop events toggle it, and the boss-time
 * event stops it. SpawnMeteor mixes small, shifted meteors with a full-size one whenever the
 * big-distance counter passes its threshold. The Metor.Crash event feeds MeteorCrash, which cycles
 * through a fixed explosion array and can add a crater.
 */
using System;
using UnityEngine;
using Self;
using DG.Tweening;

public class MetorController : MonoBehaviour
{
	public GameObject[] ExplosionPool;
	public GameObject CraterPrefab;
	public GameObject MeteorPrefab;

	public Transform ParentMeteor;
	public Transform GroundPos;
	public Transform MeteorSpawnPosition;

	/// <summary>
	/// This is the next slot in ExplosionPool to reuse. It wraps to 0 after the last one.
	/// </summary>
	int ExplodeIndex = 0;
	float CurrentDistance = 0;
	float CurrentBigDistance = 0;

	/// <summary>
	/// It starts at 1 second, but SpawnMeteor sets it to 2, so only the first meteor comes after
	/// one second.
	/// </summary>
	float SpawnDistance = 1f;
	float SpawnBigDistance = 5f;
	bool CanCount = true;

	public Boss LavaBoss;

	private void Awake()
	{
		
	}

	// Use this for initialization
	void Start()
	{

	}

	void OnEnable()
	{
		Metor.Crash += MeteorCrash;
		PersonageHero.Go += Go;
		PersonageHero.Stop += Stop;
		PlaygroundController.BossTime += Stop;
	}

	void Stop()
	{
		CanCount = false;
	}

	void Go()
	{
		CanCount = true;
	}

	void OnDisable()
	{
		Metor.Crash -= MeteorCrash;
		PersonageHero.Go -= Go;
		PersonageHero.Stop -= Stop;
		PlaygroundController.BossTime -= Stop;
	}
	void SpawnMeteor()
	{
		GameObject MeteorInst = Instantiate(MeteorPrefab);
		
		Vector3 StarPos = MeteorSpawnPosition.position;
		float StarScale = 1f;

		Metor MeteorModule = MeteorInst.GetComponent<Metor>();
		SpawnDistance = 2f;
		// At roughly 1, 3 and 5 seconds the big counter reads 1, 3 and 5, so the third meteor is
		// full size. After each reset, every third meteor is.
		if (CurrentBigDistance >= SpawnBigDistance)
		{
			CurrentBigDistance = 0;
			StarScale = 1f;
		}
		else {
			// With int arguments the upper bound is excluded, so small meteors shift by -4 to 0
			// units on x.
			StarPos.x += UnityEngine.Random.Range(-4,1);
			StarScale = 0.5f;
		}
		MeteorInst.transform.position = StarPos;
		MeteorInst.transform.parent = ParentMeteor;
		MeteorModule.Init(MeteorSpawnPosition.position.y, GroundPos.position.y, StarScale);
		MeteorModule.Fall();
		AudioController.PlaySound("mt_fly");
	}

	void MeteorCrash(Transform meteor, float scale, bool crater = false)
	{
		// Deactivating before moving and then reactivating fires OnDisable and OnEnable again. A
		// slot that is still playing is restarted at the new crash.
		ExplosionPool[ExplodeIndex].SetActive(false);
		ExplosionPool[ExplodeIndex].transform.parent = meteor.parent;
		ExplosionPool[ExplodeIndex].transform.position = meteor.position;


		ExplosionPool[ExplodeIndex].transform.localScale = new Vector3(1, 1, 1) * scale;
		ExplosionPool[ExplodeIndex].SetActive(true);

		++ExplodeIndex;
		if (ExplodeIndex >= ExplosionPool.Length)
			ExplodeIndex = 0;


		if (crater)
		{
			GameObject CraterGO = Instantiate(CraterPrefab);
			CraterGO.GetComponent<Krater>().Appear(meteor, GroundPos.position.y);
		}

	}

	// Update is called once per frame
	void Update()
	{
		if (CanCount)
		{
			CurrentDistance += Time.deltaTime;
			CurrentBigDistance += Time.deltaTime;
			if (CurrentDistance >= SpawnDistance)
			{
				CurrentDistance = 0;
				SpawnMeteor();
			}
		}
	}
}
