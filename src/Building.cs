/*
 * Holds the placement settings of a roadside building prefab. It returns buildings to ObjectsPool,
 * either a single instance or every pooled building inside a cube around a point.
 */
using UnityEngine;
using System.Linq;

public class Building : MonoBehaviour
{
    //Property
    public BuildingType buildingType;
    public float length;
    public bool noLeft;
    public float distance;
    public bool rotateLeft;


    //Removes building objects in range
    public static void RemoveBuildingsInArea(Vector3 position, float range)
    {
        // Corners of an axis-aligned cube of half-width range; position (10,0,10) with range 5
        // gives (5,-5,5) to (15,5,15).
        var minPosition = position - new Vector3(range, range, range);
        var maxPosition = position + new Vector3(range, range, range);

        // ToArray fixes the set of buildings before the loop starts removing them from the pool.
        var buildings = ObjectsPool.GetAll()
            .Select(po =>  po.GetComponent<Building>())
            .Where(b => b != null)
            .ToArray();

        foreach (var building in buildings)
        {
            if (!building.transform.position.IsInRange(minPosition, maxPosition))
                continue;

            ObjectsPool.Remove(building.transform);
        }
    }

    //Remove building
    public void Unspawn()
    {
        ObjectsPool.Remove(transform);
    }

    //Building's type
    public enum BuildingType
    {
        Straight = 0, 
        Mountain = 1,
        Risefield = 2,
        Lake = 3
    }
}
