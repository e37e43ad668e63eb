/*
 * Marks a pooled object; returning it only deactivates it, and that is what makes ObjectPooling
 * treat it as free.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour
{
    public PoolObject()
    {

    }

    void Awake()
    {
    }

    public void ReturnToPool()
    {
        gameObject.SetActive(false);
    }
}
