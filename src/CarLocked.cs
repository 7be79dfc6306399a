/*
 * Holds a garage car's lock state and its buying price.
 */
using UnityEngine;

public class CarLocked : MonoBehaviour {

	public bool carLocked;
	public int carPrice;
}
