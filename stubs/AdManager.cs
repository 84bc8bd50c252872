// Stand-in for the ad network plugin, which can't be had here: ads are logged, and a rewarded
// video plays to its end at once and is reported as the network's callback would.
using UnityEngine;

public class AdManager
{
	static readonly AdManager sharedController = new AdManager();

	public static AdManager SharedController()
	{
		return sharedController;
	}

	public void ShowChartboost(bool isPause)
	{
		Debug.Log("ad: interstitial");
	}

	public void ShowChartboostMoreApps()
	{
		Debug.Log("ad: more apps");
	}

	public void ShowChartboostVideo()
	{
		Debug.Log("ad: rewarded video watched");
		Controller.SharedController().SetVideoWatched(Controller.SharedController().videoNumber);
	}
}
