using UnityEngine;

//Runs the person along the road, in one of three lanes
public class PersonController : MonoBehaviour
{
    public enum ViewType
    {
        FirstPerson = 0,
        ThirdPerson
    }

    public enum PlayerVehicle
    {
        TheFatDragon,
        HoverBoard,
        StolenCape,
        UFOFromPluto,
        Rooster
    }

    public static PersonController Instance;

    //The camera it names is the enabled one
    public static ViewType PersonView;

    public static PlayerVehicle Vehicle;

    public Camera personCamera;
    public Camera followingCamera;

    //The runner, and the character whose "Holder" child holds the model
    public Transform Person;
    public Transform Character;

    public bool IsFlyMode;

    //Units a second along z
    public float speed = 12f;
    public float laneWidth = 2.5f;

    //From 0 to 100; drains by alcoholConsumption a second unless AlcoConsumptionZero
    public float Alcohol;
    public bool AlcoConsumptionZero;
    public float alcoholConsumption = 5f;

    private int lane;
    private bool running;

    private void Awake()
    {
        Instance = this;
    }

    public void Restart()
    {
        Person.localPosition = Vector3.zero;
        lane = 0;
        Alcohol = 100f;
        running = true;
    }

    private void Update()
    {
        personCamera.enabled = PersonView == ViewType.FirstPerson;
        followingCamera.enabled = PersonView == ViewType.ThirdPerson;

        if (!running || GameController.IsPaused)
            return;

        if (InputController.Instance.IsInput(InputController.InputType.SwipeLeft))
            lane = Mathf.Max(lane - 1, -1);
        if (InputController.Instance.IsInput(InputController.InputType.SwipeRight))
            lane = Mathf.Min(lane + 1, 1);

        Person.localPosition = new Vector3(lane * laneWidth, Person.localPosition.y, Person.localPosition.z + speed * Time.deltaTime);
        StatsController.Instance.SetDistance(Mathf.FloorToInt(Person.localPosition.z));

        if (!AlcoConsumptionZero)
            Alcohol = Mathf.Max(Alcohol - alcoholConsumption * Time.deltaTime, 0f);

        //The pickup of a part in the person's lane is taken
        int pickupLane;
        ObstaclesController.PickupType pickup;
        var part = Mathf.RoundToInt(Person.position.z / TerrainController.PartLength);
        if (ObstaclesController.Instance.TryGetPickup(part, out pickupLane, out pickup) && pickupLane == lane)
            Take(part, pickup);

        //The run ends on a part whose obstacle is in the person's lane, or without alcohol
        int obstacleLane;
        if ((ObstaclesController.Instance.TryGetObstacle(part, out obstacleLane) && obstacleLane == lane) || Alcohol <= 0f)
        {
            running = false;
            GameController.Instance.GameOver();
        }
    }

    //Its object goes; a gem counts, and a power-up of a random type replaces the one on the person
    private void Take(int part, ObstaclesController.PickupType pickup)
    {
        ObstaclesController.Instance.RemovePickup(part);
        TerrainController.Instance.RemovePickup(part, pickup.ToString());

        if (pickup == ObstaclesController.PickupType.Gem)
        {
            StatsController.Instance.AddBottle();
            return;
        }

        PowerUp.UnattachPowerUps(gameObject);
        gameObject.AddComponent<PowerUp>().powerUpType = (PowerUp.PowerUpType)Random.Range(0, 4);
    }
}
