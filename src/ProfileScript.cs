using UnityEngine;
using System.Collections;

/// <summary>
/// The profile's rank labels, and the character's four animations on its Animation.
/// </summary>
public class ProfileScript : MonoBehaviour {

	public UILabel levelLabel;
	public UILabel highScoreLabel;
	public UILabel totalScoreLabel;
	public UILabel killsLabel;
	/// <summary>
	/// Needs at least four names. The AnimNPressed methods index 0 to 3 and throw on a shorter
	/// array.
	/// </summary>
	public string[] animationNames;

	void Start(){
		UpdateRanks();
	}

	/// <summary>
	/// Public, so the ranks can be shown again after they change, not only at Start.
	/// </summary>
	public void UpdateRanks(){
		levelLabel.text = Controller.SharedController().GetLevel().ToString();
		highScoreLabel.text = Controller.SharedController().GetHighScore().ToString();
		totalScoreLabel.text = Controller.SharedController().GetTotalScore().ToString();
		killsLabel.text = Controller.SharedController().GetTotalKills().ToString();
	}

	public void Anim1Pressed(){
		animation.Play(animationNames[0]);
	}

	public void Anim2Pressed(){
		animation.Play(animationNames[1]);
	}

	public void Anim3Pressed(){
		animation.Play(animationNames[2]);
	}

	public void Anim4Pressed(){
		animation.Play(animationNames[3]);
	}
}
