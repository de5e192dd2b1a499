/*
 * Reads a plist string saved under ES2 tags of the scene object file and checks its "YES" flags
 * and rate counter to decide whether a custom popup or rating condition is met.
 */
using System.Collections.Generic;
using PlistCS;
using UnityEngine;

public class function : MonoBehaviour
{
	private void showCustomPopup()
	{
		if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=Ratting"))
		{
			Dictionary<string, object> dictionary = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=Ratting"));
			if (dictionary["CanshowCustomPopup"].ToString() == "YES")
			{
				string popupName = dictionary["custom_popup_name"].ToString();
				string popupText = dictionary["custom_popup_text"].ToString();
			}
		}
	}

	public static void showCustomRate(int indexGameover)
	{
		// A stored true "isRating" flag ends the check before the plist is read.
		if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=isRating") && ES2.Load<bool>(GamePublic.sceneObjectFile + "?tag=isRating"))
		{
			return;
		}
		if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=Ratting"))
		{
			Dictionary<string, object> dictionary = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=Ratting"));
			Debug.Log(string.Concat(new object[] { "indexGameOver:", indexGameover, " == ", dictionary["rateCounter"].ToString() }));
			// With rateCounter 3, game-overs 3, 6, 9 pass; a rateCounter of 0 throws
			// DivideByZeroException, and non-numeric text makes int.Parse throw.
			if (indexGameover % int.Parse(dictionary["rateCounter"].ToString()) == 0 && dictionary["CanRate_"].ToString() == "YES")
			{
			}
		}
	}
}
