/*
 * When an object with an hoMove component enters this trigger, that component is stopped and
 * removed, the object turns solid and falls under gravity, and it is destroyed one second later.
 */
using UnityEngine;
using System.Collections;

public class VehicleEndScript : MonoBehaviour {

	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.GetComponent<hoMove>()){
			other.gameObject.GetComponent<hoMove>().Stop();
			Destroy (other.gameObject.GetComponent<hoMove>());
			other.gameObject.collider.isTrigger = false;
			other.gameObject.rigidbody.useGravity = true;
			StartCoroutine(RemoveTruck(other.gameObject));
		}
	}

	IEnumerator RemoveTruck(GameObject obj){
		yield return new WaitForSeconds(1);
		Destroy (obj);
	}
}
