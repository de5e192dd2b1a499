/*
 * Builds a store screen that lists gem packs bought through in-app purchase, alongside social
 * actions that grant gems. Start creates the shared row list through BottlesButton.InitButtons and
 * gives every row its skins, fonts, layout and click handler. It also hooks DisplayContent into
 * the MenuScreen's non-scroll GUI pass, which draws the paid packs not yet marked bought. A click
 * on a row reaches OnBottlesButtonClicked, which either asks Billing for the product or runs the
 * social action matched by the row's id. Rewards go to StatsController, and MarkButtonAsBought
 * flips the row's flag and stores it in PlayerPrefs. OnGUI separately draws a banner that buys the
 * first pack and a back button to the store menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Facebook;
using System.Xml.Serialization;

public class BottlesMenuController : MonoBehaviour
{
	/// <summary>
	/// Button ids. OnBottlesButtonClicked matches social rows by these strings, and
	/// MarkButtonAsBought looks rows up by them, so each must stay unique within the list.
	/// </summary>
	private const string UpgradeEverythingButtonId = "UpgradeEverything";
	private const string UpgradeEverythingButtonId1 = "UpgradeEverything1";
	private const string UpgradeEverythingButtonId2 = "UpgradeEverything2";
	private const string UpgradeEverythingButtonId3 = "UpgradeEverything3";
	private const string UpgradeEverythingButtonId4 = "UpgradeEverything4";
	private const string ShareOnFacebookButtonId = "ShareOnFacebook";
	private const string ShareOnTwitterButtonId = "ShareOnTwitter";
	private const string LikeOnFacebookButtonId = "LikeOnFacebook";
	private const string FollowOnTwitterButtonId = "FollowOnTwitter";
	private const string SubscribeOnYoutubeButtonId = "SubscribeOnYoutube";
	private const string ReviewInAppStoreButtonId = "ReviewInAppStore";
	
	/// <summary>
	/// Gems granted per row. InitButtons copies them into BottlesCount, while the social methods
	/// pass theirs straight to AddBottlesToTotalBottlesCount.
	/// </summary>
	private const int UpgradeEverythingBottlesQuantity = 7500;
	private const int UpgradeEverythingBottlesQuantity1 = 45000;
	private const int UpgradeEverythingBottlesQuantity2 = 180000;
	private const int UpgradeEverythingBottlesQuantity3 = 500000;
	private const int UpgradeEverythingBottlesQuantity4 = 12000000;
	private const int ShareOnFacebookBottlesQuantity = 500;
	private const int ShareOnTwitterBottlesQuantity = 500;
	private const int LikeOnFacebookBottlesQuantity = 1000;
	private const int FollowOnTwitterBottlesQuantity = 1000;
	private const int SubscribeOnYoutubeBottlesQuantity = 1000;
	private const int ReviewInAppStoreBottlesQuantity = 500;
	
	/// <summary>
	/// Appended after the button id to form the PlayerPrefs key. For example, "LikeOnFacebook"
	/// becomes "LikeOnFacebookIsBought", the same key InitButtons reads back for that row.
	/// </summary>
	private const string IsBoughtPlayerPrefsPrefix = "IsBought";

	public GUISkin menuSkin;
	public GUISkin optionsSkin;
	public GUISkin inGameSkin;
	public Texture2D buttonBackground;
	public BottlesButtonInfo buttonsInfo;
	public Font buttonNameFont;
	public MenuScreen.ButtonsSeriesInfo seriesInfo;
	public Rect backButtonRect;
	public Rect bannerRect;

	public GUIStyle customGUIStyle ;
	private bool isiAPProcessing = false;

	public Texture2D BackButton;

#region In-app purchases IDs
	/// <summary>
	/// Store product ids handed to Billing.Purchase. BuyBottles finds the row to credit by
	/// comparing against the InAppPurchaseId copied from these.
	/// </summary>
	private static string UpgradeEverythingInAppPurchaseId = "com.renmetro.blockymanrunning.7500chips";
	private static string UpgradeEverythingInAppPurchaseId1 = "com.renmetro.blockymanrunning.4500chips";
	private static string UpgradeEverythingInAppPurchaseId2 = "com.renmetro.blockymanrunning.180000chips";
	private static string UpgradeEverythingInAppPurchaseId3 = "com.renmetro.blockymanrunning.500000chips";
	private static string UpgradeEverythingInAppPurchaseId4 = "com.renmetro.blockymanrunning.1200000chips";

	private static string UpgradeEverythingInAppPurchaseId5 = "com.renmetro.blockymanrunning.1200000chips";
	
	private static string[] InAppPurchaseIds = new string[]{UpgradeEverythingInAppPurchaseId, UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3, UpgradeEverythingInAppPurchaseId4,UpgradeEverythingInAppPurchaseId5};
#endregion
	
	private static bool IsIpad()
	{

		return false;
	}


	public enum BottlesButtonType
	{
		InAppPurchase,
		SocialPromotion
	}
	
	/// <summary>
	/// A list row that also serves as the container: the static Instance holds every real row in
	/// its Buttons list. Both the controller and each row's click code reach the rows through it.
	/// </summary>
	private class BottlesButton : MenuListButton
	{
		public delegate void BottlesButtonEventsHandler(BottlesButton button);
		public event BottlesButtonEventsHandler BottlesButtonClicked;
		
		/// <summary>
		/// Set only by InitButtons, so code that reads it before Start has run sees null.
		/// </summary>
		public static BottlesButton Instance;
		public bool IsFree { get; set; }
		public int BottlesCount { get; set; }
		public float Price { get; set; }
		public Texture2D Icon { get; set; }
		public BottlesButtonType ButtonType { get; set; }
		public string InAppPurchaseId { get; set; }
		public GUISkin InGameSkin { get; set; }
		public GUISkin OptionsSkin { get; set; }
		
		/// <summary>
		/// Rebuilds Instance and all its rows from scratch on each call. Paid packs always start
		/// unbought. Each social row reads its flag from PlayerPrefs, where GetInt gives 0 for a
		/// missing key and Convert.ToBoolean turns any nonzero value into true.
		/// </summary>
		public static void InitButtons()
		{
			Instance = new BottlesButton();
			Instance.Buttons = new List<MenuListButton>()
									{
										
										new BottlesButton()
										{
											Id = UpgradeEverythingButtonId,
											Name = "Get 7500 Gems",
											BottlesCount = UpgradeEverythingBottlesQuantity,
											IsBought = false,
											Price = 0.99f,
											ButtonType = BottlesButtonType.InAppPurchase,
											InAppPurchaseId = UpgradeEverythingInAppPurchaseId,
										},
										new BottlesButton()
										{
											Id = UpgradeEverythingButtonId1,
											Name = "Get 45000 Gems",
											BottlesCount = UpgradeEverythingBottlesQuantity1,
											IsBought = false,
											Price = 4.99f,
											ButtonType = BottlesButtonType.InAppPurchase,
											InAppPurchaseId = UpgradeEverythingInAppPurchaseId1,
										},
										new BottlesButton()
										{
											Id = UpgradeEverythingButtonId2,
											Name = "Get 180000 Gems",
											BottlesCount = UpgradeEverythingBottlesQuantity2,
											IsBought = false,
											Price = 19.99f,
											ButtonType = BottlesButtonType.InAppPurchase,
											InAppPurchaseId = UpgradeEverythingInAppPurchaseId2,
										},
										new BottlesButton()
										{
											Id = UpgradeEverythingButtonId3,
											Name = "Get 500000 Gems",
											BottlesCount = UpgradeEverythingBottlesQuantity3,
											IsBought = false,
											Price = 49.99f,
											ButtonType = BottlesButtonType.InAppPurchase,
											InAppPurchaseId = UpgradeEverythingInAppPurchaseId3,
										},
										new BottlesButton()
										{
											Id = UpgradeEverythingButtonId4,
											Name = "Get 1200000 Gems",
											BottlesCount = UpgradeEverythingBottlesQuantity4,
											IsBought = false,
											Price = 99.99f,
											ButtonType = BottlesButtonType.InAppPurchase,
											InAppPurchaseId = UpgradeEverythingInAppPurchaseId4,
										},

									 	new BottlesButton()
									 	{
											Id = ShareOnFacebookButtonId,
											Name = "Share Blocky Mab 3D",
											BottlesCount = ShareOnFacebookBottlesQuantity,
											IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("ShareOnFacebookIsBought")),
											Icon = Resources.Load("facebook-share") as Texture2D,
											ButtonType = BottlesButtonType.SocialPromotion 
										},
										new BottlesButton()
										{
											Id = ShareOnTwitterButtonId,
											Name = "Tweet Gangnam Run",
											BottlesCount = ShareOnTwitterBottlesQuantity,
											IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("ShareOnTwitterIsBought")),
											Icon = Resources.Load("twitter-share") as Texture2D,
											ButtonType = BottlesButtonType.SocialPromotion 
										},
										new BottlesButton()
										{
											Id = LikeOnFacebookButtonId,
											Name = "Like On Facebook",
											IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("LikeOnFacebookIsBought")),
											BottlesCount = LikeOnFacebookBottlesQuantity,
											Icon = Resources.Load("facebook-like") as Texture2D,
											ButtonType = BottlesButtonType.SocialPromotion 
										},
										new BottlesButton()
										{
											Id = FollowOnTwitterButtonId,
											Name = "Follow On Twitter",
											IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("FollowOnTwitterIsBought")),
											BottlesCount = FollowOnTwitterBottlesQuantity,
											Icon = Resources.Load("twitter-follow") as Texture2D,
											ButtonType = BottlesButtonType.SocialPromotion 										
										},
										new BottlesButton()
										{
											Id = SubscribeOnYoutubeButtonId,
											Name = "Subscribe On YouTube",
											IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("SubscribeOnYoutubeIsBought")),
											BottlesCount = SubscribeOnYoutubeBottlesQuantity,
											Icon = Resources.Load("youtube-subscribe") as Texture2D,
											ButtonType = BottlesButtonType.SocialPromotion 										
										}
									};

		}
		
		/// <summary>
		/// Draws one row shifted down by padding, passing every rect from the layout info through
		/// Tools.ScaledRect. Only a tap on the background rect while handleTap is set selects the
		/// row and raises BottlesButtonClicked.
		/// </summary>
		public override void DisplayButton(float padding, bool handleTap)
		{
			GUI.skin = MenuSkin;
			
			BottlesButtonInfo info = (IsChecked ? (BottlesButtonInfo) Info : (BottlesButtonInfo) Info);
			
			// The Buy button only writes a log line; purchases start from the background tap
			// below.
			if(GUI.Button(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height), "Buy", new GUIStyle(OptionsSkin.button){ font = ButtonNameFont, padding = { top = 2 }}))
			{
				Debug.Log("Buy button '" + Name + "' clicked");
				
			}
			
			if(AudioController.ButtonSound(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding, info.backgroundRect.width, info.backgroundRect.height, true, false), "", new GUIStyle(){normal = {background = ButtonBackground}}) && handleTap)
			{			
				// Unchecks every row through the shared container first, so only this row ends up
				// checked.
				Instance.UncheckAll();
				SetChecked(this);
				
				// Raised only when a handler is attached; Start subscribes the controller on each
				// row.
				if(BottlesButtonClicked != null)
					BottlesButtonClicked(this);
			}	
			
			if(Icon != null)
				AudioController.ButtonSound(Tools.ScaledRect(info.iconRect.x, info.iconRect.y + padding, info.iconRect.width, info.iconRect.height), "", new GUIStyle(){normal = {background = Icon}});
			
			

			// The name shifts right by the icon width plus its padding when an icon is set. Font
			// size is the smaller of 4% of screen width and height using integer division, e.g.
			// 1920x1080 gives min(76, 43) = 43.
			GUI.Label(Tools.ScaledRect(info.nameRect.x + (Icon != null ? info.iconPadding.width + info.iconRect.width : 0), info.nameRect.y + padding, info.nameRect.width, info.nameRect.height),Name, new GUIStyle(){ font = ButtonNameFont , fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * 40 / 1000), Mathf.FloorToInt(Screen.height * 40/1000)) , alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(219f / 255, 141f / 255, 0)}});	

			
			// N0 adds group separators and no decimals, e.g. 7500 shows as "7,500" under an
			// English culture.
			GUI.Label(Tools.ScaledRect(info.bottlesRect.x, info.bottlesRect.y + padding, info.bottlesRect.width, info.bottlesRect.height),string.Format("{0:N0}", BottlesCount), new GUIStyle(){font = InGameSkin.font, alignment = TextAnchor.MiddleRight, normal = {textColor = (IsBought ? new Color(219f / 255, 141f / 255, 0) : new Color(219f / 255, 141f / 255, 0))}});
			
			// Price always shows two decimals after a dollar sign, e.g. 0.99 becomes "$0.99".
			GUI.Label(Tools.ScaledRect(info.priceRect.x, info.priceRect.y + padding, info.priceRect.width, info.priceRect.height), string.Format("${0:0.00}", Price), new GUIStyle(){ font = info.priceFont, alignment = TextAnchor.MiddleRight, normal = { textColor = new Color(219f / 255, 141f / 255, 0)}});
		}
	}
	
	/// <summary>
	/// Serializable so the layout can be set in the inspector through the controller's buttonsInfo
	/// field. Its rects are in unscaled units that DisplayButton passes to Tools.ScaledRect.
	/// </summary>
	[Serializable]
	public class BottlesButtonInfo : MenuListButton.ButtonInfo
	{
		public Rect iconRect;
		public Rect bottlesRect;
		public Rect priceRect;
		public Font priceFont;
		public Rect iconPadding;
		public Rect buyButtonRect;
	}
	

	
	/// <summary>
	/// InitButtons must run before the loop, because the loop walks the Instance it creates.
	/// </summary>
	void Start()
	{
		GetComponent<MenuScreen>().OnNonScrollViewGUI += DisplayContent;
		
		BottlesButton.InitButtons();
		
		foreach(BottlesButton button in BottlesButton.Instance.Buttons)
		{
			button.ButtonBackground = buttonBackground;
			button.MenuSkin = menuSkin;
			// Checked and unchecked states share one layout object.
			button.Info = buttonsInfo;
			button.CheckedInfo = buttonsInfo;
			button.OptionsSkin = optionsSkin;
			button.InGameSkin = inGameSkin;
			button.ButtonNameFont = buttonNameFont;
			button.BottlesButtonClicked += OnBottlesButtonClicked;
		}
	}
	
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{
		
	}		

	/// <summary>
	/// Called by MenuScreen during its non-scroll GUI pass. The group starts 80 scaled units down,
	/// so series coordinates are relative to that offset. Only the five paid ids are passed, so
	/// social rows never show here and bought packs drop out.
	/// </summary>
	void DisplayContent(bool handleTap)
	{
		float top = 80;
		
		GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(top), Screen.width, Screen.height));
		
		top += GetComponent<MenuScreen>().DisplayButtonsSeries("Paid Chips", BottlesButton.Instance.GetNonBoughtButtonsById(new List<string>(){UpgradeEverythingButtonId,UpgradeEverythingButtonId1, UpgradeEverythingButtonId2, UpgradeEverythingButtonId3, UpgradeEverythingButtonId4}), 
		                                                                    seriesInfo, handleTap);
		
		GUI.EndGroup();
	}
	
	void OnGUI()
	{
		GUI.skin = menuSkin;

		// The banner always buys the first pack, the 7500-gem product.
		if(AudioController.ButtonSound(Tools.ScaleRect(bannerRect), string.Empty, customGUIStyle))
		{
			BuyBottles(UpgradeEverythingInAppPurchaseId);
		}

		if(AudioController.ButtonSound(Tools.ScaleRect(backButtonRect, true, false), BackButton))
		{
			// Clears the selection before leaving, so no row is still highlighted when the screen
			// is shown again.
			BottlesButton.Instance.UncheckAll();
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
		}
	}
	
	/// <summary>
	/// Routes a row click: paid rows go to BuyBottles with their product id, and social rows go to
	/// the action matched on their id. An id with no case falls through and nothing runs.
	/// </summary>
	void OnBottlesButtonClicked(BottlesButton button)
	{
		isiAPProcessing = true;
		
		switch(button.ButtonType)
		{
		case BottlesButtonType.InAppPurchase:
			BuyBottles(button.InAppPurchaseId);
			break;
		case BottlesButtonType.SocialPromotion:
			switch(button.Id)
			{
			case ShareOnFacebookButtonId:
				ShareOnFacebook();
				break;
			case ShareOnTwitterButtonId:
				ShareOnTwitter();
				break;
			case LikeOnFacebookButtonId:
				LikeOnFacebook();
				break;
			case FollowOnTwitterButtonId:
				FollowOnTwitter();
				break;
			case SubscribeOnYoutubeButtonId:
				SubscribeOnYoutube();
				break;
			case ReviewInAppStoreButtonId:
				ReviewInAppStore();
				break;
			}
			break;
		}
	}
	
	void BuyBottles(string prod_id)
	{
		// Only a paid answer grants the pack's gems and marks it bought.
		if (!Billing.Purchase(prod_id))
			return;
		
		// Every row whose product id equals prod_id is credited and marked. Social rows carry no
		// product id, so only paid rows can match.
		foreach(BottlesButton button in BottlesButton.Instance.Buttons)
		{
			if(button.InAppPurchaseId == prod_id)
			{
				AddBottlesToTotalBottlesCount(button.BottlesCount);
				MarkButtonAsBought(button.Id);
			}
		}
	}
	
	static void ShareOnFacebook()
	{
	}


	
	static void ShareOnTwitter()
	{
	}

	/// <summary>
	/// Grants 1000 gems and marks the row as soon as it is called; the stored flag keeps the row
	/// marked on later runs.
	/// </summary>
	static void LikeOnFacebook()
	{
		AddBottlesToTotalBottlesCount(LikeOnFacebookBottlesQuantity);
		MarkButtonAsBought(LikeOnFacebookButtonId);
	}
	

	
	static void FollowOnTwitter()
	{
		AddBottlesToTotalBottlesCount(FollowOnTwitterBottlesQuantity);
		MarkButtonAsBought(FollowOnTwitterButtonId);
	}

	static void  SubscribeOnYoutube()
	{
		AddBottlesToTotalBottlesCount(SubscribeOnYoutubeBottlesQuantity);
		MarkButtonAsBought(SubscribeOnYoutubeButtonId);
	}

	static void  ReviewInAppStore()
	{
		AddBottlesToTotalBottlesCount(ReviewInAppStoreBottlesQuantity);
		MarkButtonAsBought(ReviewInAppStoreButtonId);
	}
	
	/// <summary>
	/// The single path through which all rewards on this screen reach StatsController.
	/// </summary>
	static void AddBottlesToTotalBottlesCount(int addBottleCount)
	{
		StatsController.Instance.BuyBottleOnStore (addBottleCount);
	}
	
	/// <summary>
	/// Sets the in-memory flag and persists 1 under the id-plus-suffix key. If no row in the list
	/// has the id, nothing changes.
	/// </summary>
	static void MarkButtonAsBought(string buttonId)
	{
		foreach(BottlesButton button in BottlesButton.Instance.Buttons)
		{
			if(button.Id == buttonId)
			{
				Debug.Log(button.Id);
				
				button.IsBought = true;
				PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPrefix, 1);
			}
		}
	}
}
