// Stand-in for the ad service: it reaches no ad network, so it only logs, and it has a rewarded
// video only when a test's own call gives it one.
using System;
using UnityEngine;

public enum Location { MoreGames }

public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;
	public bool rewardedVideo;

	void Awake () {
		Instance = this;
	}

	public void ShowAds (Location location) {
		Debug.Log("ad: " + location);
	}

	// Plays the video, and calls onWatched when it was watched to its end; false when there is none.
	public bool ShowRewardedVideo (Action onWatched) {
		if (rewardedVideo) {
			onWatched();
		}
		return rewardedVideo;
	}
}
