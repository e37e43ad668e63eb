/*
 * Passes the pool entries set in the Inspector to PoolManager in Awake, so the pools exist before
 * any Start spawns from them; OnValidate keeps each entry's name equal to its prefab's name.
 */
using UnityEngine;

public class PoolSetup : MonoBehaviour
{
    [SerializeField]
    private PoolManager.PoolPart[] pools;

    void OnValidate()
    {
        for (int i = 0; i < pools.Length; i++)
        {
            if (pools[i].prefab != null)
                pools[i].name = pools[i].prefab.name;
        }
    }

    void Awake()
    {
        Initialize();
    }

    // Use this for initialization
    void Initialize()
    {
        PoolManager.Initialize(pools);
    }
}
