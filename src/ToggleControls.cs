/*
 * Restores the saved scheme from "ControlType", replacing out-of-range values with 0, and switches
 * on the matching toggle. It saves later choices, and on OK it passes the scheme to
 * GameController.SetControlType, which unpauses the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleControls : MonoBehaviour {

	public GameObject toggleGSensor;
	public GameObject toggleArrows;
	public GameObject toggleWheel;

	int controlType;
	bool isInit;

	void Awake () {
		if (PlayerPrefs.HasKey("ControlType")){
			controlType = PlayerPrefs.GetInt("ControlType");
		}	
		
		if (controlType > 2 || controlType < 0){
			controlType = 0;
		}
			
		switch (controlType) {
			case 0 :
				toggleGSensor.GetComponent<Toggle>().isOn = true;
			break;
			
			case 1 :
				toggleArrows.GetComponent<Toggle>().isOn = true;
			break;
			
			case 2 : 
				toggleWheel.GetComponent<Toggle>().isOn = true;
			break;
		}

		// Until this flag is set, OnSelectControls ignores calls, so setting isOn above saves
		// nothing.
		isInit = true;
	}

	public void OnSelectControls (int type) {
		if (isInit){
			if (type > 2 || type <0){
				type = 0;
			}

			PlayerPrefs.SetInt("ControlType", type);
			controlType = type;
		}
	}

	public void OnBtnOkSelectedControls () {
		GameObject main = GameObject.FindGameObjectWithTag("MAIN");
		main.GetComponent<GameController>().SetControlType(controlType);
	}
}
