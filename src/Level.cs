/*
 * Holds the scene name that a level-select button loads.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public string levelName;
}
