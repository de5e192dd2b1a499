/*
 * Draws the in-game HUD, the pause menu and the death screen with Unity's immediate-mode GUI, and
 * keeps a progress bar in step with the player's power-up or alcohol level. SetUiType switches
 * between the menu root objects, and OnGUI then draws whichever screen CurrentType names. The
 * pause screen is drawn through an event handler registered in Awake rather than from OnGUI. On
 * the death screen a one-off rating prompt, gated by counters kept in PlayerPrefs, can replace the
 * normal menu. Sharing goes to Twitter, or to Facebook by uploading a PNG screenshot once the user
 * is logged in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using UnityEngine.SocialPlatforms;

public class UIController : MonoBehaviour
{
	
	/// <summary>
	/// Serialized so the bar's layout and its two textures can be set in the inspector.
	/// </summary>
	[System.Serializable]
	public class ProgressBar
	{
		public Vector3 position;
		public float width;
		public GUITexture background;
		public GUITexture foreground;
		
		/// <summary>
		/// Not clamped, so values outside 0..1 give a bar shorter than zero or wider than the
		/// background.
		/// </summary>
		float progress;
		
		public float Progress
		{
			get
			{
				return progress;
			}
			// The foreground's centre goes to position.x + width*progress/2 - width/2 and its
			// width to width*progress, so it always starts at position.x - width/2 and grows to
			// the right. With width 0.5, position.x 0.3 and progress 0.4, the centre is 0.15 and
			// the width 0.2, spanning 0.05 to 0.25. The z offset of 1 keeps the foreground in
			// front of the background.
			set
			{
				progress = value;
				background.transform.localScale = new Vector3(width, background.transform.localScale.y, background.transform.localScale.z);
				foreground.transform.localPosition = new Vector3(position.x, position.y, position.z + 1f);
				foreground.transform.localPosition = new Vector3(position.x + width * progress / 2 - width / 2, position.y, position.z + 1f);
				foreground.transform.localScale = new Vector3(width * progress, foreground.transform.localScale.y, foreground.transform.localScale.z);
			}
		}
		
		public void Show()
		{
			background.enabled = true;
			foreground.enabled = true;
		}
		
		public void Hide()
		{
			background.enabled = false;
			foreground.enabled = false;
		}
	}
	
	/// <summary>
	/// None has no menu object: GetMenu returns null for it, so showing or hiding None does
	/// nothing.
	/// </summary>
	public enum UIType
	{
		InGame,
		Pause,
		DeathScreen,
		None = 10
	}
	
	/// <summary>
	/// Defaults to InGame, the enum's zero value, so OnGUI draws the HUD even before SetUiType is
	/// first called.
	/// </summary>
	public UIType CurrentType {get; private set;}
	
	public GUISkin inGameSkin;
	public GUISkin menuSkin;
	
	public Texture2D cameraButton;
	public Rect cameraButtonRect;
	public Texture2D pauseButton;
	public Rect pauseButtonRect;
	
	public Texture2D goldenStaffIcon;
	public Texture2D wormholeIcon;
	public Texture2D wineBoosterIcon;
	public Texture2D tigerClawIcon;
	public Texture2D bottleIcon;
	public Rect powerUpIconRect;
	public Rect bottleIconRect;
	
	public ProgressBar alcoholBar;
		
	public Transform inGameMenu;
	public Transform pausedMenu;
	public Transform deathScreenMenu;

	public Texture2D RateUsBG;
	public Texture2D YesButton;
	public Texture2D NoButton;
	public Rect BGRect;
	public Rect YesRect;
	public Rect NoRect;
	
	public GUIStyle Resume;
	public GUIStyle NewGame;
	public GUIStyle Score;
	
	/// <summary>
	/// Set in Awake; if more than one instance exists, the last one to wake wins.
	/// </summary>
	public static UIController Instance;
	
	/// <summary>
	/// Blocks the rating prompt for the rest of this session after either rating button is tapped,
	/// even when nothing was saved.
	/// </summary>
	bool isRateUS = false;
	
	
	private static bool isInitialized = false;
	
	bool isInit  =false;
	
	string lastResponse = string.Empty;
	
	/// <summary>
	/// The pause MenuScreen must exist here, because its GUI event is subscribed before any menu is
	/// shown. All three menus start hidden until SetUiType shows one.
	/// </summary>
	void Awake()
	{
		
		CallFBInit();
		
		Instance = this;
		
		pausedMenu.GetComponent<MenuScreen>().OnNonScrollViewGUI += DrawPauseMenu;
		
		HideMenu(UIType.InGame);
		HideMenu(UIType.Pause);
		HideMenu(UIType.DeathScreen);
		
	}



	void Start()
	{
		alcoholBar.Progress = 0;
	}
	
	// Pause Menu
	public Rect pauseMenuRightTextRect;
	public Rect pauseMenuLeftTextRect;
	public float pauseMenuTextPadding;

	public Rect deathScreenTextRect;
	public Font deathScreenTextFont;
	public Font Rightfont;	
	public Rect deathScreenScoreRect;
	public Font deathScreenScoreFont;
	public Rect deathScreenRightTextRect;
	public Rect deathScreenLeftTextRect;
	public float deathScreenTextPadding;
	public float buttonsPaddingY;
	public Vector2 buttonsSize;
	public Vector2 pauseButtonsPos;

	public Rect deathScreenTwitterRect;
	public Rect deathScreenFacebookRect;
	
	public Rect PauseButtonPosRect;
	public Rect MainMenuRect;
	public Rect GemRect;
	public Rect DistanceRect;
	public Rect TittleRect;
	
	
	public Rect ScoreRect;
	
	
	public Rect PauseDistanceRect;
	public Rect PauseGemRect;
	public Rect PauseMultiplierRect;
	
	public Rect ResumeRect;
	public Rect NewGameRect;
	public Rect PauseMainMenuRect;
	
	
	
	public Texture2D deathScreenTwitterButton;
	public Texture2D deathScreenFacebookButton;


	public GUIStyle PlayAgain;
	public GUIStyle MainMenu;


	public GUIStyle Gems;
	public GUIStyle Distance;
	public GUIStyle Multiplier;

	
	public GUIStyle DeathText;
	
	public string PayProduct = string.Empty;
	
	void OnEnable()
	{
		
	}

	void OnDisable()
	{
	}
	
	
	void Update()
	{		
		UpdateAlcoholBar();
	}
	
	/// <summary>
	/// Outside survival mode the bar shows how much of the active power-up is left (1 - its
	/// progress) and is hidden when there is none. In survival mode it shows Alcohol out of 100, so
	/// 75 fills three quarters, and its visibility is left as it was.
	/// </summary>
	void UpdateAlcoholBar()
	{
	 if (!GameController.IsSurvival)
		{
			PowerUp powerUp = PersonController.Instance.GetComponent<PowerUp>();
			if (powerUp != null)
			{
				alcoholBar.Show();
				alcoholBar.Progress = 1f - powerUp.Progress;
			}
			else
			{
				
				alcoholBar.Hide();
			}
		}
		else
		{
			alcoholBar.Progress = PersonController.Instance.Alcohol / 100f;
		}
	}
	
	Transform GetMenu(UIType type)
	{
		switch (type)
		{
		case UIType.InGame:
			return inGameMenu;
			
		case UIType.Pause:
			return pausedMenu;
			
		case UIType.DeathScreen:
			return deathScreenMenu;
			
		default:
			return null;
		}
	}
	
	/// <summary>
	/// A null menu, as for None, is ignored.
	/// </summary>
	void SetMenuVisibility(UIType type, bool v)
	{
		Transform menu = GetMenu(type);
		if (menu == null)
			return;
		GameObject go = menu.gameObject;
		if (go != null)
			go.SetActiveRecursively(v);
	}
	
	void HideMenu(UIType type)
	{
		SetMenuVisibility(type, false);
	}
	
	void ShowMenu(UIType type)
	{
		SetMenuVisibility(type, true);
	}
	
	/// <summary>
	/// Hides the menu of the old type before showing the new one, so setting the same type twice
	/// leaves that menu visible.
	/// </summary>
	public void SetUiType(UIType type)
	{
		HideMenu(this.CurrentType);
		ShowMenu(type);
		CurrentType = type;
	}
	
	/// <summary>
	/// Pause draws nothing here; its content comes from DrawPauseMenu through the MenuScreen event.
	/// </summary>
	void OnGUI()
	{
		if (CurrentType == UIType.InGame)
			DrawInGameMenu();
		else if (CurrentType == UIType.Pause)
		{
		}
		else if (CurrentType == UIType.DeathScreen)
		{
			print ("GameConter = "+PlayerPrefs.GetInt("GameConter"));
			print ("RateCounter = "+PlayerPrefs.GetInt("RateCounter"));
			print ("RateUS = "+PlayerPrefs.GetString("RateUS"));


			// PlayerPrefs.GetInt returns 0 for a missing key. The prompt shows once GameConter is
			// above RateCounter (3 against 2, for example), CanRate is "YES", it has not been
			// answered this session, and RateUS was never saved as "true".
			if(PlayerPrefs.GetInt("GameConter") > PlayerPrefs.GetInt("RateCounter") && PlayerPrefs.GetString("CanRate") == "YES" && !isRateUS && PlayerPrefs.GetString("RateUS") != "true")
			{
				DrawRateUs();
			}
			
			else
			{
				DrawDeathScreenMenu();
			}

		}
	
	}
	
	
	/// <summary>
	/// Rect fields used with Screen.width and Screen.height hold fractions of the screen. For
	/// example, TittleRect.x of 0.1 on a screen 1280 pixels wide gives 128 pixels. Labels drawn
	/// with an empty string show only their style's image.
	/// </summary>
	void DrawDeathScreenMenu()
	{
		GUI.skin = menuSkin;
		// The first button sits 15 below PauseButtonPosRect.y, and the next one a further
		// buttonsPaddingY lower.
		float y = 15;
	
		GUI.backgroundColor = Color.white;
		
		if (AudioController.ButtonSound (Tools.ScaledRect(PauseButtonPosRect.x,PauseButtonPosRect.y + y,PauseButtonPosRect.width,PauseButtonPosRect.height,true,false), string.Empty, PlayAgain))
		{
			GameController.Instance.Reset(1);
		}
		
		
		y += buttonsPaddingY;
		
		
		if (AudioController.ButtonSound( Tools.ScaledRect(PauseButtonPosRect.x,PauseButtonPosRect.y + y,PauseButtonPosRect.width,PauseButtonPosRect.height,true,false), string.Empty, MainMenu))
		{
			GameController.Instance.Reset(0);
		}
		
		y += buttonsPaddingY;

		GUI.backgroundColor = Color.white;
		if (GUI.Button(	new Rect(pauseButtonsPos.x* Screen.width,(pauseButtonsPos.y+0.1f)* Screen.height,pauseButtonsPos.x * Screen.width,pauseButtonsPos.y* Screen.height),string.Empty,MainMenu))
		{
			GameController.Instance.Reset(0);
		}
		
		
		GUI.Label(new Rect(TittleRect.x* Screen.width,TittleRect.y* Screen.height,TittleRect.width * Screen.width,TittleRect.height* Screen.height), string.Empty,DeathText);
		
		GUIStyle headerStyle = new GUIStyle();
		headerStyle.font = deathScreenScoreFont;
		headerStyle.alignment = TextAnchor.MiddleCenter;
		headerStyle.normal.textColor = Color.green;
		// N0 adds group separators with no decimals, so 12345 becomes "12,345" under a culture
		// that uses commas.
		GUI.Label(Tools.ScaleRect(deathScreenScoreRect, true, false), string.Format("{0:N0}", StatsController.Instance.Score),headerStyle);
		
		GUIStyle leftTextStyle = new GUIStyle();
		leftTextStyle.font = Rightfont;
		leftTextStyle.alignment = TextAnchor.MiddleLeft;
		leftTextStyle.normal.textColor = Color.white;
		// A new GUIStyle has fontSize 0, so this gives size 50.
		leftTextStyle.fontSize = leftTextStyle.fontSize +50;
		
		
		// Resets the offset so distance, bottles and multiplier stack down from
		// deathScreenRightTextRect.y, each deathScreenTextPadding below the previous one.
		y = 0;
		

		GUI.Label(new Rect(DistanceRect.x* Screen.width,DistanceRect.y* Screen.height,DistanceRect.width * Screen.width,DistanceRect.height* Screen.height), string.Empty,Distance);
			
		{
			GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + y, deathScreenRightTextRect.width, deathScreenRightTextRect.height, true, false), string.Format("{0} m", StatsController.Instance.Distance), leftTextStyle);
			y += deathScreenTextPadding;
		}
		
		GUI.Label(new Rect(GemRect.x* Screen.width,GemRect.y* Screen.height,GemRect.width * Screen.width,GemRect.height* Screen.height), string.Empty,Gems);
		
		GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + y, deathScreenRightTextRect.width, deathScreenRightTextRect.height, true, false), string.Format("{0} ", StatsController.Instance.BottlesCount), leftTextStyle);
		y += deathScreenTextPadding;
		
		GUI.Label(new Rect(MainMenuRect.x* Screen.width,MainMenuRect.y* Screen.height,MainMenuRect.width* Screen.width,MainMenuRect.height* Screen.height), string.Empty,Multiplier);
		
		GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + y, deathScreenRightTextRect.width, deathScreenRightTextRect.height, true, false), string.Format("{0} x", StatsController.Instance.Multiplier), leftTextStyle);
		
		// The skin is switched back before the social buttons, which are drawn with the in-game
		// skin.
		GUI.skin = inGameSkin;
		DrawSocialButtons();
	}
	
	/// <summary>
	/// A Facebook tap while logged out only starts the login; LoginCallback does not upload
	/// anything, so the user has to tap again after logging in to share.
	/// </summary>
	void DrawSocialButtons()
	{
        if (AudioController.ButtonSound(Tools.ScaleRect(deathScreenTwitterRect), deathScreenTwitterButton)) 
		{
			if(TwitterPlugin.isAvailable)
			{
				TwitterPlugin.ComposeTweet("I just made " + StatsController.Instance.Score + " in Blocky Man 3D!Download Today");
			}
		}
		
		if (AudioController.ButtonSound(Tools.ScaleRect(deathScreenFacebookRect), deathScreenFacebookButton))
		{
			if (FB.IsLoggedIn)
			{
				
				StartCoroutine(TakeScreenshot());
				
			}
			
			else
			{
			CallFBLogin();
			
			}
		}
	}



	/// <summary>
	/// Buttons act only when handleTap is true. When it is false, the buttons are still drawn but
	/// taps are ignored.
	/// </summary>
	void DrawPauseMenu(bool handleTap)
	{
		GUI.skin = menuSkin;

		
		float y = 0;
		
		
		
		if (GUI.Button(	new Rect(ResumeRect.x* Screen.width,ResumeRect.y* Screen.height,ResumeRect.width * Screen.width,ResumeRect.height* Screen.height),string.Empty,Resume))
		{
			
			
			if (handleTap)
			{
				GameController.Resume();
			}
		}
		
		y += buttonsPaddingY;
		
		if (GUI.Button(	new Rect(NewGameRect.x* Screen.width,NewGameRect.y* Screen.height,NewGameRect.width * Screen.width,NewGameRect.height* Screen.height),string.Empty,NewGame))
		{
			if (handleTap)
			{
				pausedMenu.GetComponent<MenuScreen>().ShowDialog(
				"Wise Decision?",
				"Are you sure you want to start a new game?\nYour progress would be lost.",
				MenuScreen.DialogInfo.DialogButtonsType.YesNo,
				delegate() {
					GameController.Instance.Reset(1);
				}, null, null);
			}
		}
		
		y += buttonsPaddingY;
		
		if (GUI.Button(	new Rect(PauseMainMenuRect.x* Screen.width,PauseMainMenuRect.y* Screen.height,PauseMainMenuRect.width * Screen.width,PauseMainMenuRect.height* Screen.height),string.Empty,MainMenu))
		{
			if (handleTap)
			{
				pausedMenu.GetComponent<MenuScreen>().ShowDialog(
				"Wise Decision?",
				"Are you sure you want to return to menu?\nYour progress would be lost.",
				MenuScreen.DialogInfo.DialogButtonsType.YesNo,
				delegate() {GameController.Instance.Reset(0);}, null, null);
			}
		}
		
		// Loaded from Resources on every GUI pass this menu is drawn.
		GUIStyle rightTextStyle = new GUIStyle()
		{
			font = Resources.Load("Mido-score") as Font,
			alignment = TextAnchor.MiddleLeft,
			normal={
			textColor = Color.cyan,
			}
		};
		// This adds to the default fontSize of 0, so the value text is size 40. The next line
		// replaces the cyan color set above with white.
		rightTextStyle.fontSize = rightTextStyle.fontSize + 40;
		rightTextStyle.normal.textColor = Color.white;
		
		
		// The label values stack from pauseMenuRightTextRect.y, each pauseMenuTextPadding below
		// the one before.
		y = 0;
		
		GUI.Label(new Rect(ScoreRect.x* Screen.width,ScoreRect.y* Screen.height,ScoreRect.width * Screen.width,ScoreRect.height* Screen.height), string.Empty,Score);
		
		GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true, false), string.Format("{0:N0}", StatsController.Instance.Score),rightTextStyle);
		y += pauseMenuTextPadding;
		
		
		GUI.Label(new Rect(PauseDistanceRect.x* Screen.width,PauseDistanceRect.y* Screen.height,PauseDistanceRect.width * Screen.width,PauseDistanceRect.height* Screen.height), string.Empty,Distance);
		
		GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true, false), string.Format("{0} m", StatsController.Instance.Distance),rightTextStyle);
		y += pauseMenuTextPadding;
		
		GUI.Label(new Rect(PauseGemRect.x* Screen.width,PauseGemRect.y* Screen.height,PauseGemRect.width * Screen.width,PauseGemRect.height* Screen.height), string.Empty,Gems);
		
		GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true, false), string.Format("{0}", StatsController.Instance.BottlesCount),rightTextStyle);
		y += pauseMenuTextPadding;
		
		GUI.Label(new Rect(PauseMultiplierRect.x* Screen.width,PauseMultiplierRect.y* Screen.height,PauseMultiplierRect.width * Screen.width,PauseMultiplierRect.height* Screen.height), string.Empty,Multiplier);
		
		GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true, false), string.Format("{0}x", StatsController.Instance.Multiplier),rightTextStyle);
		
	}
	
	
	/// <summary>
	/// The camera button switches between first-person and third-person view.
	/// </summary>
	void DrawInGameMenu()
	{
		GUI.skin = inGameSkin;
		
		if (AudioController.ButtonSound(Tools.ScaleRect(cameraButtonRect, true), cameraButton))
		{
			PersonController.PersonView = PersonController.PersonView == PersonController.ViewType.FirstPerson ? PersonController.ViewType.ThirdPerson : PersonController.ViewType.FirstPerson;
		}
		if (AudioController.ButtonSound(Tools.ScaleRect(pauseButtonRect, new Tools.BoolVector2{y = true}), pauseButton))
		{
			GameController.Pause();
		}

		// The power-up and bottle icons are drawn as buttons, but their results are ignored, so
		// tapping them does nothing here. Power-up types that have no case draw no icon.
		if (!GameController.IsSurvival)
		{
			PowerUp powerUp = PersonController.Instance.GetComponent<PowerUp>();
			if (powerUp != null)
			{
			
				switch (powerUp.powerUpType)
				{
				case PowerUp.PowerUpType.GoldenStaff:
					AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), goldenStaffIcon);
					break;
					
				case PowerUp.PowerUpType.WormHole:
					AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), wormholeIcon);
					break;
					
				case PowerUp.PowerUpType.WineBooster:
					AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), wineBoosterIcon);
					break;
					
				case PowerUp.PowerUpType.TigerClaw:
					AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), tigerClawIcon);
					break;
				
				default:
					break;
				}
			}
		} else
			AudioController.ButtonSound(Tools.ScaledRect(bottleIconRect.x, bottleIconRect.y, bottleIconRect.width, bottleIconRect.height), bottleIcon);			
	}

	
	/// <summary>
	/// Yes saves RateUS as "true", which stops the prompt for good, and resets GameConter. No
	/// copies rateCounter2nd into RateCounter and resets GameConter, so the prompt can come back
	/// once GameConter passes that new threshold.
	/// </summary>
	void DrawRateUs()
	{
		GUI.skin = inGameSkin;
		
		GUI.Label(Tools.ScaledRect(BGRect.x, BGRect.y, BGRect.width, BGRect.height),RateUsBG);
		if (AudioController.ButtonSound(Tools.ScaledRect(YesRect.x, YesRect.y, YesRect.width, YesRect.height), YesButton))
		{
					Application.OpenURL("https://itunes.apple.com/us/app/blocky-man-running/id955065572?ls=1&mt=8");
					isRateUS = true;
					PlayerPrefs.SetString("RateUS","true"); 
					PlayerPrefs.SetInt("GameConter",0);
		}
		if (AudioController.ButtonSound(Tools.ScaledRect(NoRect.x, NoRect.y, NoRect.width, NoRect.height), NoButton))
		{
					PlayerPrefs.SetInt("RateCounter",PlayerPrefs.GetInt("rateCounter2nd"));
					PlayerPrefs.SetInt("GameConter",0);
					isRateUS = true;
		}
	}
	
	
	void FacebookShareOnClicked ()
	{
		
	}

	void TwitterShareOnClicked ()
	{
	}

	
	static void OnFacebookLogin()
	{
		FacebookShowPostMessageDialog();
	}
	
	public static void FacebookShowPostMessageDialog()
	{
		

		
	}
	
	void OnFacebookMessageSent()
	{
		
		deathScreenMenu.GetComponent<MenuScreen>().ShowDialog("Sent successfully", "Your message was sent successfully.",
		                                                      MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
	}
	
	static void OnTwitterLogin()
	{
		TwitterComposeTweet();
	}
	

	
	public static void TwitterComposeTweet()
	{
		
		
	}
	
	
	
	
	/// <summary>
	/// Called first thing in Awake. OnInitComplete sets isInit when the SDK is ready.
	/// </summary>
	void CallFBInit()
	{
		
		FB.Init(OnInitComplete, OnHideUnity);
		
	}
	
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit = true;
	}
	
	
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	void CallFBLogin()
	{
		
		
		
			FB.Login("email,publish_actions", LoginCallback);
		
		
		
	}
	
	
	
	/// <summary>
	/// Only records a status string; no retry and no follow-up share is started from here.
	/// </summary>
	void LoginCallback(FBResult result)
	{
		if (result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!FB.IsLoggedIn)
		{
		}
		else
		{
			lastResponse = "Login was successful!";
			
			
		}
	}
	
	
	void CallFBLogout()
	{
		FB.Logout();
	}
	
	/// <summary>
	/// Waiting for the end of the frame lets ReadPixels copy a fully rendered frame, including this
	/// frame's GUI. A new screen-sized RGB24 texture, with no alpha, is created on every call and
	/// destroyed once encoded.
	/// </summary>
	IEnumerator TakeScreenshot()
	{
		yield return new WaitForEndOfFrame();
		
		var width = Screen.width;
		var height = Screen.height;
		
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		byte[] screenshot = tex.EncodeToPNG();
		Destroy(tex);
		
		// The PNG is sent as the "image" form field and posted to the user's photos; Callback
		// ignores the result.
		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField("I just made Score in Blocky Man 3D ", "herp derp.  I did a thing!  Did I do this right?" + StatsController.Instance.Score);
		FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
	}
	
	
	
	void Callback(FBResult result)
	{
		
	}
	
	
	
	
	
	
	
	void TwitterReponse(string str)
	{
		if (str == "Follow successfull")
		{
		}
			
	}
	
	
	
   
}
