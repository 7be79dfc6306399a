using UnityEngine;

public class MainMenuController : MonoBehaviour {
	
	public string playLevel;
	public string freeRideLevel;
	public string garageLevel;
	public string exitLevel;

	public string bundleIdentifier;
	public string socialLink;	

	public void OnBtnPlay () {
		Application.LoadLevel(playLevel);
	}

	public void OnBtnMore () {
		#if !UNITY_WINRT
			if(AdsManager.Instance){
					AdsManager.Instance.ShowAds(Location.MoreGames);
			}
		#endif
	}
	
	public void OnBtnRate () {
		
		if (bundleIdentifier != string.Empty && !bundleIdentifier.Equals(string.Empty)){			
			Application.OpenURL("https://play.google.com/store/apps/details?id="+bundleIdentifier);
		} else {
			Debug.Log("Google Play Game Link not defined");
		}
	}
	
	public void OnBtnJoin () {
		Application.OpenURL(socialLink);
	}
	
	public void OnBtnGarage () {
		Application.LoadLevel(garageLevel);
	}
	
	public void OnBtnExit () {
		Application.LoadLevel(exitLevel);
	}
	
	public void OnBtnFreeRide () {
		
		Application.LoadLevel(freeRideLevel);
	}
}
