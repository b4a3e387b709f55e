using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out inactive objects to a Spawner, reusing free ones before it copies a new one.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
    public GameObject[] pooledObjectsTemplates;

    private List<GameObject> pooledObjects = new List<GameObject>();

    public GameObject GetPooledObject()
    {
        foreach (var item in pooledObjects)
            if (!item.activeSelf)
                return item;

        // No free object: copy one of the templates, picked at random
        GameObject obj = Instantiate(pooledObjectsTemplates[Random.Range(0, pooledObjectsTemplates.Length)]);
        pooledObjects.Add(obj);
        return obj;
    }
}
