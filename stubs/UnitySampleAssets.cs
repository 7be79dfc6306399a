// Stand-in for Unity's sample assets (not served by any registry): the car's speed and control scheme.
using UnityEngine;

namespace UnitySampleAssets.Vehicles.Car {

	public class CarController : MonoBehaviour {
		public float CurrentSpeed { get { return rigidbody.velocity.magnitude; } }
	}

	public class CarUserControl : MonoBehaviour {
		public int controlType;
	}
}

// Imported by two scripts, called by none.
namespace UnitySampleAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager { }
}
