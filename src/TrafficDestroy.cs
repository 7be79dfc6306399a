/*
 * Keeps this trigger at a fixed z offset from the player. Cars whose root is tagged "car" and that
 * enter it are deactivated, not destroyed, so TrafficAuto.OnEnable recolors them if they are
 * enabled again.
 */
using UnityEngine;

public class TrafficDestroy : MonoBehaviour {

	Transform myTransform;
	Transform playerTransform;

	public float carBackwardDistance = 65;

	void Awake () {
		myTransform = transform;
	}

	void Start () {
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void FixedUpdate () {
		// Runs in FixedUpdate and leaves x and y unchanged; only z follows the player plus
		// carBackwardDistance.
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, playerTransform.position.z + carBackwardDistance);
	}

	void OnTriggerEnter (Collider other) {
		if (other.transform.root.gameObject.tag == "car"){
				other.transform.root.gameObject.SetActive(false);
		}

	}
}
