/*
 * Draws the statistics screen on every GUI pass: a single-run block and an all-time block, each a
 * header plus key/value rows laid out by MenuScreen.DisplayListPair, and a Back button that
 * returns to the main menu. Values are read from StatsController.Instance at draw time.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsMenuController : MonoBehaviour
{
    #region Params
    public GUISkin menuSkin;
    public GUISkin inGameSkin;

    public Rect singleHeaderRect;
    public Rect singleTextRect;
    public Vector2 singleTextPadding;

    public Rect totalHeaderRect;
    public Rect totalTextRect;
    public Vector2 totalTextPadding;
    
    public Rect buttonBackRect;
    #endregion;

    #region MonoBehaviour
    void Start()
    {
    }

    void Update()
    {
    }

	void OnGUI()
    {
        GUI.skin = menuSkin;

        // Cyan centred style shared by both headers.
        GUIStyle headerStyle = new GUIStyle()
        {
            font = menuSkin.font,
            alignment = TextAnchor.MiddleCenter,
            normal = {
                 textColor = Color.cyan
            }
        };

        GUI.Label(Tools.ScaleRect(singleHeaderRect), "Single Fly", headerStyle);

        // Rebuilt on each pass, so the rows show current values; {0:N0} adds group separators and
        // no decimals, so 1234567 prints as 1,234,567 in a culture that groups with commas.
        var singleDic = new Dictionary<string, string>()
        {
            { "Highest Score:", string.Format("{0:N0}", StatsController.Instance.HighestScore) },
            { "Longest Fly:", string.Format("{0} m", StatsController.Instance.LongestFly) },
            { "Max Gems:", string.Format("{0}", StatsController.Instance.MaxBottles) },
        };

        // The values are drawn in the inGameSkin font and the keys in the menuSkin font.
        MenuScreen.DisplayListPair(singleDic, menuSkin, inGameSkin.font, menuSkin.font,
            singleTextRect, singleTextPadding);

        GUI.Label(Tools.ScaleRect(totalHeaderRect), "All Time", headerStyle);

        var totalDic = new Dictionary<string, string>()
        {
           { "Total Games:", string.Format("{0}", StatsController.Instance.TotalGames) },
           { "Total Distance:", string.Format("{0:N0}", StatsController.Instance.TotalDistance) },
           { "Total Gems:", string.Format("{0:N0}", StatsController.Instance.TotalBottles) },
        };

        MenuScreen.DisplayListPair(totalDic, menuSkin, inGameSkin.font, menuSkin.font,
            totalTextRect, totalTextPadding);

        // A true result from AudioController.ButtonSound is treated as a click.
        if (AudioController.ButtonSound(Tools.ScaleRect(buttonBackRect), "Back"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        }
    }
    #endregion;
}
