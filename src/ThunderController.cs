/*
 * Lightning for a thunderstorm: while enabled, every few seconds the Lightning object flashes for a
 * moment and the thunder sound plays.
 */
using UnityEngine;

public class ThunderController : MonoBehaviour
{
	public GameObject Lightning;
	public AudioSource Thunder;
	public float minDelay = 3f, maxDelay = 8f, flashTime = 0.2f;

	void OnEnable()
	{
		Invoke("Strike", Random.Range(minDelay, maxDelay));
	}

	void OnDisable()
	{
		CancelInvoke();
		if (Lightning != null)
			Lightning.SetActive(false);
	}

	void Strike()
	{
		if (Lightning != null)
			Lightning.SetActive(true);
		if (Thunder != null)
			Thunder.Play();
		Invoke("FlashOff", flashTime);
		Invoke("Strike", Random.Range(minDelay, maxDelay));
	}

	void FlashOff()
	{
		Lightning.SetActive(false);
	}
}
