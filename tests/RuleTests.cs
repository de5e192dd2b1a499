/*
 * Checks the rules for roadside buildings, ad rotation and stats by running the game through the
 * Play harness and reading the scene, PlayerPrefs and the log. The building tests stop the player
 * and spread obstacles 1000 to 1001 apart before restarting the road. They then record what each
 * terrain part receives. The buildings are turned into a string of one-letter kinds, so each
 * placement rule becomes a regular expression over the road.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    /// <summary>
    /// Maps a building name to its road letter, checked in order: Mountain gives M, Peak gives P,
    /// Field or Barn gives F, and anything else gives T. For example, "Barn(Clone)" gives F.
    /// </summary>
    static char Kind(string name)
    {
        return name.StartsWith("Mountain") ? 'M' : name.StartsWith("Peak") ? 'P' : name.StartsWith("Field") || name.StartsWith("Barn") ? 'F' : 'T';
    }

    [Fact]
    public void BuildingsFollowTheEnvironmentsAlongTheRoad()
    {
        StartRun();
        PersonController.Instance.enabled = false;
        foreach (var environment in EnvironmentProperties.Instance.environments)
            environment.period = 1;
        ObstaclesController.Instance.minGap = 1000;
        ObstaclesController.Instance.maxGap = 1001;
        // The settings above are changed before Reset(1), so the restarted road is built with
        // them.
        GameController.Instance.Reset(1);

        // The kind of each part's right building ('?' for none), from the parts as they are made.
        var rightKinds = new SortedDictionary<int, char>();
        // Each step moves the person 80 units forward and runs a frame, reaching z = 12000 after
        // 151 steps. A part is read only the first time it appears.
        for (var step = 0; step <= 150; step++)
        {
            PersonController.Instance.Person.localPosition = new Vector3(0, 0, step * 80);
            Host.Frame();
            var terrain = TerrainController.Instance.transform;
            foreach (var part in Enumerable.Range(0, terrain.childCount).Select(i => terrain.GetChild(i).GetComponent<TerrainPart>()))
            {
                if (rightKinds.ContainsKey(part.IndexNumber))
                    continue;
                // '?' remains when the part has no building right of the road, that is, none with
                // x > 0.
                rightKinds[part.IndexNumber] = '?';
                foreach (var building in Enumerable.Range(0, part.transform.childCount).Select(i => part.transform.GetChild(i).GetComponent<Building>()).Where(b => b != null))
                {
                    var x = building.transform.localPosition.x;
                    // delta is a quarter of the building length rounded down. Length 10 gives 2,
                    // so parts index-2 through index+2 must hold no obstacle.
                    var delta = Mathf.FloorToInt(building.length / 4);
                    int lane;
                    Assert.DoesNotContain(Enumerable.Range(part.IndexNumber - delta, 2 * delta + 1), p => ObstaclesController.Instance.TryGetObstacle(p, out lane));
                    Assert.False(building.noLeft && x < 0);
                    // The rotation's y component must be 1 (a half turn about the vertical axis)
                    // for a rotateLeft building on the left side, and 0 otherwise, to three
                    // decimals.
                    Assert.Equal(building.rotateLeft && x < 0 ? 1f : 0f, Math.Abs(building.transform.localRotation.y), 3);
                    // A building sits at its own distance from the centre, or at 8 when that
                    // distance is zero or less.
                    Assert.Equal(building.distance > 0 ? building.distance : 8, Math.Abs(x));
                    if (x > 0)
                        rightKinds[part.IndexNumber] = Kind(building.gameObject.name);
                }
            }
        }

        var road = new string(rightKinds.Values.ToArray());
        Assert.Contains('?', road);

        // Town alternates with RiseField or Mountains.
        var stretches = Regex.Replace(road.Replace("?", "").Replace('P', 'M'), "(.)\\1+", "$1");
        Assert.Matches("^T([FM]T)*[FM]?$", stretches);
        Assert.Contains('F', stretches);
        Assert.Contains('M', stretches);

        // Each mountain stretch walks its sequence: two Mountains, then 5 to 14 Peaks between Mountains.
        foreach (Match stretch in Regex.Matches(road, "[MP?]*[MP][MP?]*"))
            Assert.Matches("^[M?]{2}([P?]{5,14}[M?])*[P?]{0,14}$", stretch.Value);
    }

    [Fact]
    public void MountainStretchesWalkEveryMountainBuildingButNoLake()
    {
        StartRun();
        PersonController.Instance.enabled = false;
        ObstaclesController.Instance.minGap = 1000;
        ObstaclesController.Instance.maxGap = 1001;
        var environments = EnvironmentProperties.Instance.environments;
        var prefabs = environments.SelectMany(environment => environment.buildings).ToList();
        var lake = new GameObject("Lake").AddComponent<Building>();
        lake.buildingType = Building.BuildingType.Lake;

        for (var count = 1; count <= 9; count++)
        {
            // Doubling the prefab list lets Take(count) reach 9 entries, repeating prefabs once
            // count exceeds their number.
            var mountains = prefabs.Concat(prefabs).Take(count).ToList();
            // The lake is listed first, yet the expected set holds only the mountain names, so the
            // lake must never become a right building.
            environments.Last().buildings = new[] { lake }.Concat(mountains).ToList();
            GameController.Instance.Reset(1);

            // The right building of each part made while the environment is Mountains.
            var seen = new HashSet<string>();
            // Parts are generated directly from index 1000 up. The loop stops once something was
            // seen and the environment is Town again, or at 5000. IsMountains is read before
            // generating, so each part counts under the environment it was made in.
            for (var index = 1000; index < 5000 && !(seen.Count > 0 && BuildingsController.IsTown); index++)
            {
                var inMountains = BuildingsController.IsMountains;
                var part = new GameObject("Part").AddComponent<TerrainPart>();
                part.IndexNumber = index;
                BuildingsController.GenerateRoadsideBuildings(part.transform);
                if (inMountains)
                    seen.UnionWith(Enumerable.Range(0, part.transform.childCount).Select(i => part.transform.GetChild(i)).Where(b => b.localPosition.x > 0).Select(b => b.gameObject.name));
            }
            // Generated children carry "(Clone)". Distinct and ordering make this a set
            // comparison, so every listed mountain building must have appeared.
            Assert.Equal(mountains.Select(b => b.gameObject.name + "(Clone)").Distinct().OrderBy(n => n), seen.OrderBy(n => n));
        }
    }

    [Fact]
    public void AdsRotateOnePerGameOverAndAnOutOfRangeCounterStartsOver()
    {
        StartRun();
        // Starting from counter 1, the order is AdMob, Chartboost, AppLovin, StartApp and AdMob
        // again; after five game overs the counter is 2.
        PlayerPrefs.SetInt("AdsCounter", 1);
        foreach (var network in new[] { "AdMob", "Chartboost", "AppLovin", "StartApp", "AdMob" })
        {
            var before = Host.Lines.Count;
            GameController.Instance.GameOver();
            Assert.Equal(new[] { "Ads: " + network + " shows an interstitial" }, Host.Lines.Skip(before).Where(line => line.Contains(" shows ")));
        }
        Assert.Equal(2, PlayerPrefs.GetInt("AdsCounter"));

        // A counter of 7 is out of range, so the game over starts the rotation over and leaves the
        // counter at 1.
        PlayerPrefs.SetInt("AdsCounter", 7);
        GameController.Instance.GameOver();
        Assert.Equal(1, PlayerPrefs.GetInt("AdsCounter"));
        Assert.Equal(5, Logged("Ads: ") - Logged("Ads: AdMob requests"));
    }

    [Fact]
    public void GameOverKeepsTheRecordsAndAddsToTheTotals()
    {
        PlayerPrefs.SetInt("HighestScore", 10);
        PlayerPrefs.SetInt("LongestFly", 500);
        PlayerPrefs.SetInt("TotalDistance", 100);
        PlayerPrefs.SetInt("TotalGames", 2);
        StartRun();
        PersonController.Instance.enabled = false;
        // A distance of 50 beats the score record of 10 but not the fly record of 500. The totals
        // add up to 100 + 50 = 150 distance and 2 + 1 = 3 games.
        StatsController.Instance.SetDistance(50);

        StatsController.Instance.ReportGameOver();

        Assert.Equal(50, PlayerPrefs.GetInt("HighestScore"));
        Assert.Equal(500, PlayerPrefs.GetInt("LongestFly"));
        Assert.Equal(150, PlayerPrefs.GetInt("TotalDistance"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalGames"));
    }
}
