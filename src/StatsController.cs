using UnityEngine;

//The current run's stats and the saved records and totals
public class StatsController : MonoBehaviour
{
    //Saved as GameMode; GameController reads 0 as Normal and 1 as Survival
    public enum eGameMode
    {
        RunnerMode = 0,
        ClassicMode = 1
    }

    public static StatsController Instance;

    //Current run
    public int Score { get; private set; }
    public int Multiplier { get; private set; }
    public int BottlesCount { get; private set; }
    public int Distance { get; private set; }

    //Single run records
    public int HighestScore { get { return PlayerPrefs.GetInt("HighestScore"); } }
    public int LongestFly { get { return PlayerPrefs.GetInt("LongestFly"); } }
    public int MaxBottles { get { return PlayerPrefs.GetInt("MaxBottles"); } }

    //All time totals
    public int TotalGames { get { return PlayerPrefs.GetInt("TotalGames"); } }
    public int TotalDistance { get { return PlayerPrefs.GetInt("TotalDistance"); } }
    public int TotalBottles { get { return PlayerPrefs.GetInt("TotalBottles"); } }

    //Recorded by the store when the pro upgrade is bought
    public bool IsGameUpgradedToProVersion
    {
        get { return PlayerPrefs.GetInt("UpgradedToProVersion") == 1; }
    }

    private void Awake()
    {
        Instance = this;
        ResetCurrentGameStats();
    }

    public void ResetCurrentGameStats()
    {
        Score = 0;
        Multiplier = 1;
        BottlesCount = 0;
        Distance = 0;
    }

    //Distance in whole metres since the restart; the score grows with it times the multiplier
    public void SetDistance(int metres)
    {
        Score += (metres - Distance) * Multiplier;
        Distance = metres;
    }

    //A gem taken on the road
    public void AddBottle()
    {
        BottlesCount++;
    }

    public void ReportGameOver()
    {
        PlayerPrefs.SetInt("TotalGames", TotalGames + 1);
        PlayerPrefs.SetInt("TotalDistance", TotalDistance + Distance);
        PlayerPrefs.SetInt("TotalBottles", TotalBottles + BottlesCount);

        PlayerPrefs.SetInt("HighestScore", Mathf.Max(HighestScore, Score));
        PlayerPrefs.SetInt("LongestFly", Mathf.Max(LongestFly, Distance));
        PlayerPrefs.SetInt("MaxBottles", Mathf.Max(MaxBottles, BottlesCount));
    }

    public void BuyBottleOnStore(int bottles)
    {
        PlayerPrefs.SetInt("TotalBottles", TotalBottles + bottles);
    }
}
