/*
 * Flags this spawn point as busy while a collider whose root is tagged "car" is inside its
 * trigger.
 */
using UnityEngine;

public class PointSpawn : MonoBehaviour {

	public bool pointSpawnBusy;

	void OnTriggerEnter (Collider other) {
		if(other.transform.root.gameObject.tag == "car")
			pointSpawnBusy = true;
	}
	
	void OnTriggerExit (Collider other) {
		if(other.transform.root.gameObject.tag == "car")
			pointSpawnBusy = false;
	}
}
