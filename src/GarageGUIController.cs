/*
 * Shows the garage widgets: lock state, price, select button or label, the dialogs and the money
 * text. CarLocked always hides the selected label. For an unlocked car, GarageController follows
 * it with CarSelected, which chooses between the select button and the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GarageGUIController : MonoBehaviour {

	public GameObject selectBtn;
	public GameObject selectLbl;
	public GameObject priceLbl;
	public GameObject buyBtn;
	public GameObject lockIcon;
	public GameObject dialogBuying;
	public GameObject dialogNoMoney;
	public GameObject dialogNoVideo;
	public GameObject dialogFreeCoins;
	
	string prefacePrice = "price : ";

	public Text moneyTxt;
	Color moneyColor;

	void Awake () {
		// Records the text's original color before any highlight so that ChangeColor can restore
		// it.
		moneyColor = moneyTxt.color;
	}

	public void CarLocked (bool locked) {
		selectBtn.SetActive(!locked);
		selectLbl.SetActive(false);
		// Toggles the label's parent, so the whole price panel hides or shows along with it.
		priceLbl.transform.parent.gameObject.SetActive(locked);
		buyBtn.SetActive(locked);
		lockIcon.SetActive(locked);
	}

	public void SetPrice (int price) {
		// Appends the price to prefacePrice; for example, 500 shows "price : 500".
		priceLbl.GetComponent<Text>().text = prefacePrice + price;
	}

	public void CarSelected (bool selected) {
		selectBtn.SetActive(!selected);
		selectLbl.SetActive(selected);
	}

	public void ShowDialogBuying () {
		dialogBuying.SetActive(true);
	}

	public void ShowDialogNoMoney () {
		dialogNoMoney.SetActive(true);
	}

	public void ShowDialogNoVideo () {
		dialogNoVideo.SetActive(true);
	}

	public void ShowDialogFreeCoins () {
		dialogFreeCoins.SetActive(true);
	}
	
	public void ShowMoney(string message) {
		moneyTxt.text = message;
	}

	public void ShowMoney(string message, Color clr) {
		moneyTxt.text = message;	
		StartCoroutine("ChangeColor", clr);
	}

	/// <summary>
	/// The color shows for one second, then goes back to the color the text had at start, so
	/// overlapping calls do not keep the highlight.
	/// </summary>
	IEnumerator ChangeColor(Color clr) {
		moneyTxt.color = clr;
		yield return new WaitForSeconds(1f);
		moneyTxt.color = moneyColor;
	}
}
