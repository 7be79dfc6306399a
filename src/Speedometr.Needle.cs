/*
 * Rotates the needle image about z in proportion to the player car's speed, between
 * minAnglePointer and maxAnglePointer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;

public partial class Speedometr : MonoBehaviour {
	
	Image image;
	
	CarController playerCar;

	void Start () {
		image = GetComponent<Image>();
		playerCar = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>();
	}
	
	void Update () {
		currentSpeed = playerCar.CurrentSpeed;
	
		float rate = currentSpeed / topSpeed;
	
		float angle;
		
		// Reverse speed uses its magnitude; for example, topSpeed 100 and speed -40 lerp with 0.4.
		// Lerp clamps at 1, so above top speed the needle rests at maxAnglePointer.
		if (currentSpeed >= 0){
			angle = Mathf.Lerp(minAnglePointer, maxAnglePointer, rate);
		} else {
			angle = Mathf.Lerp(minAnglePointer, maxAnglePointer, -rate);
		}
		
		image.transform.rotation = Quaternion.Euler(0f, 0f, angle);
	}
}
