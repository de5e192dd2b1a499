/*
 * Keeps a list of copies per prefab Transform; a copy is in use when it is active and free when it
 * is inactive, with no other bookkeeping. AddPoolElement must register a prefab before Push is
 * called for it, because Push indexes the dictionary directly. Remove and Restart hand copies back
 * by deactivating them and parenting them under the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//Keeps inactive copies of prefabs and hands them out
public class ObjectsPool : MonoBehaviour
{
    [Serializable]
    public class PoolElement
    {
        public Transform obj;
        public int count;
    }

    public static ObjectsPool Instance;

    private readonly Dictionary<Transform, List<Transform>> copies = new Dictionary<Transform, List<Transform>>();

    private void Awake()
    {
        Instance = this;
    }

    public void AddPoolElement(PoolElement element)
    {
        if (!copies.ContainsKey(element.obj))
            copies[element.obj] = new List<Transform>();

        // A count of 0 only registers the prefab; Push then makes copies one at a time as needed.
        for (var i = 0; i < element.count; i++)
            copies[element.obj].Add(MakeCopy(element.obj));
    }

    private Transform MakeCopy(Transform prefab)
    {
        var copy = ((GameObject)Instantiate(prefab.gameObject, prefab.position, prefab.rotation)).transform;
        copy.gameObject.SetActiveRecursively(false);
        copy.parent = transform;

        return copy;
    }

    //Hands out a free copy, active; one more is made when all are in use
    public static Transform Push(Transform prefab)
    {
        var list = Instance.copies[prefab];
        // Any inactive copy counts as free, including one that other code deactivated without
        // calling Remove.
        var copy = list.FirstOrDefault(t => !t.gameObject.activeSelf);

        if (copy == null)
        {
            copy = Instance.MakeCopy(prefab);
            list.Add(copy);
        }

        copy.gameObject.SetActiveRecursively(true);
        return copy;
    }

    //Takes a copy back, inactive
    public static void Remove(Transform copy)
    {
        copy.gameObject.SetActiveRecursively(false);
        copy.parent = Instance.transform;
    }

    //Copies in use
    public static IEnumerable<Transform> GetAll()
    {
        return Instance.copies.Values.SelectMany(list => list).Where(t => t.gameObject.activeSelf);
    }

    public void Restart()
    {
        foreach (var copy in GetAll().ToList())
            Remove(copy);
    }
}
