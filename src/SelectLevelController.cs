/*
 * When a level button is pressed, hides the other buttons and slides the pressed one to the local
 * origin at a constant speed. On arrival it shows the loading label and loads that button's level
 * five seconds later. WaitAds can cancel that wait or load immediately.
 */
using UnityEngine;

public class SelectLevelController : MonoBehaviour {
	
	public GameObject loadingLbl;
	public GameObject selectLevelLbl;
	
	private GameObject[] buttons;
	
	Vector3 start;
	Vector3 end = Vector3.zero;

	public float speed = 100f;

	bool isMoving;
	float startTime;
	float journeyLength;
	GameObject pressedButton;
	
	void Start () {
		buttons = GameObject.FindGameObjectsWithTag("LevelButton");
	}
	
	void Update () {
		if(isMoving){
			// Example: journeyLength 200 at speed 100 arrives after 2 s. Lerp clamps the fraction
			// at 1, so the position ends exactly at end and the check below succeeds.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;

			pressedButton.transform.localPosition = Vector3.Lerp(start, end, fracJourney);

			if (pressedButton.transform.localPosition == end){
				isMoving = false;

				loadingLbl.SetActive(true);
				selectLevelLbl.SetActive(false);
				Invoke("LoadGame",5);
			}
		}
	}
	
	void OnBtnLevelPressed (GameObject _pressedButton) {
		pressedButton = _pressedButton;
		
		foreach (GameObject button in buttons){
			if(pressedButton != button){
				button.SetActive(false);
			}
		}
		
		start = pressedButton.transform.localPosition; 
		startTime = Time.time;
		journeyLength = Vector3.Distance(start, end);
		isMoving = true;
	}


	void LoadGame () {
		Application.LoadLevel(pressedButton.GetComponent<Level>().levelName);
	}

	public void WaitAds(bool wait) {
		if (wait){
			CancelInvoke("LoadGame");
		} else {
			LoadGame();
		}
	}
}
