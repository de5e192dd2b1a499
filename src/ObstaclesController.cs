using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//Plans the obstacles and the pickups on the road parts ahead
public class ObstaclesController : MonoBehaviour
{
    public enum PickupType
    {
        Gem,
        PowerUp
    }

    public static ObstaclesController Instance;

    //First road part that may hold an obstacle
    public int startAtPart = 10;

    //Parts from one obstacle to the next, the maximum excluded
    public int minGap = 3;
    public int maxGap = 8;

    //Tutorial obstacles: parts after startAtPart and their lanes
    private static readonly int[] TutorialParts = { 10, 40, 80, 130, 190, 260 };
    private static readonly int[] TutorialLanes = { 0, -1, 1, 0, 1, -1 };

    //Percent of the parts without an obstacle that get a power-up, and a gem
    public int powerUpChance = 5;
    public int gemChance = 20;

    //Lane (-1 left, 0 middle, 1 right) of the obstacle planned on each part
    private readonly Dictionary<int, int> obstacles = new Dictionary<int, int>();

    //Lane and kind of the pickup planned on each part
    private readonly Dictionary<int, KeyValuePair<int, PickupType>> pickups = new Dictionary<int, KeyValuePair<int, PickupType>>();

    private void Awake()
    {
        Instance = this;
    }

    public void Restart()
    {
        obstacles.Clear();
        pickups.Clear();
    }

    //Plans obstacles on parts startAt to startAt + count - 1, each in a random lane
    public List<int> PlanObstacles(int count, int startAt, BuildingsController.Environment.EnvironmentType type)
    {
        var planned = new List<int>();

        for (var part = startAt; part < startAt + count; part += Random.Range(minGap, maxGap))
            planned.Add(Plan(part, Random.Range(-1, 2)));

        return planned;
    }

    public List<int> PlanTutorialObstacles()
    {
        return TutorialParts.Select((part, i) => Plan(startAtPart + part, TutorialLanes[i])).ToList();
    }

    //Plans a power-up or a gem, in a random lane, on some of the parts from startAtPart on that hold no obstacle
    public void PlanPickup(int part)
    {
        var chance = Random.Range(0, 100);
        if (part >= startAtPart && !obstacles.ContainsKey(part) && chance < powerUpChance + gemChance)
            pickups[part] = new KeyValuePair<int, PickupType>(Random.Range(-1, 2), chance < powerUpChance ? PickupType.PowerUp : PickupType.Gem);
    }

    private int Plan(int part, int lane)
    {
        obstacles[part] = lane;
        return part;
    }

    public bool TryGetObstacle(int part, out int lane)
    {
        return obstacles.TryGetValue(part, out lane);
    }

    public bool TryGetPickup(int part, out int lane, out PickupType type)
    {
        KeyValuePair<int, PickupType> pickup;
        var found = pickups.TryGetValue(part, out pickup);
        lane = pickup.Key;
        type = pickup.Value;
        return found;
    }

    //A pickup is taken once
    public void RemovePickup(int part)
    {
        pickups.Remove(part);
    }
}
