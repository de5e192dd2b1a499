/*
 * Exercises the menu scenes through the shared Play harness. Each test opens the menu or starts a
 * run, then drives it with presses, slides, swipes, keys and frames. It then checks the screen
 * listing, log counts and values kept in PlayerPrefs. Steps within a method rely on the state left
 * by earlier steps, so their order matters.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuLeadsToEveryScreenAndBackWithTheCloudsCarriedOver()
    {
        OpenMenu();
        Assert.True(Shows("text: Main Menu"));

        // Each entry is "open button:back button", so "Stats:Back" presses Stats and then Back.
        // Options is the one screen whose back button is named BackButton.
        foreach (var screen in new[] { "Options:BackButton", "Stats:Back", "Store:Back", "Play:Back" })
        {
            var names = screen.Split(':');
            Press(names[0]);
            Assert.False(Shows("text: Main Menu"));
            Press(names[1]);
            Assert.True(Shows("text: Main Menu"));
        }

        // The clouds go on from where the main menu's were when Options opened.
        var main = SelectModeSceneController.Instance.mainMenu;
        Press("Options");
        var options = SelectModeSceneController.Instance.optionsMenu;
        Assert.Equal(main.clouds[0].pos.x, options.clouds[0].startingPos.x);
        Assert.Equal(main.clouds[1].pos.y, options.clouds[1].startingPos.y);
        Press("BackButton");

        // From the Gem Store, the back button returns to the Store rather than to the main menu.
        Press("Store");
        Press("Gems");
        Assert.True(Shows("text: Gem Store"));
        Press("BackButton");
        Assert.True(Shows("text: Store"));
    }

    [Fact]
    public void OptionsAreSavedOnlyWhenBackIsPressed()
    {
        OpenMenu();
        Press("Options");
        // Slider 1 is later read back as the saved MusicVolume and slider 2 as SoundVolume.
        Host.Slide(1, 0.25f);
        Host.Slide(2, 0.5f);
        // Pressing "On" turns the button into "Off" and, once saved, Tutorial becomes 0; pressing
        // "3" leads to Camera being saved as 1.
        Press("On");
        Press("3");
        Assert.True(Shows("button: Off"));
        // Nothing is written before Back: Tutorial still reads its default 1, Camera reads 0, and
        // music stays at 1 although its slider moved to 0.25.
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Camera"));
        Assert.Equal(1f, AudioController.MusicVolume);

        Press("BackButton");
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("Camera"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.5f, AudioController.SoundVolume);
        Assert.True(Shows("text: Main Menu"));
    }

    [Fact]
    public void StatsScreenShowsTheSavedStats()
    {
        // The values make formatting visible: 12345 must appear as "12,345", 678 as "678 m" and
        // 2000 as "2,000".
        var saved = new Dictionary<string, int> { { "HighestScore", 12345 }, { "LongestFly", 678 }, { "MaxBottles", 9 },
            { "TotalGames", 4 }, { "TotalDistance", 2000 }, { "TotalBottles", 31 } };
        foreach (var pair in saved)
            PlayerPrefs.SetInt(pair.Key, pair.Value);

        OpenMenu();
        Press("Stats");

        foreach (var label in new[] { "12,345", "678 m", "9", "4", "2,000", "31" })
            Assert.True(Shows("label: " + label), label);
    }

    [Fact]
    public void GemPackIsGrantedOnlyWhenBillingAnswersPaid()
    {
        OpenMenu();
        Press("Store");
        Press("Gems");
        // Five "Get " labels, one per gem pack, are listed before any purchase.
        Assert.Equal(5, Host.Listing().Count(line => line.StartsWith("label: Get ")));

        // While billing does not answer paid, these presses only log two Billing lines:
        // TotalBottles stays 0 and the 45000 pack stays listed.
        Press("buttonBackground", 2);
        Press("customGUIStyle");
        Assert.Equal(2, Logged("Billing: "));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalBottles"));
        Assert.True(Shows("label: Get 45000 Gems"));

        // AnswersPaid is static, so the finally block resets it even if the press throws, and
        // later tests still see unpaid billing.
        Billing.AnswersPaid = true;
        try
        {
            Press("buttonBackground", 2);
        }
        finally
        {
            Billing.AnswersPaid = false;
        }
        // Once paid, the 45000 gems land in TotalBottles and the upgrade flag is set. The pack
        // also leaves the list, taking the count from 5 to 4.
        Assert.Equal(45000, PlayerPrefs.GetInt("TotalBottles"));
        Assert.Equal(1, PlayerPrefs.GetInt("UpgradeEverything1IsBought"));
        Assert.False(Shows("label: Get 45000 Gems"));
        Assert.Equal(4, Host.Listing().Count(line => line.StartsWith("label: Get ")));
    }

    [Fact]
    public void RunnerStartsTheGameAndClassicStaysLockedWithoutThePurchase()
    {
        OpenMenu();
        Press("Play");
        // Without the survival purchase, pressing Classic stays on Mode Select and logs
        // Survival_Purchased once. GameMode is left unsaved, so it reads as the -1 default.
        Host.Swipe(true);
        Host.Wait(0.3f);
        Press("Classic");
        Assert.True(Shows("text: Mode Select"));
        Assert.Equal(1, Logged("Survival_Purchased"));
        Assert.Equal(-1, PlayerPrefs.GetInt("GameMode", -1));

        Host.Swipe(false);
        Host.Wait(0.3f);
        // Runner starts Normal mode and plays sceneMusicNormal.
        Press("Runner");
        Assert.Equal(GameController.GameMode.Normal, GameController.Instance.Mode);
        Assert.True(Shows("music: sceneMusicNormal"));
    }

    [Fact]
    public void DebugKeysSetTheStoreArrowFlagWhichBobsOnTheStoreScreen()
    {
        OpenMenu();
        // H sets StoreArrow to 1 and S clears it back to 0.
        Host.Key(KeyCode.H);
        Assert.Equal(1, PlayerPrefs.GetInt("StoreArrow"));
        Host.Key(KeyCode.S);
        Assert.Equal(0, PlayerPrefs.GetInt("StoreArrow"));

        Press("Store");
        var heights = new List<float>();
        for (var i = 0; i < 3; i++)
        {
            Host.Frame();
            heights.Add(Host.Controls.Single(c => c.Caption == "menuStoreArrow").Position.y);
        }
        // Three distinct heights over three frames show the store arrow moving every frame.
        Assert.Equal(3, heights.Distinct().Count());

        StartRun();
        // Q during a run logs Debug.Break once.
        Host.Key(KeyCode.Q);
        Assert.Equal(1, Logged("Debug.Break"));
    }

    [Fact]
    public void RatingCheckReadsTheSavedPlistAndStopsOnceRated()
    {
        // The plist goes into a directory named by GamePublic.sceneObjectFile under
        // persistentDataPath. Its "Ratting" file holds rateCounter 3 and CanRate_ YES.
        var file = Path.Combine(Application.persistentDataPath, GamePublic.sceneObjectFile);
        Directory.CreateDirectory(file);
        File.WriteAllText(Path.Combine(file, "Ratting"), "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict>" +
            "<key>rateCounter</key><integer>3</integer><key>CanRate_</key><string>YES</string></dict></plist>");

        function.showCustomRate(6);
        // showCustomRate(6) logs its game-over index 6 against the saved counter 3.
        Assert.Contains("indexGameOver:6 == 3", Host.Lines);

        // Once isRating holds "true", showCustomRate(9) logs nothing more, so the indexGameOver
        // count stays at 1.
        File.WriteAllText(Path.Combine(file, "isRating"), "true");
        function.showCustomRate(9);
        Assert.Equal(1, Logged("indexGameOver:"));
    }

    [Fact]
    public void NonBoughtRowsComeInTheOrderOfTheIds()
    {
        // Only b and c are not bought. The id list sets their order and "x" matches no button, so
        // "c","a","x","b" yields c then b.
        var container = new MenuListButton
        {
            Buttons = new List<MenuListButton>
            {
                new MenuListButton { Id = "a", IsBought = true },
                new MenuListButton { Id = "b" },
                new MenuListButton { Id = "c" }
            }
        };

        var rows = container.GetNonBoughtButtonsById(new List<string> { "c", "a", "x", "b" });

        Assert.Equal(new[] { "c", "b" }, rows.Select(row => row.Id));
    }
}
