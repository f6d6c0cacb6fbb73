/*
 * Unity Ads constants: a game ID and two identical zone names.
 */
using UnityEngine;

public class UnityAd
{
	public static readonly string AD_ID = "YOUR_UNITY_ADS_GAME_ID";
	public static readonly string ZONE_FIRST_SCENE = "rewardedVideoZone";
	public static readonly string ZONE_OTHER_SCENE = "rewardedVideoZone";
}
