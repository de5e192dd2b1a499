/*
 * Switches between six menu screens, each a MenuScreen on its own object, by activating one and
 * deactivating the rest. Awake publishes the static Instance and hides every menu, and Start shows
 * the main menu. SetUiType hides the current menu, shows the new one and carries the cloud
 * positions across, so the clouds continue.
 */
using UnityEngine;

public class SelectModeSceneController : MonoBehaviour
{
    #region Params
    /// <summary>
    /// None has no menu, and GetMenu returns null for it.
    /// </summary>
    public enum UIType
    {
        MainMenu,
        OptionsMenu,
        StatsMenu,
        StoreMenu,
        BottlesMenu,
        LocationMenu,

        None = 10
    };

    public MenuScreen mainMenu;
    public MenuScreen optionsMenu;
    public MenuScreen statsMenu;
    public MenuScreen storeMenu;
    public MenuScreen bottlesMenu;
    public MenuScreen locationMenu;

    public static SelectModeSceneController Instance;
    #endregion;

    #region Properties
    /// <summary>
    /// Starts as MainMenu, the enum's zero value, which matches the menu that Start shows.
    /// </summary>
    public UIType CurrentType
    {
        get;
        private set;
    }
    #endregion;

    #region Helpers
    private MenuScreen GetMenu(UIType type)
    {
        switch(type)
        {
            case UIType.MainMenu:
                return mainMenu;

            case UIType.OptionsMenu:
                return optionsMenu;

            case UIType.StatsMenu:
                return statsMenu;
            
            case UIType.StoreMenu:
                return storeMenu;

            case UIType.BottlesMenu:
                return bottlesMenu;

            case UIType.LocationMenu:
                return locationMenu;
        }

        return null;
    }

    void SetMenuVisibility(UIType type, bool v)
    {
        var go = GetMenu(type).gameObject;

        if (go != null)
        {
            go.SetActiveRecursively(v);
        }
    }

    void HideMenu(UIType type)
    {
        SetMenuVisibility(type, false);
    }

    void ShowMenu(UIType type)
    {
        SetMenuVisibility(type, true);
        // Restarting the cloud clock after activation stops the clouds from jumping by the time
        // the menu was hidden.
        GetMenu(type).ResetCloudsDeltaTime();
    }

    public void SetUiType(UIType type)
    {
        var currentMenu = GetMenu(CurrentType);
        var newMenu = GetMenu(type);

        if(currentMenu != null && newMenu != null)
        {
            // Index i also reads the current menu's list, so the current menu needs at least as
            // many clouds as the new one; setting startingPos also changes the height a cloud
            // returns to after wrapping.
            for(var i = 0; i != newMenu.clouds.Count; i++)
            {
                newMenu.clouds[i].startingPos = currentMenu.clouds[i].pos;
                newMenu.clouds[i].pos = currentMenu.clouds[i].pos;
            }
        }

        // When type equals CurrentType, the menu is hidden and shown again, which still restarts
        // its cloud clock.
        HideMenu(CurrentType);
        ShowMenu(type);
        CurrentType = type;
    }
    #endregion;

    #region MonoBehaviour
    void Awake()
    {
        Instance = this;

        HideMenu(UIType.MainMenu);
        HideMenu(UIType.OptionsMenu);
        HideMenu(UIType.StatsMenu);
        HideMenu(UIType.StoreMenu);
        HideMenu(UIType.BottlesMenu);
        HideMenu(UIType.LocationMenu);
    }

    void Start()
    {
        ShowMenu(UIType.MainMenu);

        // These four keys are written as "false" on every start of this scene.
        PlayerPrefs.SetString("CharTwo", "false");
        PlayerPrefs.SetString("CharTwo_Buyed", "false");
        PlayerPrefs.SetString("CharThree", "false");
        PlayerPrefs.SetString("CharThree_Buyed", "false");
    }

    void Update()
    {
    }
    #endregion;
}
