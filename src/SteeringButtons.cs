/*
 * Turns held left/right buttons into a steering value between -1 and 1. A held side moves the
 * value deltaSteer per frame, and with no buttons held it returns toward 0 by deltaSteerReturn per
 * frame. Steps are per frame, not scaled by time.
 */
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;

public class SteeringButtons : MonoBehaviour {

	float steerAccum;

	bool useLeftSteer;
	bool useRightSteer;

	public float deltaSteer = 0.05f;
	public float deltaSteerReturn = 0.5f;
	
	public void SetLeftSteer (bool use) {
		useLeftSteer = use;
	}
	
	public void SetRightSteer (bool use) {
		useRightSteer = use;
	}

	void Update () {
		if (useLeftSteer && steerAccum > -1){
			steerAccum -= deltaSteer;
			// Clamping to the left half means a right-steer value snaps straight to 0; for
			// example, 0.6 becomes 0.55 and clamps to 0.
			steerAccum = Mathf.Clamp(steerAccum, -1, 0);
		}

		if (useRightSteer && steerAccum < 1){
			steerAccum += deltaSteer;
			steerAccum = Mathf.Clamp(steerAccum, 0, 1);
		}

		if (!useLeftSteer && !useRightSteer) {
			if (steerAccum == 0){
				return;
			}

			// With the default 0.5, a value of 0.8 steps to 0.3 and then to 0.
			if (-deltaSteerReturn <= steerAccum && steerAccum <= deltaSteerReturn){
				steerAccum = 0;
			} else if (steerAccum > deltaSteerReturn) {
				steerAccum -= deltaSteerReturn;
			} else if (steerAccum < -deltaSteerReturn) {
				steerAccum += deltaSteerReturn;
			}
		}
	}

	public float GetInput() {
		return steerAccum;
	}
}
