using UnityEngine;
using System.Collections;

/// <summary>
/// A popup window (the Window and Window2 prefabs). Every button is blocked while one is open, so
/// a click on the window closes it.
/// </summary>
public class Window : MonoBehaviour {

	public enum WindowType {
		kReview,
		kEnergy,
		kLowLevel,
		kLowDinoLevel,
		kLessEnergy,
		kVideoAd
	}

	public WindowType type;

	public void Init(WindowType windowType){
		type = windowType;
	}

	void OnClick(){
		Destroy(gameObject);
	}
}
