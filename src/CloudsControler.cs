/*
 * A decorative cloud layer ticked by its owner (ParalaxBackground or WeatherController). Init
 * scatters the clouds across the screen; Process drifts them left and wraps each one that leaves
 * the screen back in on the right.
 */
using UnityEngine;

public class CloudsControler : MonoBehaviour
{
	public Transform[] Clouds;
	public float Speed = 0.3f;
	public float Margin = 3f;

	public void Init()
	{
		foreach (Transform cloud in Clouds) {
			Vector3 p = cloud.position;
			p.x = Random.Range(GetScreen.left, GetScreen.right);
			cloud.position = p;
		}
	}

	public void Process()
	{
		foreach (Transform cloud in Clouds) {
			cloud.Translate(Vector3.left * Speed * Time.deltaTime);
			if (cloud.position.x < GetScreen.left - Margin) {
				Vector3 p = cloud.position;
				p.x = GetScreen.right + Margin;
				cloud.position = p;
			}
		}
	}
}
