/*
 * Keeps a window of road parts around the person. Each frame it finds the person's part index from
 * z, makes parts until the newest is partsAhead past it and drops those more than partsBehind
 * behind. Each new part asks ObstaclesController for an obstacle and a pickup and
 * BuildingsController for roadside buildings. The list stays ordered by index because parts are
 * added in rising order and removed from the front.
 */
using System.Collections.Generic;
using UnityEngine;

//Makes the road parts ahead of the person and removes those behind
public class TerrainController : MonoBehaviour
{
    public static TerrainController Instance;

    //Length of a road part along z
    public const float PartLength = 8f;

    public int partsAhead = 20;
    public int partsBehind = 3;

    //Is the current environment's road straight
    public bool straight;

    private readonly List<TerrainPart> parts = new List<TerrainPart>();

    //Newest road part
    public TerrainPart LastPart { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void Restart()
    {
        foreach (var part in parts)
            Destroy(part.gameObject);

        parts.Clear();
        LastPart = null;
        UpdateParts();
    }

    private void Update()
    {
        UpdateParts();
    }

    private void UpdateParts()
    {
        // For example, z = 13 gives 13 / 8 = 1.625, which rounds to part 2.
        var personPart = Mathf.RoundToInt(PersonController.Instance.Person.position.z / PartLength);

        // From empty, with the person at part 0, this makes parts 0 to 20: twenty-one parts.
        while (LastPart == null || LastPart.IndexNumber < personPart + partsAhead)
            MakePart(LastPart == null ? 0 : LastPart.IndexNumber + 1);

        // With the person at part 10, parts below 7 are removed. parts[0] always exists here,
        // because the loop above leaves the newest part at least 20 past the person.
        while (parts[0].IndexNumber < personPart - partsBehind)
            RemovePart(parts[0]);
    }

    private void MakePart(int index)
    {
        var part = new GameObject("Part " + index).AddComponent<TerrainPart>();
        part.transform.parent = transform;
        part.transform.position = new Vector3(0, 0, index * PartLength);
        part.IndexNumber = index;
        parts.Add(part);
        LastPart = part;

        int lane;
        if (ObstaclesController.Instance.TryGetObstacle(index, out lane))
            MakeOnLane("Obstacle", part, lane);

        // The pickup must be planned before TryGetPickup is asked for this index.
        ObstaclesController.Instance.PlanPickup(index);
        ObstaclesController.PickupType pickup;
        if (ObstaclesController.Instance.TryGetPickup(index, out lane, out pickup))
            MakeOnLane(pickup.ToString(), part, lane);

        BuildingsController.GenerateRoadsideBuildings(part.transform);
    }

    private static void MakeOnLane(string name, TerrainPart part, int lane)
    {
        var item = new GameObject(name);
        item.transform.parent = part.transform;
        // Lanes are offset on local x from the road's centre. For example, if laneWidth were 2,
        // lane -1 would sit at x = -2.
        item.transform.localPosition = new Vector3(lane * PersonController.Instance.laneWidth, 0, 0);
    }

    //Removes the pickup object of that name from a road part
    public void RemovePickup(int index, string name)
    {
        // If two children share the name, FindChild gives one of them.
        Destroy(parts.Find(part => part.IndexNumber == index).transform.FindChild(name).gameObject);
    }

    //The part's buildings go back to the pool
    private void RemovePart(TerrainPart part)
    {
        // The loop counts down so the indices stay valid if Unspawn takes a child out of the part.
        for (var i = part.transform.childCount - 1; i >= 0; i--)
        {
            var building = part.transform.GetChild(i).GetComponent<Building>();
            if (building != null)
                building.Unspawn();
        }

        parts.Remove(part);
        Destroy(part.gameObject);
    }
}
