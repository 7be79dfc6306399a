/*
 * Switches the in-game HUD between the control-scheme panels and the overlays, and updates the
 * money, distance and floating reward texts. SetControlType reads a non-negative value as a scheme
 * to remember and a negative value as a mode: -2 hides every control, and -1 shows only the scheme
 * selector. Pause uses -2 to hide the controls and, on resume, restores the scheme it remembered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GUIController : MonoBehaviour {
	
	public GameObject restartBtn;
	public GameObject controlType1;
	public GameObject controlType2;
	public GameObject steeringWheel;
	public GameObject steeringButtons;
	public GameObject selectControls;
	public GameObject money;
	public GameObject distance;
	public GameObject floatingMessages;
	public GameObject canvas;
	public GameObject gameOver;
	public GameObject pauseGUI;

	/// <summary>
	/// Holds the last non-negative scheme. It starts at 0, so resuming before any scheme is chosen
	/// shows scheme 0's panel.
	/// </summary>
	int controlTypeIndex;

	Text moneyTxt;
	Text distanceTxt;
	/// <summary>
	/// Captured in Awake before any highlight, this is the color ChangeColor returns to.
	/// </summary>
	Color moneyColor;

	void Awake () {
		moneyTxt = money.GetComponent<Text>();
		moneyColor = moneyTxt.color;
		distanceTxt = distance.GetComponent<Text>();
	}

	/// <summary>
	/// Each case sets all five panels, so no panel from the previous scheme stays visible. A value
	/// outside -2..2 leaves the panels as they are, but a non-negative one is still stored. Scheme
	/// 1 pairs controlType2 with the steering buttons, and scheme 2 pairs it with the wheel.
	/// </summary>
	public void SetControlType(int type) {
		if (type > -1) {
			controlTypeIndex = type;
		}

		switch (type) {
			case -2 :
			    controlType1.SetActive (false);
				controlType2.SetActive (false);
				steeringWheel.SetActive (false);
				steeringButtons.SetActive (false);
				selectControls.SetActive(false);
			break;

			case -1 :
				controlType1.SetActive (false);
				controlType2.SetActive (false);
				steeringWheel.SetActive (false);
				steeringButtons.SetActive (false);
				selectControls.SetActive (true);
			break;

			case 0 :
				controlType1.SetActive (true);
				controlType2.SetActive (false);
				steeringWheel.SetActive (false);
				steeringButtons.SetActive (false);
				selectControls.SetActive (false);
			break;

			case 1 :
				controlType1.SetActive (false);
				controlType2.SetActive (true);		
				steeringWheel.SetActive (false);
				steeringButtons.SetActive (true);
				selectControls.SetActive (false);
			break;

			case 2 :
				controlType1.SetActive (false);
				controlType2.SetActive (true);
				steeringWheel.SetActive (true);
				steeringButtons.SetActive (false);
				selectControls.SetActive (false);
			break;
		}
	}

	public void Pause (bool pause) {		
		if (!pause) {
			SetControlType(controlTypeIndex);
		} else {
			SetControlType(-2);
		}

		pauseGUI.SetActive(pause);
	}
	
	public void ShowMoney(string message) {
		moneyTxt.text = message;
	}

	public void ShowMoney(string message, Color clr) {
		moneyTxt.text = message;	
		// Each call starts its own coroutine. When an earlier one finishes, it restores moneyColor
		// even if a later highlight is still running.
		StartCoroutine("ChangeColor", clr);
	}

	IEnumerator ChangeColor(Color clr) {
		moneyTxt.color = clr;
		yield return new WaitForSeconds(1f);
		moneyTxt.color = moneyColor;
	}

	public void ShowDistance(string message) {
		distanceTxt.text = message;
	}
	
	public void ShowFloatingMessage(string msg) {
		GameObject floatMsg = (GameObject)Instantiate(floatingMessages, Vector3.zero, Quaternion.identity);
		// FloatingMessages.Start then resets the local position, so the message starts at the
		// canvas origin.
		floatMsg.transform.SetParent(canvas.transform);	
		floatMsg.GetComponent<Text>().text = msg;
	}

	public void PlayerLose() {
		// Hides every control panel before the game-over screen appears.
		SetControlType(-2);	
		gameOver.SetActive(true);
	}
}
