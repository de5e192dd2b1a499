/*
 * Each builder is registered with Host as a scene and runs while Host loads it. Host then wakes
 * the new components and later starts them in the order they were added, so the order of Add calls
 * here is the order of their Awake and Start. Every Add makes its own object, so each script sits
 * alone there, except where Menu<T> puts a controller beside a MenuScreen. The character and
 * building templates hang under an inactive Prefabs object, so they never wake or run on their
 * own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Builds the game's two scenes in code, the way Unity would load them: objects, their scripts
// and what the inspector would hold (references, textures, rects, environments).
public static class Scenes
{
    static GameObject Make(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        // This gives every component a fresh object named after it, so a GetComponent on that
        // object finds no other script.
        return Make(name, parent).AddComponent<T>();
    }

    static Texture2D Texture(string name)
    {
        // The texture carries only a name, and that name is what the GUI listing shows when the
        // texture is drawn or used as a button image.
        return new Texture2D { name = name };
    }

    // A menu screen with its header and two drifting clouds, and one with its controller too.
    static MenuScreen Menu(string header)
    {
        var screen = Add<MenuScreen>(header);
        screen.header.text = header;
        screen.scrollSmoothness = 1;
        screen.clouds = new List<MenuScreen.MenuCloud>
        {
            new MenuScreen.MenuCloud { image = Texture("cloud"), speed = 0.05f, startingPos = new Vector2(0.2f, 0.8f) },
            new MenuScreen.MenuCloud { image = Texture("cloud"), speed = 0.03f, startingPos = new Vector2(0.7f, 0.6f) }
        };
        return screen;
    }

    /// <summary>
    /// The controller goes on the same object as its MenuScreen, which is why GetComponent on the
    /// returned screen finds it, as BuildMenu does for the location menu.
    /// </summary>
    static MenuScreen Menu<T>(string header) where T : Component
    {
        var screen = Menu(header);
        screen.gameObject.AddComponent<T>();
        return screen;
    }

    // Scene 0: the menus.
    public static void BuildMenu()
    {
        Add<InputController>("InputController");
        Add<AudioController>("AudioController");
        Add<StatsController>("StatsController");
        Add<chartboostShow>("Chartboost");

        // The location screen is kept in a variable because its controller is configured here and
        // the same screen is also handed to SelectModeSceneController below.
        var location = Menu<LocationMenuController>("Mode Select");
        var locations = location.GetComponent<LocationMenuController>();
        locations.locationsTextures = new List<Texture2D> { Texture("Runner"), Texture("Classic") };
        // There is one rect per texture, in the same order: the first spans x 0.1 to 0.45 and the
        // second 0.55 to 0.9, so the two sit side by side with a 0.1 gap.
        locations.LocationSize = new[] { new Rect(0.1f, 0.3f, 0.35f, 0.3f), new Rect(0.55f, 0.3f, 0.35f, 0.3f) };

        var select = Add<SelectModeSceneController>("SelectModeScene");
        select.mainMenu = Menu<MainMenuController>("Main Menu");
        select.optionsMenu = Menu<OptionsController>("Options");
        select.statsMenu = Menu<StatsMenuController>("Stats");
        select.storeMenu = Menu<StoreMenuController>("Store");
        select.bottlesMenu = Menu<BottlesMenuController>("Gem Store");
        select.locationMenu = location;
    }

    /// <summary>
    /// Every building is made under prefabs, so it is inactive in the hierarchy and serves only as
    /// a template. noLeft and rotateLeft default to false and distance to 0 unless named.
    /// </summary>
    static Building Building(string name, Building.BuildingType type, float length, Transform prefabs,
        bool noLeft = false, bool rotateLeft = false, float distance = 0)
    {
        var building = Add<Building>(name, prefabs);
        building.buildingType = type;
        building.length = length;
        building.noLeft = noLeft;
        building.rotateLeft = rotateLeft;
        building.distance = distance;
        return building;
    }

    static BuildingsController.Environment Environment(BuildingsController.Environment.EnvironmentType type,
        int lenght, float period, params Building[] buildings)
    {
        // xDistance is 8 for every environment. straightRoad is true for Town and RiseField and
        // false only for Mountains.
        return new BuildingsController.Environment
        {
            Type = type,
            lenght = lenght,
            period = period,
            xDistance = 8,
            straightRoad = type != BuildingsController.Environment.EnvironmentType.Mountains,
            buildings = buildings.ToList()
        };
    }

    // Scene 1: the run. Scripts whose Start reads another's run after it: BuildingsController
    // before GameController, and InputController before the scripts that read swipes.
    public static void BuildGame()
    {
        Add<InputController>("InputController");
        Add<AudioController>("AudioController");
        Add<StatsController>("StatsController");
        Add<SoundsProperties>("SoundsProperties");
        Add<SkyboxesProperties>("SkyboxesProperties");

        var prefabs = Make("Prefabs").transform;
        // Deactivating Prefabs while it is still empty is enough: everything made under it
        // afterwards is inactive in the hierarchy, so Host's load never wakes those objects.
        prefabs.gameObject.SetActiveRecursively(false);

        // TheFatDragon's skin is the renderer at child path 0/0/1.
        var dragon = Make("TheFatDragon", prefabs);
        var body = Make("Body", Make("Rig", dragon.transform).transform).transform;
        // Eyes must be made before Skin so that Skin is Body's second child. Under TheFatDragon,
        // Rig is child 0, Body is Rig's child 0 and Skin is Body's child 1; reordering these lines
        // breaks the path 0/0/1.
        Make("Eyes", body);
        Add<Renderer>("Skin", body);

        var characters = Add<CharactersProperties>("CharactersProperties");
        // These fields hold the inactive templates themselves, not copies.
        characters.TheFatDragonAnimation = dragon;
        characters.HoverBoardAnimation = Make("HoverBoard", prefabs);
        characters.StolenCapeAnimation = Make("StolenCape", prefabs);
        characters.UFOFromPlutoAnimation = Make("UFOFromPluto", prefabs);
        characters.RoosterAnimation = Make("Rooster", prefabs);

        var environments = Add<EnvironmentProperties>("EnvironmentProperties");
        environments.environments = new List<BuildingsController.Environment>
        {
            Environment(BuildingsController.Environment.EnvironmentType.Town, 20, 2,
                Building("House", global::Building.BuildingType.Straight, 6, prefabs),
                Building("Tower", global::Building.BuildingType.Straight, 10, prefabs, noLeft: true),
                Building("Shop", global::Building.BuildingType.Straight, 4, prefabs, rotateLeft: true, distance: 10)),
            Environment(BuildingsController.Environment.EnvironmentType.RiseField, 15, 3,
                Building("Field", global::Building.BuildingType.Risefield, 4, prefabs),
                Building("Barn", global::Building.BuildingType.Risefield, 6, prefabs, rotateLeft: true)),
            Environment(BuildingsController.Environment.EnvironmentType.Mountains, 20, 2,
                Building("Mountain", global::Building.BuildingType.Mountain, 8, prefabs),
                Building("Peak", global::Building.BuildingType.Mountain, 8, prefabs))
        };

        Add<ObjectsPool>("ObjectsPool");
        Add<ObstaclesController>("ObstaclesController");
        Add<TerrainController>("TerrainController");

        var person = Add<PersonController>("PersonController");
        // Person and its Character child hang under PersonController's own object, and Holder is
        // an empty child of Character.
        person.Person = Make("Person", person.transform).transform;
        person.Character = Make("Character", person.Person).transform;
        Make("Holder", person.Character);
        person.personCamera = Add<Camera>("PersonCamera", person.Person);
        // The person camera sits 1.6 up at the person's position. The following camera sits 3 up
        // and 6 back along negative z, behind the person, since TerrainController lays the road
        // out along positive z.
        person.personCamera.transform.localPosition = new Vector3(0, 1.6f, 0);
        person.followingCamera = Add<Camera>("FollowingCamera", person.Person);
        person.followingCamera.transform.localPosition = new Vector3(0, 3, -6);

        var inGame = Make("InGameMenu").transform;
        var ui = Add<UIController>("UIController");
        ui.inGameMenu = inGame;
        // The paused and game-over screens are plain MenuScreens with no controller, and
        // UIController receives only their transforms.
        ui.pausedMenu = Menu("Paused").transform;
        ui.deathScreenMenu = Menu("Game Over").transform;
        ui.alcoholBar.width = 0.3f;
        // Both bar textures are children of InGameMenu, alongside the text fields below.
        ui.alcoholBar.background = Add<GUITexture>("AlcoholBar", inGame);
        ui.alcoholBar.background.texture = Texture("alcoholBarBackground");
        ui.alcoholBar.foreground = Add<GUITexture>("AlcoholLevel", inGame);
        ui.alcoholBar.foreground.texture = Texture("alcoholBarLevel");

        Add<BuildingsController>("BuildingsController");

        var game = Add<GameController>("GameController");
        game.scoreText = Add<GUIText>("ScoreText", inGame);
        game.multiplierText = Add<GUIText>("MultiplierText", inGame);
        game.bottlesText = Add<GUIText>("BottlesText", inGame);
        game.countdownTexture = Add<GUITexture>("Countdown", inGame);
        // Disabled, the countdown is left out of Host's listing, which includes only enabled
        // GUITextures.
        game.countdownTexture.enabled = false;
    }
}
