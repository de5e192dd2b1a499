using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void RunStartsWithTheSavedChoicesMusicSkyboxHudAndModel()
    {
        // A stored Camera value of 1 makes the run use PersonCamera. Without it, as in the
        // tutorial run below, FollowingCamera is shown instead.
        PlayerPrefs.SetInt("Camera", 1);
        StartRun();

        Assert.False(GameController.IsTutorial);
        foreach (var line in new[] { "music: sceneMusicNormal", "skybox: normalSkybox", "camera: PersonCamera", "button: pauseButton", "text: 1x" })
            Assert.True(Shows(line), line);
        Assert.False(Shows("camera: FollowingCamera"));

        var holder = PersonController.Instance.Character.FindChild("Holder");
        Assert.Equal(1, holder.childCount);
        Assert.Equal("TheFatDragon(Clone)", holder.GetChild(0).gameObject.name);
        Assert.Equal("Char_One", holder.GetChild(0).GetChild(0).GetChild(0).GetChild(1).renderer.material.mainTexture.name);
    }

    [Fact]
    public void RoadPartsAreMadeAheadWithBuildingsAndRemovedBehind()
    {
        StartRun();
        ObstaclesController.Instance.Restart();
        // Restart leaves 21 objects whose names begin with "Part ", and the pool already holds
        // buildings.
        Assert.Equal(21, Host.Objects("Part ").Count);
        Assert.NotEmpty(ObjectsPool.GetAll());

        PersonController.Instance.speed = 100;
        Host.Wait(1);

        // Parts are 8 units apart along z, as the pickup on part 10 sitting at z 80 shows, so z /
        // 8 rounded gives the part under the person. The checks then require at least 19 parts
        // built ahead of the person, part 0 gone, and no pooled building more than 3 parts behind.
        var personPart = Mathf.RoundToInt(PersonController.Instance.Person.position.z / 8);
        Assert.True(personPart > 5);
        Assert.Empty(Host.Objects("Part 0"));
        Assert.True(TerrainController.Instance.LastPart.IndexNumber >= personPart + 19);
        foreach (var building in ObjectsPool.GetAll())
            Assert.True(building.parent.GetComponent<TerrainPart>().IndexNumber >= personPart - 3);
    }

    [Fact]
    public void SwipesChangeLaneAndScoreRisesWhileRunning()
    {
        StartRun(tutorial: true);
        int lane;
        // A tutorial run has its first obstacle on part 20, in the middle lane, and nothing on
        // parts 0 to 19.
        Assert.True(ObstaclesController.Instance.TryGetObstacle(20, out lane));
        Assert.Equal(0, lane);
        Assert.DoesNotContain(Enumerable.Range(0, 20), part => ObstaclesController.Instance.TryGetObstacle(part, out lane));

        PersonController.Instance.speed = 50;
        Host.Swipe(true);
        // Lanes are 2.5 apart, and Swipe(true) moves toward negative x.
        Assert.Equal(-2.5f, PersonController.Instance.Person.position.x);
        WaitUntil(() => StatsController.Instance.Distance > 170, 10);
        // At 170 m the run is still going, so no game has been counted yet.
        Assert.Equal(0, PlayerPrefs.GetInt("TotalGames"));
        Assert.True(Shows("text: " + StatsController.Instance.Score.ToString("N0")));

        // Three swipes the other way go from -2.5 to 0, then to 2.5, and the third leaves x at
        // 2.5, so the person stops at the outer lane.
        Host.Swipe(false);
        Host.Swipe(false);
        Host.Swipe(false);
        Assert.Equal(2.5f, PersonController.Instance.Person.position.x);
    }

    [Fact]
    public void SurvivalRunStartsOnlyBehindThePurchaseAndEndsWithoutAlcohol()
    {
        PlayerPrefs.SetString("SurvivalPurchased", "true");
        OpenMenu();
        // With the purchase stored, the mode screen gets a swipe and 0.3 s to settle before
        // Classic is pressed, and the run that starts is a survival run, as the next assert shows.
        Press("Play");
        Host.Swipe(true);
        Host.Wait(0.3f);
        Press("Classic");

        Assert.True(GameController.IsSurvival);
        Assert.True(Shows("music: sceneMusicSurvival"));
        Assert.True(Shows("skybox: survivalSkybox"));
        ObstaclesController.Instance.Restart();
        // A consumption of 40 kept up for 0.5 s must fill the alcohol bar to between 0.5 and 0.95.
        PersonController.Instance.alcoholConsumption = 40;
        Host.Wait(0.5f);
        Assert.InRange(UIController.Instance.alcoholBar.Progress, 0.5f, 0.95f);
        Assert.True(Shows("guitexture: alcoholBarLevel"));

        // The survival run is expected to end by itself within 10 s, leaving alcohol at 0 and one
        // game counted.
        WaitUntil(() => Shows("button: PlayAgain"), 10);
        Assert.Equal(0f, PersonController.Instance.Alcohol);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGames"));
    }

    [Fact]
    public void HudButtonsToggleTheCameraAndShowThePowerUp()
    {
        StartRun(tutorial: true);
        Assert.True(Shows("camera: FollowingCamera"));
        Press("cameraButton");
        Assert.True(Shows("camera: PersonCamera"));
        Assert.False(Shows("guitexture: alcoholBarLevel"));

        // Every part from 10 on gets a gem, then after a new start a power-up; the person swipes into part 10's.
        PersonController.Instance.speed = 30;
        // With a gem chance of 100 and a power-up chance of 0, part 10 carries a gem, and taking
        // it sets the bottle text to "1".
        TakePickupOnPart10(100, 0);
        Assert.Equal("1", GameController.Instance.bottlesText.text);

        TakePickupOnPart10(0, 100);
        // Once taken, no PowerUp object is left at z 80, which is part 10.
        Assert.DoesNotContain(Host.Objects("PowerUp"), o => o.EndsWith(" 80.0)"));
        Host.Wait(0.2f);
        // The power-up type's numeric value indexes the icon names in this order, so a type of 2
        // expects the wineBoosterIcon button.
        Assert.True(Shows("button: " + new[] { "goldenStaffIcon", "wormholeIcon", "wineBoosterIcon", "tigerClawIcon" }[(int)PersonController.Instance.GetComponent<PowerUp>().powerUpType]));
        Assert.True(Shows("guitexture: alcoholBarLevel"));
        Assert.InRange(UIController.Instance.alcoholBar.Progress, 0.9f, 0.999f);

        Press("pauseButton");
        Assert.True(GameController.IsPaused);
        Assert.True(Shows("button: Resume"));
    }

    /// <summary>
    /// Sets the pickup chances and restarts, then asserts that part 10 has a pickup whose object
    /// name ends with its position. For lane -1 that is "(-2.5, 0.0, 80.0)". The person swipes once
    /// toward that lane, which reaches only lanes -1 and 1, and the method waits up to 5 s until
    /// part 10 no longer reports a pickup, meaning it was collected.
    /// </summary>
    static void TakePickupOnPart10(int gemChance, int powerUpChance)
    {
        ObstaclesController.Instance.gemChance = gemChance;
        ObstaclesController.Instance.powerUpChance = powerUpChance;
        GameController.Instance.Restart();
        int lane;
        ObstaclesController.PickupType type;
        Assert.True(ObstaclesController.Instance.TryGetPickup(10, out lane, out type));
        Assert.Contains(type + " (" + (lane * 2.5f).ToString("0.0") + ", 0.0, 80.0)", Host.Objects(type.ToString()));
        if (lane != 0)
            Host.Swipe(lane < 0);
        WaitUntil(() => !ObstaclesController.Instance.TryGetPickup(10, out lane, out type), 5);
    }

    [Fact]
    public void ResumeCountsDownThreeSecondsThenPlayGoesOn()
    {
        StartRun();
        Host.Wait(0.3f);
        Press("pauseButton");
        // The pause screen shows the score, the distance with " m" after it, and the multiplier.
        foreach (var line in new[] { "label: " + StatsController.Instance.Score, "label: " + StatsController.Instance.Distance + " m", "label: 1x" })
            Assert.True(Shows(line), line);
        var distance = StatsController.Instance.Distance;

        Press("Resume");
        // The countdown starts at resume_timer_13. After 2 s the game is still paused and the
        // distance has not moved. By 3.5 s play has resumed, the timer is gone and the distance
        // grows.
        Assert.True(Shows("guitexture: resume_timer_13"));
        Host.Wait(2);
        Assert.True(GameController.IsPaused);
        Assert.Equal(distance, StatsController.Instance.Distance);

        Host.Wait(1.5f);
        Assert.False(GameController.IsPaused);
        Assert.False(Shows("guitexture: resume_timer_11"));
        Assert.True(StatsController.Instance.Distance > distance);
    }

    [Fact]
    public void NewGameAndMainMenuAskFirstAndIgnoreASecondDialog()
    {
        StartRun();
        Host.Wait(0.5f);
        Press("pauseButton");
        Press("NewGame");
        var dialog = UIController.Instance.pausedMenu.GetComponent<MenuScreen>();
        // A second dialog opened while the confirm dialog is up is ignored: its OK button never
        // shows.
        dialog.ShowDialog("Second", "ignored", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
        Host.Frame();
        Assert.True(Shows("button: Yes"));
        Assert.False(Shows("button: OK"));
        var yes = Host.Controls.First(c => c.Caption == "Yes").Position;
        var no = Host.Controls.First(c => c.Caption == "No").Position;
        // Yes and No sit as a mirror pair, so Yes's left edge plus No's right edge equals the
        // screen width. For example, on a width of 480 with Yes at x 100, No must end at 380.
        Assert.Equal(Screen.width, yes.x + no.x + no.width, 3);

        Press("No");
        Assert.False(Shows("button: Yes"));
        Assert.True(GameController.IsPaused);

        Press("NewGame");
        Press("Yes");
        // Confirming NewGame restarts from distance 0 straight into play.
        Assert.Equal(0, StatsController.Instance.Distance);
        Assert.True(Shows("button: pauseButton"));

        Press("pauseButton");
        Press("MainMenu");
        Press("Yes");
        Assert.True(Shows("text: Main Menu"));
    }

    [Fact]
    public void CrashEndsTheRunWithStatsOneAdAndTheDeathScreenThreeSecondsLater()
    {
        // With AdsCounter set to 1, the crash must show exactly one AdMob ad and no Chartboost ad.
        PlayerPrefs.SetInt("AdsCounter", 1);
        StartRun(tutorial: true);
        PersonController.Instance.speed = 50;
        // At speed 50 the tutorial run is expected to crash within 30 s, and the crash counts one
        // game.
        WaitUntil(() => PlayerPrefs.GetInt("TotalGames") == 1, 30);

        Assert.Equal(1, Logged("Ads: AdMob shows"));
        Assert.Equal(0, Logged("Ads: Chartboost"));
        // The longest-run record is stored as this run's distance.
        Assert.Equal(StatsController.Instance.Distance, PlayerPrefs.GetInt("LongestFly"));
        // The death screen appears between 2 and 3.5 s after the crash, and GameConter is raised
        // to 1 only when it appears.
        Host.Wait(2);
        Assert.False(Shows("button: PlayAgain"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameConter"));

        Host.Wait(1.5f);
        Assert.True(Shows("button: PlayAgain"));
        Assert.True(Shows("label: " + StatsController.Instance.Score.ToString("N0")));
        Assert.Equal(1, PlayerPrefs.GetInt("GameConter"));

        Press("PlayAgain");
        Assert.True(Shows("button: pauseButton"));
        Assert.Equal(0, StatsController.Instance.Distance);
    }

    [Fact]
    public void DeathScreenSharesAndLeavesForTheMainMenu()
    {
        // After logging out, the first Facebook press only signs in, and the second press posts
        // the photo.
        Facebook.FB.Logout();
        Crash();
        foreach (var line in new[] { StatsController.Instance.Score.ToString("N0"), StatsController.Instance.Distance + " m", StatsController.Instance.BottlesCount + " ", "1 x" })
            Assert.True(Shows("label: " + line), line);

        Press("deathScreenTwitterButton");
        Assert.Equal(1, Logged("Twitter: compose tweet \"I just made " + StatsController.Instance.Score));

        Press("deathScreenFacebookButton");
        Assert.Equal(1, Logged("Facebook: signed in"));
        Assert.Equal(0, Logged("Facebook: POST me/photos"));
        Press("deathScreenFacebookButton");
        Assert.Equal(1, Logged("Facebook: POST me/photos with image"));

        Press("MainMenu");
        Assert.True(Shows("text: Main Menu"));
    }

    [Fact]
    public void RatePromptYesOpensTheStoreAndNoMovesTheThreshold()
    {
        // These prefs make the death screen ask for a rating instead of showing PlayAgain.
        PlayerPrefs.SetString("CanRate", "YES");
        PlayerPrefs.SetInt("rateCounter2nd", 5);
        PlayerPrefs.SetInt("GameConter", 1);
        StartRun();
        UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
        Host.Frame();
        Assert.False(Shows("button: PlayAgain"));

        // No copies rateCounter2nd (5) into RateCounter and resets GameConter to 0, after which
        // PlayAgain shows.
        Press("NoButton");
        Assert.Equal(5, PlayerPrefs.GetInt("RateCounter"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameConter"));
        Assert.True(Shows("button: PlayAgain"));

        PlayerPrefs.SetInt("GameConter", 6);
        StartRun();
        UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
        // Yes stores RateUS as "true", resets GameConter and opens one URL.
        Press("YesButton");
        Assert.Equal("true", PlayerPrefs.GetString("RateUS"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameConter"));
        Assert.Equal(1, Logged("OpenURL: "));

        // Once RateUS is stored, a GameConter of 9 no longer brings up the prompt, so PlayAgain
        // shows.
        PlayerPrefs.SetInt("GameConter", 9);
        StartRun();
        UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
        Host.Frame();
        Assert.True(Shows("button: PlayAgain"));
    }
}
