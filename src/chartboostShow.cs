/*
 * Schedules ShowAds to run three seconds after Start, and reads the "removead" preference to
 * decide whether to draw a random number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class chartboostShow : MonoBehaviour
{
	private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>
	{
		{
			"IOS",
			"YOUR_CHARTBOOST_APP_ID"
		}
	};

	private void Awake()
	{
		if (PlayerPrefs.GetInt("removead") != 1)
		{
		}
	}

	private void Start()
	{
		base.Invoke("ShowAds", 3f);
		int num = 0;
		if (PlayerPrefs.GetInt("removead") != 1)
		{
			// Integer Random.Range excludes its upper bound, so (1, 2) always yields 1.
			num = UnityEngine.Random.Range(1, 2);
		}
	}

	private void ShowAds()
	{
	}
}
