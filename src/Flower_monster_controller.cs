/*
 * Plays the shot sound and a pooled spark burst when an attack-tagged object collides and the
 * first collider under the pointer belongs to one of four named city monsters. It runs the same
 * pointer check as the cloud boss, but it derives directly from MonoBehaviour.
 */
using UnityEngine;

public class Flower_monster_controller : MonoBehaviour
{
	GameObject splashHit;
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Vibration happens before any tag check, so every collision triggers it.
		Vibration.Vibrate(30);
		if (collision.gameObject.tag.Equals("Mouses") || collision.gameObject.tag.Equals("Scream") || collision.gameObject.tag.Equals("Fire") || collision.gameObject.tag.Equals("Web") || collision.gameObject.tag.Equals("Liser"))
		{
			GameObject tapped = CheckPoint();
			if (tapped != null)
			{
				// Names are matched exactly. A hit on any other object under the pointer gives no
				// sound or spark.
				if (tapped.gameObject.name.Equals("flower_monster_sity") ||
					tapped.gameObject.name.Equals("slime_monster") ||
					tapped.gameObject.name.Equals("tornado_monster") ||
					tapped.gameObject.name.Equals("WaterMonster"))
				{
					if (!AudioController.IsSoundPlaying("shot"))
					{
						AudioController.PlaySound("shot");
					}
					Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					splashHit = PoolManager.GetObject("SparksExplosionBigger", point);
					splashHit = null;
				}
			}
		}
	}

	private GameObject CheckPoint()
	{
		Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Only the first collider on layer mask 262144 counts. An empty overlap returns null.
		Collider2D[] hit = Physics2D.OverlapPointAll(point, 262144);
		GameObject touched = null;
		if (hit.Length > 0)
		{
			touched = hit[0].gameObject;
		}
		return touched;
	}
}
