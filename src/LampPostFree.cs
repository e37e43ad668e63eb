/*
 * Moves this object under the object tagged "MainPool" and hands it back to its pool through its
 * PoolObject component.
 */
using UnityEngine;

public class LampPostFree : MonoBehaviour
{
	public void DestroyLamp()
	{
		GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");
		gameObject.transform.parent = mainPool.transform;
		gameObject.GetComponent<PoolObject>().ReturnToPool();
	}
}
