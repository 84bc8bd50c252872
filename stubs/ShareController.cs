// Stand-in for the native share sheet plugin, which can't be had here: it logs the text to share.
using UnityEngine;

public class ShareController
{
	static readonly ShareController sharedController = new ShareController();

	public static ShareController SharedController()
	{
		return sharedController;
	}

	public void ShowView(string text)
	{
		Debug.Log("share: " + text);
	}
}
