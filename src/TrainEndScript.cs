/*
 * Stops each object tagged checkTag that enters this trigger or hits this collider by calling
 * Stop(1) on its VehicleScript.
 */
using UnityEngine;

public class TrainEndScript : MonoBehaviour {

	public string checkTag;
	
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag(checkTag)){
			other.gameObject.GetComponent<VehicleScript>().Stop(1);
		}
	}

	void OnCollisionEnter(Collision other) {
		if(other.gameObject.CompareTag(checkTag)){
			other.gameObject.GetComponent<VehicleScript>().Stop(1);
		}
	}
}
