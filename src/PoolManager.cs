/*
 * One pool (ObjectPooling) per named prefab; every clone lives under the object tagged "MainPool",
 * which is made when the scene has none. GetObject hands out a free (inactive) clone, or a new one
 * when all are in use, moved to the position and active. Returning is PoolObject.ReturnToPool.
 * Initialize replaces the previous scene's pools.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    [Serializable]
    public struct PoolPart
    {
        public string name;
        public PoolObject prefab;
        public int count;
    }

    static Dictionary<string, ObjectPooling> pools = new Dictionary<string, ObjectPooling>();

    public static void Initialize(PoolPart[] parts)
    {
        GameObject root = GameObject.FindGameObjectWithTag("MainPool");
        if (root == null)
        {
            root = new GameObject("MainPool");
            root.tag = "MainPool";
        }
        pools = new Dictionary<string, ObjectPooling>();
        foreach (PoolPart part in parts)
        {
            var pool = new ObjectPooling();
            pool.Initialize(part.count, part.prefab, root.transform);
            pools[string.IsNullOrEmpty(part.name) ? part.prefab.name : part.name] = pool;
        }
    }

    public static GameObject GetObject(string name, Vector3 position)
    {
        GameObject go = pools[name].GetObject().gameObject;
        go.transform.position = position;
        go.SetActive(true);
        return go;
    }
}
