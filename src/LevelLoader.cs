/*
 * Loads the next scene five seconds after start. It loads either levelName or the level
 * GameController stored under "playerLevel", falling back to "menu". WaitAds(true) cancels the
 * timer, and WaitAds(false) loads at once.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {

	public bool readLevelFromPrefs;
	public string levelName;
	
	void Start () {
		Invoke("LoadLevel", 5);
	}
	
	void LoadLevel () {
		if(!readLevelFromPrefs) {
			Application.LoadLevel(levelName);
		} else {
			levelName = "menu";
			if (PlayerPrefs.HasKey("playerLevel")) {
				levelName = PlayerPrefs.GetString("playerLevel");
			}

			Application.LoadLevel(levelName);
		}
	}

	public void WaitAds(bool wait) {
		if (wait){
			CancelInvoke("LoadLevel");
		} else {
			LoadLevel();
		}
	}
}
