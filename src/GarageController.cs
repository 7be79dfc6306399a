/*
 * Runs the garage scene, where the player browses cars with wrap-around, buys locked ones, selects
 * one to drive and earns coins from rewarded videos. Only the car being browsed is active. The
 * selection is saved under "SelectedCarIndex", which GameController.LoadCar reads. Each purchase
 * is saved as "Car" + index + "Open".
 */
using UnityEngine;

public class GarageController : MonoBehaviour {

	GarageGUIController guiController;
	PlayerMoney money;

	public GameObject[] cars;

	/// <summary>
	/// curCarIndex is the car being browsed, and selCarIndex is the saved selection, which defaults
	/// to 0.
	/// </summary>
	int curCarIndex;
	int selCarIndex;

	public int freeCoinsReward = 1000;

	private string menuSceneName = "menu";

	void Start () {
		guiController = GetComponent<GarageGUIController>();
		money = GetComponent<PlayerMoney>();

		if (PlayerPrefs.HasKey("SelectedCarIndex")) {
			selCarIndex = PlayerPrefs.GetInt("SelectedCarIndex");
		}

		curCarIndex = selCarIndex;
		ShowCar(curCarIndex);
	}


	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(menuSceneName);
		}
	}

	public void OnBtnExit() {
		Application.LoadLevel(menuSceneName);
	}

	public void OnBtnNext() {
		curCarIndex++;
		// Wraps around; with three cars, index 2 steps to 3 and resets to 0.
		if (curCarIndex == cars.Length) {
			curCarIndex = 0;
		}

		ShowCar(curCarIndex);
	}

	public void OnBtnPrev() {
		curCarIndex--;
		if (curCarIndex == -1) {
			curCarIndex = cars.Length-1;
		}

		ShowCar(curCarIndex);
	}

	public void OnBtnBuy() {
		int playerMoney = money.GetMoney();

		int carPrice = cars[curCarIndex].GetComponent<CarLocked>().carPrice;

		// Only opens a dialog here; PlayerBuyCar is what deducts the money.
		if (playerMoney >= carPrice){
			guiController.ShowDialogBuying();
		} else {
			guiController.ShowDialogNoMoney();
		}
	}

	public void FreeCoinsReward () {
		money.AddMoney(freeCoinsReward, false);
	}

	public void OnBtnFreeCoins() {
		guiController.ShowDialogFreeCoins();
	}

	public void OnBtnShowRewardedVideo() {
		// Passes FreeCoinsReward as the reward callback. A false return shows the no-video dialog.
		if (!AdsManager.Instance.ShowRewardedVideo(FreeCoinsReward)) {
			guiController.ShowDialogNoVideo();
		}
	}

	public void OnBtnSelect () {
		selCarIndex = curCarIndex;
		PlayerPrefs.SetInt("SelectedCarIndex", selCarIndex);
		ShowCar(curCarIndex);
	}

	void ShowCar(int index) {
		foreach (GameObject car in cars){
			car.SetActive(false);
		}
		
		cars[index].SetActive(true);

		CheckCarLock();
		
	}

	void CheckCarLock () {
		CarLocked car = cars[curCarIndex].GetComponent<CarLocked>();		

		// Only cars flagged as locked check prefs. A saved 1 clears the flag, while a missing key
		// or 0 keeps the car locked. Locked cars show their price; unlocked cars go on to the
		// selection check.
		if (car.carLocked){
			int open = 0;

			if(PlayerPrefs.HasKey("Car"+curCarIndex+"Open")){
				open = PlayerPrefs.GetInt("Car"+curCarIndex+"Open");
			}

			if (open == 0){
				car.carLocked = true;
			} else if (open == 1){
				car.carLocked = false;
			}

		}

		if (car.carLocked){
			guiController.CarLocked(true);
			guiController.SetPrice(car.carPrice);

		} else {
			guiController.CarLocked(false);
			CheckCarSelect();
		}
	}

	void CheckCarSelect () {
		if(curCarIndex == selCarIndex){
			guiController.CarSelected(true);
		} else {
			guiController.CarSelected(false);
		}
	}

	public void PlayerBuyCar () {
		int carPrice = cars[curCarIndex].GetComponent<CarLocked>().carPrice;
		// Deducts the price by adding a negative amount; the balance was checked in OnBtnBuy.
		money.AddMoney(-carPrice, false);
		PlayerPrefs.SetInt("Car"+curCarIndex+"Open", 1);
		cars[curCarIndex].GetComponent<CarLocked>().carLocked = false;
		ShowCar(curCarIndex);

	}
}
