/*
 * Coordinates a play session. It reads the mode, tutorial flag and camera view from PlayerPrefs,
 * restarts the pool, person, obstacle, building, terrain and stats controllers in a fixed order,
 * and swaps the character model under the person's Holder. Each frame it advances the resume
 * countdown, sets Time.timeScale from IsPaused and refreshes the score, multiplier and bottle
 * texts. Pause freezes time at once, while Resume only starts a three-second wall-clock countdown
 * that clears the pause when it ends. GameOver reports the score, schedules the death screen and
 * rotates a stored counter that selects which ad call to make.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



public class GameController : MonoBehaviour
{
    private static int levelMaintain = 1;
    /// <summary>
    /// Applied to Time.timeScale every frame while not paused.
    /// </summary>
    public float timeScale = 1f;

    //Texts property
    public GUIText scoreText;
    public GUIText multiplierText;
    public GUIText bottlesText;
    public static GameController Instance;

    public AudioClip sceneMusicNormal;
    public AudioClip sceneMusicSurvival;

    private GameObject currentCharacter;
    [HideInInspector]
    public GameObject savedCharacter;
    private Vector3 savePersonCameraPosition;


    /// <summary>
    /// Restart overwrites this from the Tutorial pref, which counts as on when missing.
    /// </summary>
    public static bool IsTutorial = true;


    //Normal environment skybox
    public Material normalSkybox;
    //Survival environment skybox
    public Material survivalSkybox;
    
    public Texture Char_One;
    public Texture Char_two;
    public Texture Char_three;


    private GameObject CharacterSkin;


    //FB integration
    private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>
    {

        { "IOS", "YOUR_APP_ID" },
    };

    public GameObject TheFatDragonAnimation;
    public GameObject HoverBoardAnimation;
    public GameObject StolenCapeAnimation;
    public GameObject UFOFromPlutoAnimation;
    public GameObject RoosterAnimation;

    public GUITexture countdownTexture;

    //ChartBoost stuff
    string chartBoostAppId = "YOUR_CHARTBOOST_APP_ID";
    string chartBoostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";


    #region Game Modes

    //Represents a game type
    public enum GameMode
    {
        Survival = 1,
        Normal = 0
    }

    //Gets a current game mode
    public GameMode Mode { get; private set; }

    #endregion

    //Gets the time when the game was started
    public static float StartTime { get; private set; }

    #region Monobehaviour Functions

    private void Awake()
    {
        Instance = this;
        // Mode is readable from Awake on; Restart reads the same pref again, so a changed mode
        // applies at the next restart.
        Mode = (GameMode)PlayerPrefs.GetInt("GameMode", 0);
    }
    
    /// <summary>
    /// Assets are copied from the property singletons before Restart, which needs the music clips,
    /// skyboxes and character prefabs set here.
    /// </summary>
    private void Start()
    {
        //Initialze colors of the texts on start the design
        scoreText.material.color = Color.white;
        multiplierText.material.color = Color.white;
        bottlesText.material.color = Color.black;

        sceneMusicNormal = SoundsProperties.Instance.sceneMusicNormal;
        sceneMusicSurvival = SoundsProperties.Instance.sceneMusicSurvival;
        AudioController.Instance.ButtonsSound = SoundsProperties.Instance.buttonsSound;

        TheFatDragonAnimation = CharactersProperties.Instance.TheFatDragonAnimation;
        HoverBoardAnimation = CharactersProperties.Instance.HoverBoardAnimation;
        StolenCapeAnimation = CharactersProperties.Instance.StolenCapeAnimation;
        UFOFromPlutoAnimation = CharactersProperties.Instance.UFOFromPlutoAnimation;
        RoosterAnimation = CharactersProperties.Instance.RoosterAnimation;

        normalSkybox = SkyboxesProperties.Instance.normalSkybox;
        // Without a survival skybox in the properties, the inspector value is kept.
        if (SkyboxesProperties.Instance.survivalSkybox != null)
        {
            survivalSkybox = SkyboxesProperties.Instance.survivalSkybox;
        }

        Restart();

        if (StatsController.Instance.IsGameUpgradedToProVersion)
            return;
    }


    private void ShowAds()
    {
    }

    #endregion
        /// <summary>
        /// Picks a skin from "true" strings in PlayerPrefs. With neither CharTwo nor CharThree set
        /// it uses Char_One; with CharTwo set and bought, Char_two; with CharThree set and bought,
        /// Char_three; otherwise Char_One. CharTwo set but not bought falls through to the
        /// CharThree test. It always edits the renderer at child path 0/0/1 of
        /// TheFatDragonAnimation, whichever vehicle Restart chose.
        /// </summary>
        public void ChangeTexture()
        {
        
            if ( PlayerPrefs.GetString("CharTwo") != "true" && PlayerPrefs.GetString("CharThree") != "true")
            {
                this.TheFatDragonAnimation.transform.GetChild(0).GetChild(0).GetChild(1).renderer.material.mainTexture = Char_One;
            }
            else if (PlayerPrefs.GetString("CharTwo") == "true" && PlayerPrefs.GetString("CharTwo_Buyed") == "true")
            {
                this.TheFatDragonAnimation.transform.GetChild(0).GetChild(0).GetChild(1).renderer.material.mainTexture = Char_two;
            }
            else if ( PlayerPrefs.GetString("CharThree") == "true" && PlayerPrefs.GetString("CharThree_Buyed") == "true")
            {
                this.TheFatDragonAnimation.transform.GetChild(0).GetChild(0).GetChild(1).renderer.material.mainTexture = Char_three;
            }
            else
            {
                this.TheFatDragonAnimation.transform.GetChild(0).GetChild(0).GetChild(1).renderer.material.mainTexture = Char_One;
            }
           
        }



        //Restarts the game
        public void Restart()
        {
            // Rereads all prefs so changes made in menus apply to this run.
            IsTutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;

            Mode = (GameMode)PlayerPrefs.GetInt("GameMode", 0);
            StartTime = Time.time;

            AudioController.PlayMusic(Mode == GameMode.Normal ? sceneMusicNormal : sceneMusicSurvival);

            // Camera pref 1 selects first person; any other value, including a missing pref,
            // selects third person.
            var camera = PlayerPrefs.GetInt("Camera", 0) == 1;
            PersonController.PersonView = camera ? PersonController.ViewType.FirstPerson : PersonController.ViewType.ThirdPerson;

            UIController.Instance.SetUiType(UIController.UIType.InGame);

            RenderSettings.skybox = Mode == GameMode.Normal ? this.normalSkybox : this.survivalSkybox;

            // Obstacles restart before buildings because BuildingsController.Restart plans
            // obstacles through ObstaclesController; the pool restarts before the controllers that
            // draw from it.
            ObjectsPool.Instance.Restart();
            PersonController.Instance.gameObject.SetActiveRecursively(true);
            PersonController.Instance.Restart();
            ObstaclesController.Instance.Restart();
            BuildingsController.Instance.Restart();
            TerrainController.Instance.Restart();
            StatsController.Instance.ResetCurrentGameStats();
            AchievementsController.ResetAchievementsInGameCounter();

            // The camera position is saved before any swap, and each fromWormhole swap below puts
            // it back.
            savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
            ChangeCharacterOnScene(StolenCapeAnimation, true);

            // If the vehicle matches none of the four cases, the label stays empty and the
            // StolenCape model placed above remains.
            var vehicle = string.Empty;
            switch (PersonController.Vehicle)
            {
                case PersonController.PlayerVehicle.TheFatDragon:
                    ChangeCharacterOnScene(TheFatDragonAnimation, true);
                    ChangeTexture();
                    vehicle = "TheFatDragon";
                    break;
                case PersonController.PlayerVehicle.HoverBoard:
                    ChangeCharacterOnScene(HoverBoardAnimation, true);
                    ChangeTexture();
                    vehicle = "HoverBoard";
                    break;
                case PersonController.PlayerVehicle.StolenCape:
                    ChangeCharacterOnScene(StolenCapeAnimation, true);
                    ChangeTexture();
                    vehicle = "StolenCape";
                    break;
                case PersonController.PlayerVehicle.UFOFromPluto:
                    ChangeCharacterOnScene(UFOFromPlutoAnimation, true);
                    ChangeTexture();
                    vehicle = "UFOFromPluto";
                    break;
            }

            var data = new Dictionary<string, string> 
            {
                { "GameMode", Mode == GameMode.Normal ? "Normal" : "Survival" },
                { "IsTutorial", IsTutorial ? "Yes" : "No" },
                { "PersonView", PersonController.PersonView == PersonController.ViewType.FirstPerson ? "FirstPerson" : "ThirdPerson" },
                { "Vehicle", vehicle }
            };
        }
    
    //Gets active camera - objective or first person
    public static Camera ActiveCamera
    {
        // Returns null for a view type that is neither first nor third person.
        get 
        {
            if (PersonController.PersonView == PersonController.ViewType.FirstPerson)
                return PersonController.Instance.personCamera;
            if (PersonController.PersonView == PersonController.ViewType.ThirdPerson)
                return PersonController.Instance.followingCamera;
            return null;
        }
    }

    private void Update()
    {
              
        // CountDown runs first, so an Unpause it makes sets timeScale in the same frame.
        CountDown();
        Time.timeScale = IsPaused ? 0 : timeScale;

        // Break (Debug)
        if (Input.GetKeyDown(KeyCode.Q))
            Debug.Break();

        // N0 adds group separators and no decimals, e.g. 12345 becomes "12,345" under a culture
        // with comma grouping.
        scoreText.text = string.Format("{0:N0}", StatsController.Instance.Score);
        multiplierText.text = string.Format("{0:N0}x", StatsController.Instance.Multiplier);
        bottlesText.text = string.Format("{0}", StatsController.Instance.BottlesCount);

        // Re-set every frame, so normal mode keeps this flag on whatever else changes it.
        if (Mode == GameMode.Normal)
        {
            PersonController.Instance.AlcoConsumptionZero = true;
        }
    }


    void OnGUI()
    {

    }

    public void ChangeCharacterOnScene(GameObject person, bool fromWormhole)
    {
        // This overload passes person as the model too, so the null branch below is reached only
        // when null is passed explicitly.
        ChangeCharacterOnScene(person, fromWormhole, person);
    }

    public void ChangeCharacterOnScene(GameObject person, bool fromWormhole, GameObject character = null)
    {
        // A wormhole swap remembers the model; any other swap first stores the current camera
        // position.
        if (fromWormhole)
            savedCharacter = person;
        else
            savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;

        // The previous model is destroyed before the new one is made, so one model stays under
        // Holder.
        Destroy(currentCharacter);
        currentCharacter = null;
        
        if (character == null)
            currentCharacter = (GameObject)Instantiate(person, person.transform.position, person.transform.rotation);
        else
            currentCharacter = (GameObject)Instantiate(character, character.transform.position, character.transform.rotation);

        if (currentCharacter == null)
            Debug.LogError("Error: can't instatiate character prefab");

        // Local values are reset after parenting so the model sits at the Holder origin with unit
        // scale and no turn.
        currentCharacter.transform.parent = PersonController.Instance.Character.FindChild("Holder").transform;

        if (!fromWormhole)
        {
            if (PersonController.Instance.IsFlyMode)
            {
                // In fly mode the camera goes 1.8 below and 3.8 behind the person's local
                // position.
                PersonController.Instance.personCamera.transform.localPosition = new Vector3(0, PersonController.Instance.Person.localPosition.y - 1.8f, PersonController.Instance.Person.localPosition.z - 3.8f);
            }
        }
        else
        {
            PersonController.Instance.personCamera.transform.localPosition = savePersonCameraPosition;
        }
        
        currentCharacter.transform.localPosition = Vector3.zero;
        currentCharacter.transform.localScale = Vector3.one;
        currentCharacter.transform.localRotation = Quaternion.identity;
    }
    public void Reset(int level)
    {
        // Unpause comes first because Restart leaves the pause flag as it is; Update then restores
        // timeScale.
        Unpause();

        // Level 0 reloads scene 0, level 1 restarts in place, and any other value only unpauses.
        if (level == 0)
            Application.LoadLevel(level);

        else if (level == 1)
            Restart();
    }
    // Wait for n seconds and show the death screen
    public static void DeathScreen(float time)
    {
        // Static entry point that runs the coroutine on the singleton, which must exist.
        Instance.StartCoroutine(Instance.DeathScreenAfterTime(time));
    }
    
    IEnumerator DeathScreenAfterTime(float time)
    {
        // WaitForSeconds counts scaled time, so the delay stretches under a low timeScale and
        // stalls while it is 0.
        yield return new WaitForSeconds(time);
        Pause();
        UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
        // A missing pref reads as 0, so the first death stores 1.
        PlayerPrefs.SetInt("GameConter", PlayerPrefs.GetInt("GameConter") + 1);
    }

    
    #region Game Center

    private static bool IsGameCenterAvailable
    {
        get
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return false;

            return false;
        }
    }

    #endregion

    //When death screen is called
    public void GameOver()
    {

        //Post socore on game center
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only iPhone builds report, and the result arrives later in the callback.
            ReportScore(StatsController.Instance.Score, "in.ellavel.hs");
        }


        // Power-ups are detached and stats reported before the death screen appears three seconds
        // later.
        PowerUp.UnattachPowerUps(PersonController.Instance.gameObject);
        StatsController.Instance.ReportGameOver();    
        DeathScreen(3f);

        // The stored counter cycles 1, 2, 3, 4, 1, and each value makes a different UIManager ad
        // call before moving to the next.
        if (PlayerPrefs.GetInt("AdsCounter") == 1)
        {
            Debug.Log("itsWorking1");
            UIManager.instance.ShowAdmobInterstitial();
            UIManager.instance.RequestInterstitial();
            PlayerPrefs.SetInt("AdsCounter", 2);
        }
        else if (PlayerPrefs.GetInt("AdsCounter") == 2)
        {
            Debug.Log("itsWorking2");

            UIManager.instance.ShowChartboost();
            PlayerPrefs.SetInt("AdsCounter", 3);
        }
        else if (PlayerPrefs.GetInt("AdsCounter") == 3)
        {
            Debug.Log("itsWorking3");
            UIManager.instance.ShowApplovin();
            PlayerPrefs.SetInt("AdsCounter", 4);
        }
        
        else if (PlayerPrefs.GetInt("AdsCounter") == 4)
        {
            Debug.Log("itsWorking3");
            UIManager.instance.showStartapp();
            PlayerPrefs.SetInt("AdsCounter", 1);
        }

        // Any value outside 1 to 4, including an unset pref read as 0, becomes 1 with no ad shown
        // this time.
        if (PlayerPrefs.GetInt("AdsCounter") < 1 || PlayerPrefs.GetInt("AdsCounter") > 4)
        {
            Debug.Log("itsWorking4");
            PlayerPrefs.SetInt("AdsCounter", 1);
        }

        

       if (StatsController.Instance.IsGameUpgradedToProVersion)
            return;
    }




    #region Pause & Resume

    public static bool IsPaused { get; private set; }

    public static void Pause()
    {
        // Calling again while paused does nothing, except during the resume countdown, which a
        // pause cancels; the pause UI is set only on these transitions.
        if (IsPaused && !Instance.isResuming)
            return;

        Instance.isResuming = false;
        Instance.countdownTexture.guiTexture.enabled = false;
        // Update sets Time.timeScale to 0 from this flag on its next run.
        IsPaused = true;
        UIController.Instance.SetUiType(UIController.UIType.Pause);
        
        if (StatsController.Instance.IsGameUpgradedToProVersion)
            return;

        
    }


    private static void Unpause()
    {
        // Only clears the flag; the UI is set by Resume or by whoever calls Reset.
        if (!IsPaused)
            return;

        IsPaused = false;
    }

    #endregion
    /// <summary>
    /// True from Resume until the countdown ends or a Pause cancels it.
    /// </summary>
    bool isResuming;
    public void CountDown()
    {
        if (isResuming)
        {

            // Measured with DateTime.Now, so the countdown keeps running while Time.timeScale is
            // 0.
            TimeSpan span = DateTime.Now - startTime;

            if (span.TotalSeconds > 3)
            {
                Unpause();

                countdownTexture.guiTexture.enabled = false;
                isResuming = false;
            }
            else
            {
                // Digit is floor(4 - elapsed): 0.3 s gives 3, 1.5 s gives 2, 2.9 s gives 1, so
                // elapsed 0.3 s loads resume_timer_13.
                countdownTexture.texture = (Resources.Load(string.Format("resume_timer_1{0}", Mathf.FloorToInt((float)(4 - span.TotalSeconds)))) as Texture2D);
            }

        }
    }

    public static void Resume()
    {
        // IsPaused stays true, so the game remains frozen until CountDown clears it after three
        // seconds, while the in-game UI shows at once.
        Instance.startTime = DateTime.Now;

        Instance.countdownTexture.guiTexture.enabled = true;
        Instance.isResuming = true;
        UIController.Instance.SetUiType(UIController.UIType.InGame);


    }
    DateTime startTime;
    TimeSpan deltaTime;

    //Gets is the mode Survival
    public static bool IsSurvival
    {
        get { return Instance.Mode == GameMode.Survival; }
    }



    //GameCenter
    static void ReportScore(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        Social.ReportScore(score, leaderboardID, success =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });

    }
}
