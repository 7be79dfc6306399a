/*
 * When it hits an object tagged "car", it sends that object Stop, which TrafficAuto handles. It
 * then reports the loss to the GameController on "MAIN", zeroes its own motion and plays the crash
 * sound.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

	GameController gameCtrl;
	AudioSource carCrash;

	void Start () {
		gameCtrl = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>();
		carCrash = GetComponent<AudioSource>();
	}
	
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "car") {
			collision.gameObject.SendMessage("Stop");
			gameCtrl.PlayerLose();

			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;

			carCrash.Play();
		}
	}
}
