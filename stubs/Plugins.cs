// Stand-ins for the outside packages that the scripts call and that no registry serves:
// CFInput, a touch-input package: with no touch control on screen its axes are Input's own;
// SBKAdMobService (ads) and SBKPlayServices (sign-in leaderboards): plain stand-ins that print what was asked.
using UnityEngine;

public static class CFInput
{
	public static float GetAxis(string name) { return Input.GetAxis(name); }
}

public static class SBKAdMobService
{
	public static void HideBanner() { System.Console.WriteLine("Ads: HideBanner"); }
	public static void LoadInterstitialAd() { System.Console.WriteLine("Ads: LoadInterstitialAd"); }
}

public static class SBKPlayServices
{
	public static void ShowAllLeaderBoardsGUI() { System.Console.WriteLine("PlayServices: ShowAllLeaderBoardsGUI"); }
}
