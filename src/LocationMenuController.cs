/*
 * Lets the player pick a game mode from a horizontal list and start it. Swipes read in Update call
 * Next or Previous, which bounds-check the index and start a 0.2-second motion through Move. While
 * that motion runs, Update copies its x into startPosition, and the index advances only once it
 * ends. DisplayLocations, hooked into MenuScreen's non-scroll pass, draws the mode buttons and
 * lock overlays. A tap on the mode at the current index calls RunLocation, which stores the mode
 * in PlayerPrefs and loads scene 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationMenuController : MonoBehaviour
{
	private const float LocationsListMovingTime = 0.2f;
	
	private const string UnlockSurvivalModeButtonId = "unlocksurvivelmode";
	
	public List<Texture2D> locationsTextures;
	public Vector2 locationsSize;
	public Rect locationsPadding;
	/// <summary>
	/// Animated by Move. stPos keeps the value it had at Start, as the fixed base for destination
	/// math.
	/// </summary>
	public Vector2 startPosition;
	public Texture2D lockTexture;
	public Rect lockedRect;
	public GUISkin menuSkin;
	public Rect buttonBackRect;
	public Font buttonNameFont;
	public GUISkin noBordersSkin;
	
	/// <summary>
	/// Index of the mode in view; it changes only when a move's motion ends.
	/// </summary>
	private int currentLocation;
	private bool moving;
	private MotionsCollection movingMotion;
	
	public Texture2D buttonBackground;
	private Vector2 stPos;
	public GUIStyle Back;
	public Rect BackSize;
	
	/// <summary>
	/// Each rect holds fractions of the screen size, e.g. x = 0.1 on a 1280-pixel-wide screen
	/// places the button at 128 pixels.
	/// </summary>
	public Rect[] LocationSize; // array of locations for buttons
	
	private bool isiAPProcessing = false;

#region In-app purchases IDs
	private static string UnlockSurvivalMode = "com.renmetro.blockymanrunning.unlocksurvivelmode";
	
	private static string[] InAppPurchaseIds = new string[]{UnlockSurvivalMode};
#endregion

	void Start()
	{
		currentLocation = 0;
		moving = false;
		stPos = startPosition;
		
		
		GetComponent<MenuScreen>().OnNonScrollViewGUI += DisplayLocations;
	}
	
	void Update()
	{
		if(InputController.Instance.IsInput(InputController.InputType.SwipeLeft))
			Next();
		if(InputController.Instance.IsInput(InputController.InputType.SwipeRight))
			Previous();
		if(moving)
			startPosition = new Vector2(movingMotion[0].AbstractVector.x, startPosition.y);
	}
	
	/// <summary>
	/// Only index 1 can be locked, and it stays locked while the int key is 0, which includes a key
	/// never set. Every other index is open.
	/// </summary>
	static bool GetLocked(int index)
	{
		switch(index)
		{
			case 0:
				return false;
		    case 1:
				return PlayerPrefs.GetInt("SurvivalModeIsBought", 0) == 0;
		}
        return false;
	}

	/// <summary>
	/// Index 0 stores RunnerMode and index 1 stores ClassicMode under "GameMode". Any other index
	/// returns before touching the UI or loading a scene.
	/// </summary>
	static void RunLocation(int index)
	{
		switch(index)
		{
			case 0:
                PlayerPrefs.SetInt("GameMode", (int)StatsController.eGameMode.RunnerMode);
				break;
			case 1:
                PlayerPrefs.SetInt("GameMode", (int)StatsController.eGameMode.ClassicMode);
				break;
			default:
				return;
		}

		SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);

		Application.LoadLevelAsync(1);
	}
	
	/// <summary>
	/// Both mode buttons are drawn from LocationSize[0] and [1], and a tap acts only on the mode at
	/// currentLocation, with handleTap set and the touch not already handled. The lock image
	/// appears while GetLocked holds and "SurvivalPurchased" is not "true".
	/// </summary>
	void DisplayLocations(bool handleTap)
	{
		GUI.skin = noBordersSkin;

		//Render All Buttons 

		for(int i = 0; i != locationsTextures.Count; ++i)
		{
			// Runner Mode
			if(GUI.Button(new Rect(LocationSize[0].x * Screen.width, LocationSize[0].y * Screen.height, LocationSize[0].width * Screen.width, LocationSize[0].height * Screen.height), locationsTextures[0]) && currentLocation == 0 && handleTap && !InputController.Instance.IsTouchHandled)
			{
				AudioController.PlayButtonSound();

				if (!GetLocked(0))
					RunLocation(0);
			}

			// Classic Mode
			if(GUI.Button(new Rect(LocationSize[1].x * Screen.width, LocationSize[1].y * Screen.height, LocationSize[1].width * Screen.width, LocationSize[1].height * Screen.height), locationsTextures[1]) && currentLocation == 1 && handleTap && !InputController.Instance.IsTouchHandled)
			{
				AudioController.PlayButtonSound();
				Debug.Log("Survival_Purchased");
                // Classic mode starts only when the "SurvivalPurchased" string is "true", a
                // different key from the int one GetLocked reads.
                if (PlayerPrefs.GetString("SurvivalPurchased") == "true")
					RunLocation(1);
			}

			//Render locks

			if(GetLocked(i) && PlayerPrefs.GetString("SurvivalPurchased") != "true")
				GUI.Button(Tools.ScaleRect(new Rect(lockedRect.x * Screen.width, lockedRect.y * Screen.height, lockedRect.width * Screen.width, lockedRect.height * Screen.height), false, false, true), lockTexture);
		}
	}
	
	
	void BuyLevel(string prod_id)
	{
	}
	
	void OnGUI()
	{
		GUI.skin = menuSkin;

		if(GUI.Button(new Rect(BackSize.x * Screen.width, BackSize.y * Screen.height, BackSize.width * Screen.width, BackSize.height * Screen.height), string.Empty, Back))
		{
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		}
	}
	
	/// <summary>
	/// Ignores calls while a motion is running, so a swipe during a slide is dropped rather than
	/// queued.
	/// </summary>
	void Move(bool next)
	{
		if(moving) return;
		
		// The destination is the base x minus one slot width per index. With stPos.x 0,
		// locationsSize.x 400 and paddings of 20 and 20, moving from 0 to 1 gives destX = -440.
		float destX = stPos.x + (locationsSize.x + locationsPadding.x + locationsPadding.width) * (currentLocation + (next ? 1 : -1)) * -1;
		
		movingMotion = new MotionsCollection();
		
		movingMotion.AddMotion(Motion.AddMotion(gameObject, Motion.MotionType.Abstract, 
		                                        Motion.BehaviourType.FromTo, Motion.FunctionType.SquareRoot, 
		                                        LocationsListMovingTime, 0, new Vector3(startPosition.x, 0, 0), new Vector3(destX, 0, 0)));
		
		moving = true;
		// The index and final position are committed only here, after the motion ends, so Next and
		// Previous check bounds against the old index until then.
		movingMotion.OnMotionsEnd += delegate{moving = false;
		currentLocation += (next ? 1 : -1);
		startPosition = new Vector2(destX, startPosition.y);};
	}
	
	void Next()
	{
		// These bounds keep currentLocation within the texture list; Move itself does not check
		// them.
		if(currentLocation == locationsTextures.Count - 1)
			return;
		
		Move(true);
		
	}
	
	void Previous()
	{
		if(currentLocation == 0)
			return;
		
		Move(false);
		
	}
}
