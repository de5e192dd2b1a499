using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//Plans the obstacles on the road parts ahead
public class ObstaclesController : MonoBehaviour
{
    public static ObstaclesController Instance;

    //First road part that may hold an obstacle
    public int startAtPart = 10;

    //Parts from one obstacle to the next, the maximum excluded
    public int minGap = 3;
    public int maxGap = 8;

    //Tutorial obstacles: parts after startAtPart and their lanes
    private static readonly int[] TutorialParts = { 10, 40, 80, 130, 190, 260 };
    private static readonly int[] TutorialLanes = { 0, -1, 1, 0, 1, -1 };

    //Lane (-1 left, 0 middle, 1 right) of the obstacle planned on each part
    private readonly Dictionary<int, int> obstacles = new Dictionary<int, int>();

    private void Awake()
    {
        Instance = this;
    }

    public void Restart()
    {
        obstacles.Clear();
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

    private int Plan(int part, int lane)
    {
        obstacles[part] = lane;
        return part;
    }

    public bool TryGetObstacle(int part, out int lane)
    {
        return obstacles.TryGetValue(part, out lane);
    }
}
