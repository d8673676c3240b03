/*
 * Keeps a reusable list of copies of one prefab. Start fills the list with pooledAmount inactive
 * copies, and GetPooledObject returns the first copy that is not active, adding a new inactive
 * copy when none is free. Callers activate the object they get and deactivate it to hand it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{

    public GameObject pooledObject;
    public int pooledAmount;
    private List<GameObject> pooledObjects;

    // Use this for initialization
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            var newObj = Instantiate(pooledObject, Vector3.zero, Quaternion.identity);
            newObj.SetActive(false);
            pooledObjects.Add(newObj);
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        var newObj = Instantiate(pooledObject);
        newObj.SetActive(false);

        pooledObjects.Add(newObj);
        return newObj;
    }
}
