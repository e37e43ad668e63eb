/*
 * Keeps a list of clones of one prefab and hands out the first inactive one, growing when all are
 * in use. An object counts as free whenever its GameObject is inactive in the hierarchy, so
 * returning it means deactivating it. Initialize must run before GetObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPooling
{
    private List<PoolObject> objects;

    private Transform objectsParent;

    public ObjectPooling()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize(int count, PoolObject sample, Transform objects_parent)
    {
        // This makes a new list, so a second call drops the earlier clones from the pool without
        // destroying them.
        objects = new List<PoolObject>();
        objectsParent = objects_parent;

        for (int i = 0; i < count; i++)
        {
            AddObject(sample, objects_parent);
        }
    }

    private void AddObject(PoolObject sample, Transform objects_parent)
    {
        GameObject clone = GameObject.Instantiate(sample.gameObject);
        // Instantiate adds a "(Clone)" suffix, so the prefab's name is restored;
        // SlimeBall_controller compares names against it.
        clone.name = sample.name;
        clone.transform.SetParent(objects_parent);

        objects.Add(clone.GetComponent<PoolObject>());

        if (clone.GetComponent<Animator>())
        {
            clone.GetComponent<Animator>().StartPlayback();
        }

        clone.SetActive(false);
    }

    public PoolObject GetObject()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            // activeInHierarchy is also false when a parent is inactive, so an object under an
            // inactive parent counts as free.
            if (objects[i].gameObject.GetComponent<PoolObject>() && objects[i].gameObject.activeInHierarchy == false)
            {
                return objects[i];
            }
        }

        // Если не нашлось свободного в пуле - добавляем его на основе поведения первого объекта в пуле.
        AddObject(objects[0], objectsParent);
        // When every clone is active, a new one is cloned from objects[0] and returned as the last
        // item; if the pool was made with count 0, objects[0] throws.
        return objects[objects.Count - 1];
    }
}
