using UnityEngine;
using System.Collections;

/// <summary>
/// The player; what it hits is counted into this game's points and kills.
/// </summary>
public class GoatController : MonoBehaviour {

	public int pointsPerHit = 10;

	private static GoatController sharedInstance;

	void Awake(){
		sharedInstance = this;
	}

	public void Hit(GameObject obj, bool isKill){
		Controller.totalScore += pointsPerHit;
		if(isKill){
			Controller.killingsScore++;
		}
	}

	public static GoatController SharedController(){
		return sharedInstance;
	}
}
