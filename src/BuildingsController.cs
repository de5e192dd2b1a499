/*
 * Places pooled building prefabs beside the road as terrain parts arrive, and alternates the world
 * between a town and either a rise field or mountains. Start reserves pool copies of every
 * environment's buildings, and Restart selects the town and resets the counters. Each
 * GenerateRoadsideBuildings call counts one road part; when the count reaches the whole part of
 * nextGenerationPart, it tries one building per side and moves that threshold on by the period.
 * SetEnvironment fills occupiedParts with obstacle parts planned by ObstaclesController, and
 * IsOccupied keeps buildings off them. Mountains follow a generated index sequence instead of
 * random picks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//Generates buildings around navigation roads
public class BuildingsController : MonoBehaviour
{
    //Environments list
    public List<Environment> environments = new List<Environment>();
    
    //Buildings list
    private List<Building> buildings = new List<Building>();
    
    //Current environment
    private Environment currentEnvironment;

    //List of obstacles
    private List<int> occupiedParts = new List<int>();


    //Calls Generate Building
    private int generatingCalls;
    
    //Generated buildings counter
    private int partsGenerated;

    //Next generation part
    private float nextGenerationPart;
    
    //Next switch environment
    private int nextEnvironment;

    //Last building
    private int lastRightBuilding = -1;
    /// <summary>
    /// Per-side previous pick: an index into buildings for town and rise field, or a position in
    /// mountainsSequence for mountains; -1 means nothing picked yet in this environment.
    /// </summary>
    private int lastLeftBuilding = -1;

    //Mountain cache
    private List<int> mountainsSequence = new List<int>(){ 0, }; 


    //Is the environment Town
    public static bool IsTown
    {
        // Reads the singleton's environment, so it needs Awake to have run and Restart to have set
        // an environment; the same holds for IsMountains and CurrentEnvironment.
        get { return Instance.currentEnvironment.Type == Environment.EnvironmentType.Town; }
    }


    //Is the environment Mountains
    public static bool IsMountains
    {
        get { return Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains; }
    }


    //Singleton
    public static BuildingsController Instance { get; private set; }


    //Get the environment, where is camera
    public static Environment CurrentEnvironment
    {
        get
        {
            return Instance.currentEnvironment;
        }
    }


    //Gets last building index
    public static int LastBuildingIndex { get; private set; }


    //Gets next building index
    public static int NextBuildingIndex
    {
        get
        {
            // Whole part of the next generation threshold, e.g. 12.75 gives 12.
            return Mathf.FloorToInt(Instance.nextGenerationPart);
        }
    }


    //Gets last buldings lenght
    public static float LastBuildingsLenght { get; private set; }


    #region Creator

    private void Awake()
    {
        Instance = this;
    }

    #endregion

    #region Monobehavioir functions

    private void Start()
    {
        environments = EnvironmentProperties.Instance.environments;
        foreach (var environment in environments)
        {
            foreach (var building in environment.buildings)
            {
                // Copies per prefab are ceil(200 / period), doubled when the building may also
                // appear on the left; period 4 gives 50, or 100 for a two-sided building.
                var count = Mathf.CeilToInt(200 / environment.period) * (building.noLeft ? 1 : 2);
                
                var poolElement = new ObjectsPool.PoolElement
                {
                    obj = building.transform,
                    count  = count 
                };

                ObjectsPool.Instance.AddPoolElement(poolElement);
            }
        }
    }

    #endregion

    //Remove obstacle by index
    public static void RemoveOccupiedParts(int startAt, int count)
    {
        for (int i = 0; i != count; i++)
        {
            // Removes indexes startAt through startAt+count-1, one occurrence of each; count 0
            // removes nothing.
            Instance.occupiedParts.Remove(i+startAt);
        }
    }



    //Restarts the game
    public void Restart()
    {
        LastBuildingIndex = 0;
        
        // Cleared first because SetEnvironment appends the new environment's planned obstacle
        // parts to it.
        occupiedParts = new List<int>();

        SetEnvironment(Environment.EnvironmentType.Town, true); //Set the first environment - town

        generatingCalls = 0;
        nextGenerationPart = 0;
        partsGenerated = 0;

        // The town's length becomes the first partsGenerated threshold for switching environments.
        nextEnvironment = currentEnvironment.lenght;
    }


    //Get environment by type
    private Environment GetEnvironment(Environment.EnvironmentType type)
    {
        // Null when no configured environment has this type; SetEnvironment then fails on
        // environment.buildings, so every type it is asked for must be configured.
        return environments.FirstOrDefault(environment => environment.Type == type);
    }


    //Is the obstacles to another is not very close
    private bool IsOccupied(Building building, int partForPlacement)
    {
        // Spread in parts on each side of the target; length 10 gives delta 2, so parts p-2 to p+2
        // must all be free, and a length under 4 checks only p.
        var delta = Mathf.FloorToInt(building.length/4);

        for (var i = -delta; i != delta+1; i++)
        {
            if (occupiedParts.Exists(part => part == partForPlacement + i))
                return true;
        }

        return false;
    }


    //Set environment and return remaining parts count
    private int SetEnvironment(Environment.EnvironmentType type, bool first = false)
    {
        var environment = GetEnvironment(type);
        // Lake buildings are left out, and positions in this filtered list are what picks and
        // mountainsSequence values refer to.
        buildings = new List<Building>();

        //Add to list only 3 types
        foreach (var building in environment.buildings)
        {
            if (building.buildingType == Building.BuildingType.Straight ||
                building.buildingType == Building.BuildingType.Mountain ||
                building.buildingType == Building.BuildingType.Risefield)
            {
                buildings.Add(building);
            }
        }

        currentEnvironment = environment;

        // Reset to -1 so the mountains walk, which adds one before reading, starts at sequence
        // position 0.
        lastRightBuilding = -1;
        lastLeftBuilding = -1;

        var lenght = environment.lenght;

        // For mountains the generated sequence length replaces the configured length, and it can
        // exceed it.
        if (type == Environment.EnvironmentType.Mountains)
            lenght = GenerateMountainsSequence();

        // Parts to plan obstacles for, e.g. length 50 and period 4 give 200 minus startAtPart; it
        // reads CurrentEnvironment, which was set a few lines above.
        var standartPartsCount = Mathf.CeilToInt(lenght*CurrentEnvironment.period) - ObstaclesController.Instance.startAtPart;
        // Planning starts at startAtPart on the first call, otherwise after the last terrain
        // part's index.
        var lastFirstPart = (first ? 0 : TerrainController.Instance.LastPart.IndexNumber) + ObstaclesController.Instance.startAtPart;

        if (GameController.IsTutorial && !GameController.IsSurvival)
        {
            occupiedParts.AddRange(ObstaclesController.Instance.PlanTutorialObstacles());
            // In a tutorial outside survival, tutorial obstacles come first and regular planning
            // starts 330 parts later over 330 fewer parts.
            occupiedParts.AddRange(ObstaclesController.Instance.PlanObstacles(standartPartsCount - 330, lastFirstPart + 330, type));
        }
        else
        {
            occupiedParts.AddRange(ObstaclesController.Instance.PlanObstacles(standartPartsCount, lastFirstPart, type));
        }

        // The caller adds this to nextEnvironment, which is compared with partsGenerated, so the
        // length counts generation steps.
        return lenght;
    }


    //Switch environment and return remaining parts count
    private int SwitchEnvironment()
    {
        // Town leads to a random choice of rise field or mountains, and any other environment
        // leads back to town.
        var count = currentEnvironment.Type == Environment.EnvironmentType.Town 
            ? SetEnvironment(Tools.RandomBool ? Environment.EnvironmentType.RiseField : Environment.EnvironmentType.Mountains) 
            : SetEnvironment(Environment.EnvironmentType.Town);

        // The terrain's straight-road flag follows the new environment.
        TerrainController.Instance.straight = currentEnvironment.straightRoad;

        return count;
    }


    private void Update()
    {
        
    }


    //Set next building
    public static void AddPlaceForNextGeneration(float amount)
    {
        // Raising the threshold delays the next generation by amount road parts.
        Instance.nextGenerationPart += amount;
    }


    //Get building size in xz
    private static Vector3 GetBuildingSize(Building building)
    {
        return Tools.GetScaledMeshSize(building.gameObject);
    }


    //Generates buildings on both sides of the road part
    public static void GenerateRoadsideBuildings(Transform parent)
    {
        Instance.generatingCalls++;
        // Counts calls rather than part indexes; after Restart, period 4 yields generation on
        // calls 1, 4, 8 and 12.
        if (Instance.generatingCalls < Mathf.FloorToInt(Instance.nextGenerationPart))
            return;

        // The fraction sets the z offset later, (delta*2-1)*4, so 0 gives -4, 0.5 gives 0 and 0.75
        // gives 2.
        var delta = Instance.nextGenerationPart - Mathf.FloorToInt(Instance.nextGenerationPart); //get fractional remainder
        
        GenerateBuilding(parent, true, delta);
        GenerateBuilding(parent, false, delta);

        Instance.partsGenerated++;
        // The old period is captured before a possible switch, so the step is the average of old
        // and new, e.g. 4 and 6 step by 5; without a switch it equals the period.
        var currentPeriod = Instance.currentEnvironment.period;

        //Switch environment
        if(Instance.partsGenerated >= Instance.nextEnvironment)
            Instance.nextEnvironment += Instance.SwitchEnvironment();

        Instance.nextGenerationPart += (Instance.currentEnvironment.period + currentPeriod) / 2;
        // Set even when both sides were rejected.
        LastBuildingIndex = parent.GetComponent<TerrainPart>().IndexNumber;
    }


    /// <summary>
    /// Builds rounds of indexes into buildings: 0, then 5 to 14 ones, then 2, an even run
    /// alternating 3 and 4, then 5, an even run alternating 6 and 7, then 8 and 1 to 4 ones. Each
    /// stage needs enough buildings, so a round ends early otherwise; one building gives only
    /// zeros. The last round can run past the configured length.
    /// </summary>
    private int GenerateMountainsSequence()
    {
        mountainsSequence = new List<int>(){ 0, }; 
        //Place on first road part

        var buildingsCount = buildings.Count;
        
        
        var counter = 1;
        while (counter < currentEnvironment.lenght)
        {
            mountainsSequence.Add(0);
            counter++;

            if (buildingsCount < 2)
                continue;
            
            // Integer Random.Range excludes the upper bound, so this is 5 to 14.
            var random = UnityEngine.Random.Range(5, 15); 
            for (var i = 0; i != random; i++)
            {
                mountainsSequence.Add(1);
                counter++;
            }

            if (buildingsCount <=2)
                continue;

            mountainsSequence.Add(2);
            counter++;

            if(buildingsCount < 4)
                continue;

            random = UnityEngine.Random.Range(5, 15);
            // Odd counts are rounded up, so runs are 6 to 14 entries long.
            for (var i = 0; i != (random % 2 == 0 ? random : random + 1); i++)
            {
                // With fewer than five buildings every entry is 3.
                mountainsSequence.Add((i % 2 == 0 || buildingsCount < 5) ? 3 : 4);
                counter++;
            }

            if(buildingsCount < 6)
                continue;

            mountainsSequence.Add(5);
            counter++;

            if(buildingsCount < 7)
                continue;

            random = UnityEngine.Random.Range(5, 15);
            for (var i = 0; i != (random % 2 == 0 ? random : random + 1); i++)
            {
                mountainsSequence.Add((i % 2 == 0 || buildingsCount < 8) ? 6 : 7);
                counter++;
            }

            if(buildingsCount < 9)
                continue;

            mountainsSequence.Add(8);
            counter++;

            random = UnityEngine.Random.Range(1, 5);
            for (var i = 0; i != random; i++)
            {
                mountainsSequence.Add(1);
                counter++;
            }
        }

        // Counter grows with every Add, so it equals mountainsSequence.Count.
        return counter;
    }


    //Get an acceptable building and set it to this place
    private static Building GenerateBuilding(Transform parent, bool right, float delta)
    {
        var pick = 0;

        if (Instance.currentEnvironment.Type == Environment.EnvironmentType.Town || Instance.currentEnvironment.Type == Environment.EnvironmentType.RiseField)
        {
            int lastBuilding;
            do
            {
                // Re-rolls while the pick repeats this side's previous one, unless only one
                // building exists.
                pick = UnityEngine.Random.Range(0, Instance.buildings.Count);
                lastBuilding = right ? Instance.lastRightBuilding : Instance.lastLeftBuilding;
            } while (pick == lastBuilding && Instance.buildings.Count > 1);
        }
        else if (Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains)
        {
            // Each side walks its own position through the same sequence, one step per generation.
            pick = right ? Instance.lastRightBuilding : Instance.lastLeftBuilding;
            pick++;
        }

        // The pick is recorded before any rejection, so a rejected slot still advances the walk
        // and still counts as the previous pick.
        if (right)
            Instance.lastRightBuilding = pick;
        else
            Instance.lastLeftBuilding = pick;

        var index = Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains ? Instance.mountainsSequence[pick] : pick;

        if(Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains)
        {
        
        Debug.Log(string.Format("Building number: {0}, Instance.mountainsSequence count: {1}, current index: {2}", pick, Instance.mountainsSequence.Count, index));
        Debug.Log(string.Format("Instance.buildings Count: {0}", Instance.buildings.Count));
        }
        // For mountains the sequence value, not the walk position, indexes the building list.
        var building = Instance.buildings[index];


        // Rejected buildings push nothing from the pool and return null.
        if (Instance.IsOccupied(building, parent.GetComponent<TerrainPart>().IndexNumber))
            return null;

        if (!right && building.noLeft)
            return null;

        // A distance of at least 0.1 overrides the environment's xDistance; the sign picks the
        // side.
        var x = (right ? 1 : -1) * (building.distance >= 0.1f ? building.distance : Instance.currentEnvironment.xDistance);
        var z = (delta*2 - 1)*4;

        // Only a left-side building with rotateLeft is turned 180 degrees about Y.
        return GenerateBuilding(parent, building, new Vector3(x, 0, z), right || !building.rotateLeft ? Vector3.zero : new Vector3(0, 180, 0));
    }


    //Generate building on exacly position
    private static Building GenerateBuilding(Transform parent, Building building, Vector3 localPos, Vector3 rotate)
    {
        var result = ObjectsPool.Push(building.transform);

        result.parent = parent;
        // Parent is set first so the local values are relative to the road part, and rotation is
        // reset so Rotate does not add to a turn left over from earlier pool use.
        result.localRotation = Quaternion.identity;
        result.localPosition = localPos;
        result.Rotate(rotate);
        
        return result.GetComponent<Building>();
    }



    /// <summary>
    /// Serialized settings for one environment: lenght in generation steps, period in road parts
    /// between generations, xDistance as the default sideways offset.
    /// </summary>
    [Serializable]
    public class Environment
    {
        public EnvironmentType Type;
        public List<Building> buildings;
        public int lenght;
        public float period;
        public float xDistance;
        public bool straightRoad;

        //Describes environment types
        public enum EnvironmentType
        {
            Town,
            RiseField,
            Mountains,
        }
    }
}
