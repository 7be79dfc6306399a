using UnityEngine;

public class PlayerMoney : MonoBehaviour {

	private string moneyKey = "PlayerMoney";

	void Start () {
		ShowMoney(false);
	}

	public int GetMoney () {
		return PlayerPrefs.GetInt(moneyKey);
	}

	public void AddMoney (int amount, bool colored) {
		PlayerPrefs.SetInt(moneyKey, GetMoney() + amount);
		ShowMoney(colored);
	}

	/// <summary>
	/// The balance is shown by the GUIController of a race or the GarageGUIController of the garage,
	/// whichever is on this object.
	/// </summary>
	void ShowMoney (bool colored) {
		string message = GetMoney().ToString();
		GUIController gui = GetComponent<GUIController>();
		GarageGUIController garageGui = GetComponent<GarageGUIController>();

		if (gui && colored) {
			gui.ShowMoney(message, Color.green);
		} else if (gui) {
			gui.ShowMoney(message);
		} else if (colored) {
			garageGui.ShowMoney(message, Color.green);
		} else {
			garageGui.ShowMoney(message);
		}
	}
}
