/*
 * Runs a driving level. It spawns the chosen car, keeps time frozen until a control scheme is
 * picked, pays money every second based on speed, tracks distance along z, and handles pause, game
 * over and scene changes. Pause and Unpause only set Time.timeScale, while SetPause also toggles
 * audio and the HUD. PlayerCar calls PlayerLose on a crash: time then slows, and one scaled second
 * later it freezes and the game-over screen appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnitySampleAssets.Vehicles.Car;
using UnitySampleAssets.CrossPlatformInput;

public class GameController : MonoBehaviour {

	private string loadingScene = "loading";
	private string menuScene = "menu";

	//control shemes
	public int controlType = 0;

	public int rewardMoney;
	public Transform startPoint;

	GUIController guiCtrl;

	bool isPause;
	bool isGameOver;

	PlayerMoney money;
	CarController carController;
	CarUserControl carUserControl;

	float distance;
	float initDistance;
	GameObject playerCar;
	Transform playerCarT;
	bool saveResult;
	/// <summary>
	/// This reward multiplier grows by 0.1 on each Build call, so the same speed pays more as the
	/// run goes on.
	/// </summary>
	float rate = 2f;

	public GameObject[] cars;

	/// <summary>
	/// The car must be spawned before SetControlType, which writes to its CarUserControl. -1 shows
	/// the selector but does not unpause, so time is frozen until a scheme is chosen, and Escape
	/// does not pause until then.
	/// </summary>
	void Awake () {
		money = GetComponent<PlayerMoney>();
		guiCtrl = GetComponent<GUIController>();
	
		LoadCar();

		SetControlType(-1);
		Pause();
	}

	void Start () {
		playerCarT = playerCar.transform;
		initDistance = playerCar.transform.position.z;
		// InvokeRepeating runs on scaled time, so no rewards are paid while timeScale is 0.
		InvokeRepeating("Build", 1, 1);
	}

	void LoadCar () {	
		int currentCarIndex = 0;

		// Falls back to the first car when the garage has saved no selection.
		if (PlayerPrefs.HasKey("SelectedCarIndex")) {
			currentCarIndex = PlayerPrefs.GetInt("SelectedCarIndex");
		}
		
		playerCar = Instantiate(cars[currentCarIndex], startPoint.position, startPoint.rotation) as GameObject;
			
		carUserControl = playerCar.GetComponent<CarUserControl>();
		carController = playerCar.GetComponent<CarController>();
	}

	public void SetControlType(int _controlType) {
		controlType = _controlType;
		carUserControl.controlType = controlType;
		guiCtrl.SetControlType(controlType);

		if(controlType > -1){
			Unpause();
		}
	}
	
	void Build() {
		// Example: rewardMoney 10, rate 2 and speed 50 give 10 × 0.01 × 2 × 50 = 10, shown as
		// "+10". The next call uses rate 2.1.
		float reward = rewardMoney * 0.01f * rate * carController.CurrentSpeed;
		rate += 0.1f;		
		guiCtrl.ShowFloatingMessage("+" + reward.ToString("0."));
		money.AddMoney(Mathf.FloorToInt(reward), false);
	}

	void Update () {
		if(isGameOver){
			// Eases time down by deltaTime each frame until it reaches 0.5 or less. Stop later
			// sets it to 0.
			if (Time.timeScale > 0.5f){
				Time.timeScale -= Time.deltaTime;
			}

		} else if (controlType > -1 && Input.GetKeyDown(KeyCode.Escape)) {
			SetPause();
		}
		
		// Converts units along z to kilometres; for example, 2500 units reads "2.500 km".
		distance = Mathf.Abs(playerCarT.position.z - initDistance) * 0.001f;
		guiCtrl.ShowDistance("distance: "+distance.ToString("0.000") + " km");
		
		// saveResult makes the completion key (scene name + "Complete") get written once per load,
		// on the first frame past 5 km.
		if (!saveResult && distance > 5){
			saveResult = true;
			PlayerPrefs.SetInt(Application.loadedLevelName + "Complete", 1);
		}
	}
	
	public void PlayerLose () {
		StartCoroutine("Stop");
		isGameOver = true;
	}

	IEnumerator Stop () {
		yield return new WaitForSeconds(1);
		Pause();

		AudioListener.pause = true;
		guiCtrl.PlayerLose();
	}

	// GUI BUTTONS
	public void OnBtnRestart () {
		// Time.timeScale carries over between scenes, so it must be restored before leaving.
		Unpause();	

		AudioListener.pause = false;
		// LevelLoader, in prefs mode, reads this key, so the loading scene reloads the current
		// level.
		PlayerPrefs.SetString("playerLevel", Application.loadedLevelName);
		Application.LoadLevel(loadingScene);
	}

	public void OnBtnMenu () {
		Unpause();

		AudioListener.pause = false;
		Application.LoadLevel(menuScene);
	}
	
	public void SetPause () {
		isPause = !isPause;
		AudioListener.pause = isPause;
		// guiCtrl.Pause hides the controls while paused and restores the remembered scheme on
		// resume.
		guiCtrl.Pause(isPause);

		if (isPause){
			Pause ();
		} else {
			Unpause();
		}
	}

	void Pause () {
		Time.timeScale = 0.0f;
	}

	void Unpause () {
		Time.timeScale = 1.0f;
	}
}
