using UnityEngine;

/// <summary>
/// The Gems button opens the bottles screen, built as Gem Store, and Back returns to the main menu.
/// </summary>
public class StoreMenuController : MonoBehaviour
{
    #region Params
    public GUISkin menuSkin;

    public Rect gemsButtonRect;
    public Rect buttonBackRect;
    #endregion;

    #region MonoBehaviour
    void OnGUI()
    {
        GUI.skin = menuSkin;

        if (AudioController.ButtonSound(Tools.ScaleRect(gemsButtonRect), "Gems"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.BottlesMenu);
        }

        if (AudioController.ButtonSound(Tools.ScaleRect(buttonBackRect), "Back"))
        {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        }
    }
    #endregion;
}
