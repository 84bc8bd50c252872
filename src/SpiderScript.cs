using UnityEngine;
using System.Collections;

/// <summary>
/// Walks forward until it hits the player, attacks, and walks again three seconds later.
/// </summary>
public class SpiderScript : MonoBehaviour {

	private bool isHit;
	
	void Start () {

		isHit = false;
	}


	void Update () {
		
		if(!isHit){
			// Translate with default Space.Self already uses local axes, so -Vector3.forward is
			// the spider's own back direction however it is turned. Speed is 4 units per second.
			transform.Translate(-Vector3.forward *Time.deltaTime*4);
		}
	}

	void OnCollisionEnter(Collision other){
		
		if(other.gameObject.tag == "Player"){
			isHit = true;
			animation.Stop();
			animation.Play("attack");
			StopAllCoroutines();
			StartCoroutine(ToggleHit());
			GoatController.SharedController().Hit(gameObject, false);
		}
	}

	/// <summary>
	/// Movement stays stopped until this resumes it; a new hit stops the earlier timer and starts its own.
	/// </summary>
	IEnumerator ToggleHit(){
		yield return new WaitForSeconds(3.0f);
		isHit = false;
		animation.Play("walk");
	}
}
