/*
 * Each OnGUI call sets the menu skin and draws four buttons at rects scaled by Tools.ScaleRect. A
 * pressed button plays its sound and asks SelectModeSceneController to switch to its screen, with
 * Play leading to the location menu. Up to four buttons can fire in one call, and a later switch
 * overrides an earlier one.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    #region Params
    public GUISkin menuSkin;

    public Rect playButtonRect;
    public Rect optionsButtonRect;
    public Rect statsButtonRect;
    public Rect storeButtonRect;
    #endregion;

    #region MonoBehaviour
    void OnGUI()
    {
        GUI.skin = menuSkin;

        if (AudioController.ButtonSound(Tools.ScaleRect(playButtonRect), "Play"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.LocationMenu);
        }

        if (AudioController.ButtonSound(Tools.ScaleRect(optionsButtonRect), "Options"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);
        }

        if (AudioController.ButtonSound(Tools.ScaleRect(statsButtonRect), "Stats"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
        }

        if (AudioController.ButtonSound(Tools.ScaleRect(storeButtonRect), "Store"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
        }
    }
    #endregion;
}
