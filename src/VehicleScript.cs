using UnityEngine;
using System.Collections;

/// <summary>
/// A train or car moving along its forward axis; once stopped it moves off back the way it came.
/// </summary>
public class VehicleScript : MonoBehaviour {

	public float speed = 10;

	private bool isStopped;

	void Update(){
		if(!isStopped){
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}

	public void Stop(int seconds){
		isStopped = true;
		StartCoroutine(MoveBack(seconds));
	}

	IEnumerator MoveBack(int seconds){
		yield return new WaitForSeconds(seconds);
		speed = -speed;
		isStopped = false;
	}
}
