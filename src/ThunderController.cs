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
		Lightning.SetActive(false);
	}

	void Strike()
	{
		Lightning.SetActive(true);
		Thunder.Play();
		Invoke("FlashOff", flashTime);
		Invoke("Strike", Random.Range(minDelay, maxDelay));
	}

	void FlashOff()
	{
		Lightning.SetActive(false);
	}
}
