// Stand-in for the ad service facade (TaltetixFacade, AD_MODE, AD_POS): no ad service is reached; each
// call prints what it was asked to show. OnQuit quits the application.
using UnityEngine;

public enum AD_MODE { BANNER, FULLSCREEN }

public enum AD_POS { MAIN_MENU, PAUSE_MENU, GMAE_OVER }

public class TaltetixFacade
{
	public static readonly TaltetixFacade Instance = new TaltetixFacade();

	public void Init() { Debug.Log("[ads] Init"); }
	public void CloseBanner() { Debug.Log("[ads] CloseBanner"); }
	public void ShowAd(AD_MODE mode, AD_POS pos) { Debug.Log("[ads] ShowAd " + mode + " " + pos); }
	public void ShowMoreGame(bool show) { Debug.Log("[ads] ShowMoreGame " + show); }
	public void GotoGooglePlay() { Debug.Log("[ads] GotoGooglePlay"); }
	public void OnQuit()
	{
		Debug.Log("[ads] OnQuit");
		Application.Quit();
	}
}
