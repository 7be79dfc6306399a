/*
 * Drives a traffic car along its local -y each frame. Touching an object tagged "car" brakes it
 * until contact ends. Stop crashes it for good: movement stops, and the body goes to physics with
 * gravity. When changeColor is set, it gets a random color each time it is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class TrafficAuto : MonoBehaviour {

	public bool changeColor;

	bool crashed;
	bool brake;

	public float speed = 60f;	
	public float pivotY = 0.24f;
	
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "car"){
			brake = true;
		}
	}
	
	void OnCollisionStay (Collision collision) {
		if (collision.gameObject.tag == "car"){
			brake = true;
		}
	}
	
	void OnCollisionExit (Collision collision) {
		if (collision.gameObject.tag == "car"){
			brake = false;
		}
	}
		
	void OnEnable () {
	    if (changeColor) {
            // The Vector4 converts implicitly to a Color with full alpha.
            Color c = new Vector4(Random.Range(0,1f), Random.Range(0,1f), Random.Range(0,1f), 1);
            renderer.material.SetColor("_CarColor", c);
		}
	}

	void Stop () {
		if (!crashed) {
			crashed = true;
		}
	}
	
	void Update () {
		if (gameObject.activeSelf && !crashed && !brake) {
			// With the default speed of 60, the car moves 6 units per second.
			transform.Translate(0, -Time.deltaTime*speed*0.1f, 0);
		}

		if (crashed) {
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().useGravity = true;		
		}
	}
}
