// Stand-in for the native alert plugin, which can't be had here: it logs the alert's title and
// message.
using UnityEngine;

public class KTAlertView
{
	public static readonly KTAlertView sharedInstance = new KTAlertView();

	public void ShowAlertViewCS(string title, string message, string cancelTitle, string[] otherTitles, int tag)
	{
		Debug.Log("alert " + title + ": " + message);
	}
}
