// A plain stand-in for the ad and store services: each call prints what a player would be shown.
// No ad network or store is reached.
using UnityEngine;

public static class TsAdsManager
{
	public static void ShowUnityAd()
	{
		Debug.Log("ad: ShowUnityAd");
	}

	public static void ShowChartboost()
	{
		Debug.Log("ad: ShowChartboost");
	}

	public static void ShowAdmobInterstitial()
	{
		Debug.Log("ad: ShowAdmobInterstitial");
	}

	public static void InitializeAdmobInterstitial()
	{
		Debug.Log("ad: InitializeAdmobInterstitial");
	}

	public static void HideAdmob()
	{
		Debug.Log("ad: HideAdmob");
	}

	public static void VisibleAdmob()
	{
		Debug.Log("ad: VisibleAdmob");
	}

	public static void RateUs()
	{
		Debug.Log("store: RateUs");
	}
}
