using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one game in a GamePlaySceneN: shows the energy and submits the game's score once.
/// </summary>
public class GameController : MonoBehaviour {

	public UILabel loadingLabel;
	public UILabel energyLabel;
	public GameObject gameOverBox;
	public GameObject pausePanel;

	private static GameController sharedInstance;

	void Awake(){
		sharedInstance = this;
	}

	void Start(){
		UpdateEnergy();
	}

	public void UpdateEnergy(){
		energyLabel.text = Controller.SharedController().GetEnergyCount().ToString();
	}

	/// <summary>
	/// The points and kills are cleared once submitted, so a game counts once however many buttons
	/// submit it.
	/// </summary>
	public void CalculateAndSubmitScore(){
		Controller.SharedController().SetHighScore(Controller.totalScore);
		Controller.SharedController().SetTotalScore(Controller.totalScore);
		Controller.SharedController().SetTotalKills(Controller.killingsScore);
		Controller.totalScore = 0;
		Controller.killingsScore = 0;
	}

	public static GameController SharedController(){
		return sharedInstance;
	}
}
