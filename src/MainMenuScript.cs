using UnityEngine;
using System.Collections;

/// <summary>
/// The main menu's energy and rank labels and its pro popup.
/// </summary>
public class MainMenuScript : MonoBehaviour {

	public UILabel energyLabel;
	public UILabel rankLabel;
	public GameObject proPopup;

	void Start(){
		UpdateEnergy();
		UpdateRank();
	}

	public void UpdateEnergy(){
		energyLabel.text = Controller.SharedController().GetEnergyCount().ToString();
	}

	public void UpdateRank(){
		rankLabel.text = Controller.SharedController().GetLevel().ToString();
	}

	public void ShowProPopup(){
		proPopup.SetActive(true);
	}
}
