/*
 * xUnit tests that drive the example host through Program.Start, Program.Run and Program.Show,
 * then check the printed screen, the loaded scene name, PlayerPrefs and the static time and audio
 * state. The helper Start clears those statics before it builds a scene, since they live on
 * between tests in one process. Calling Program.Start directly keeps the stored prefs instead, so
 * values set in one scene reach the next. Each command ends with one frame of 0.02 s, and wait n
 * runs n / 0.02 frames, so the times and distances in the asserts count frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;
using Xunit;

// Each test starts a scene of the example, as a fresh start of the game, and plays it with its commands.
public class GameTests {

	static string Start (string scene) {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.pause = false;
		Program.Start(scene);
		return Program.Show();
	}

	/// <summary>
	/// Enters level1 and confirms a scheme, after which the race runs at time scale 1.
	/// </summary>
	static string Race (int controls) {
		Start("level1");
		return Run("SelectControls OnSelectControls " + controls, "SelectControls OnBtnOkSelectedControls");
	}

	static string Run (params string[] lines) {
		foreach (string line in lines) Program.Run(line);
		return Program.Show();
	}

	/// <summary>
	/// Captures what one command writes to the console, which is where Debug.Log and OpenURL print
	/// in this host.
	/// </summary>
	static string Log (string line) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Program.Run(line);
		Console.SetOut(console);
		return log.ToString().Trim();
	}

	static GameObject Find (string name) { return GameObject.Find(name); }
	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	static string Scene { get { return Application.loadedLevelName; } }

	[Theory]
	[InlineData("OnBtnPlay", "levels")]
	[InlineData("OnBtnFreeRide", "freeride")]
	[InlineData("OnBtnGarage", "garage")]
	[InlineData("OnBtnExit", "exit")]
	public void MenuButtonLoadsItsScene (string button, string scene) {
		Start("menu");
		Run("Menu " + button);
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void MenuOpensStorePageSocialLinkAndMoreGames () {
		Start("menu");
		Assert.Equal("open https://play.google.com/store/apps/details?id=com.example.racing", Log("Menu OnBtnRate"));
		Assert.Equal("open https://example.com/racing", Log("Menu OnBtnJoin"));
		Assert.Equal("ad: MoreGames", Log("Menu OnBtnMore"));
		Find("Menu").GetComponent<MainMenuController>().bundleIdentifier = "";
		Assert.Equal("Google Play Game Link not defined", Log("Menu OnBtnRate"));
	}

	[Fact]
	public void PressedLevelMovesToCentreThenLoadsFiveSecondsLater () {
		Start("levels");
		Assert.DoesNotContain("Level2", Run("SelectLevel OnBtnLevelPressed Level1"));
		string screen = Run("wait 1.1");
		Assert.True(Find("Level1").transform.localPosition == Vector3.zero);
		Assert.Contains("LoadingLbl: loading...", screen);
		Assert.DoesNotContain("SelectLevelLbl", screen);
		// At 1.1 + 4.8 = 5.9 s after the press the level is not loaded yet; by 6.3 s it is.
		Run("wait 4.8");
		Assert.Equal("levels", Scene);
		Run("wait 0.4");
		Assert.Equal("level1", Scene);
	}

	[Fact]
	public void LevelSelectWaitAdsCancelsOrLoadsAtOnce () {
		Start("levels");
		// WaitAds true holds the load past its time; false loads the level in the command's own
		// frame.
		Run("SelectLevel OnBtnLevelPressed Level2", "wait 1.1", "SelectLevel WaitAds true", "wait 6");
		Assert.Equal("levels", Scene);
		Run("SelectLevel WaitAds false");
		Assert.Equal("level2", Scene);
	}

	[Fact]
	public void LoadingScreenLoadsTheStoredLevelOrMenu () {
		Start("loading");
		Run("wait 5.1");
		Assert.Equal("menu", Scene);
		Start("loading");
		// Set after Start, whose DeleteAll would clear it, and before the 5 s delay ends.
		PlayerPrefs.SetString("playerLevel", "level2");
		Run("Loader WaitAds true", "wait 6");
		Assert.Equal("loading", Scene);
		Run("Loader WaitAds false");
		Assert.Equal("level2", Scene);
	}

	[Fact]
	public void GarageWrapsAroundAndShowsLockedOpenAndSelectedCars () {
		string screen = Start("garage");
		Assert.Contains("Car0", screen);
		Assert.Contains("SelectedLbl: selected", screen);
		Assert.DoesNotContain("BuyBtn", screen);
		// From car 0, Prev wraps to the last car, priced 2 * 1000.
		screen = Run("Garage OnBtnPrev");
		Assert.Contains("Car2", screen);
		Assert.Contains("PriceLbl: price : 2000", screen);
		Assert.Contains("BuyBtn", screen);
		Assert.Contains("LockIcon", screen);
		Assert.DoesNotContain("SelectBtn", screen);
		Assert.Contains("Car0", Run("Garage OnBtnNext"));
		PlayerPrefs.SetInt("Car1Open", 1);
		screen = Run("Garage OnBtnNext");
		Assert.Contains("SelectBtn", screen);
		Assert.DoesNotContain("SelectedLbl", screen);
		Assert.DoesNotContain("LockIcon", screen);
	}

	[Fact]
	public void BuyingNeedsTheBalanceAndOpensTheCar () {
		Start("garage");
		// The balance starts at 0, short of car 1's price of 1000.
		Assert.Contains("DialogNoMoney", Run("Garage OnBtnNext", "Garage OnBtnBuy"));
		Assert.DoesNotContain("DialogBuying", Run("Garage FreeCoinsReward"));
		Assert.Contains("DialogBuying", Run("Garage OnBtnBuy"));
		// The 1000 from the free coins less the price of 1000 leaves 0.
		string screen = Run("Garage PlayerBuyCar");
		Assert.Contains("Money: 0", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("Car1Open"));
		Assert.Contains("SelectBtn", screen);
		Assert.DoesNotContain("BuyBtn", screen);
	}

	[Fact]
	public void SelectedCarIsSpawnedAtTheStartOfTheRace () {
		Start("garage");
		PlayerPrefs.SetInt("Car2Open", 1);
		Run("Garage OnBtnPrev", "Garage OnBtnSelect");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedCarIndex"));
		// Program.Start, not the helper, so the stored SelectedCarIndex survives.
		Program.Start("level1");
		Assert.Equal("PlayerCar2(Clone)", Player.name);
		// The copy is placed at the race's start point, z 10.
		Assert.Equal(10, Player.transform.position.z);
	}

	[Fact]
	public void FreeCoinsAndLeavingTheGarage () {
		Start("garage");
		Assert.Contains("DialogFreeCoins", Run("Garage OnBtnFreeCoins"));
		Assert.Contains("Money: 1000", Run("Garage FreeCoinsReward"));
		Run("Garage OnBtnExit");
		Assert.Equal("menu", Scene);
		Start("garage");
		Run("key Escape");
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void RewardedVideoPaysOnlyWhenTheAdServiceHasOne () {
		Start("garage");
		string screen = Run("Garage OnBtnShowRewardedVideo");
		Assert.Contains("DialogNoVideo", screen);
		Assert.Contains("Money: 0", screen);
		AdsManager.Instance.rewardedVideo = true;
		Assert.Contains("Money: 1000", Run("Garage OnBtnShowRewardedVideo"));
	}

	[Fact]
	public void RaceIsFrozenUntilAControlSchemeIsChosen () {
		string screen = Start("level1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("SelectControls", screen);
		Assert.DoesNotContain("ControlType", screen);
		screen = Run("key Escape", "key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("SelectControls", screen);
		Run("SelectControls OnSelectControls 2", "SelectControls OnSelectControls 7");
		Assert.Equal(0, PlayerPrefs.GetInt("ControlType"));
		PlayerPrefs.SetInt("ControlType", 2);
		// A stored ControlType of 2 shows up on the next race as the wheel toggle switched on.
		Program.Start("level1");
		Assert.True(Find("ToggleWheel").GetComponent<Toggle>().isOn);
		Assert.False(Find("ToggleGSensor").GetComponent<Toggle>().isOn);
	}

	[Theory]
	[InlineData(0, "ControlType1")]
	[InlineData(1, "SteeringButtons")]
	[InlineData(2, "SteeringWheel")]
	public void EachSchemeShowsItsOwnControls (int type, string controls) {
		string screen = Race(type);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains(controls, screen);
		Assert.DoesNotContain("SelectControls", screen);
		Assert.Equal(type, Player.GetComponent<CarUserControl>().controlType);
	}

	[Fact]
	public void SteeringButtonsAccumulateClampAndReturnToCentre () {
		Race(1);
		SteeringButtons steering = Find("SteeringButtons").GetComponent<SteeringButtons>();
		Run("SteeringButtons SetLeftSteer true");
		// Steering moves 0.05 per frame: one frame gives -0.05, and the 50 frames of wait 1 reach
		// the clamp at -1.
		Assert.Equal(-0.05f, steering.GetInput(), 4);
		Run("wait 1");
		Assert.Equal(-1, steering.GetInput());
		Run("SteeringButtons SetLeftSteer false", "SteeringButtons SetRightSteer true");
		Assert.Equal(0, steering.GetInput());
		Run("wait 1");
		Assert.Equal(1, steering.GetInput());
		Run("SteeringButtons SetRightSteer false");
		// Released from 1, it falls to 0.5 in one frame and to 0 in the next.
		Assert.Equal(0.5f, steering.GetInput(), 4);
		Run("wait 0.02");
		Assert.Equal(0, steering.GetInput());
	}

	[Fact]
	public void EscapePausesAndResumesTheSameScheme () {
		Race(1);
		string screen = Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Contains("Pause: pause", screen);
		Assert.DoesNotContain("SteeringButtons", screen);
		screen = Run("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.DoesNotContain("Pause", screen);
		Assert.Contains("SteeringButtons", screen);
	}

	[Fact]
	public void DistanceIsShownAndTheLevelCompletesPastFiveKm () {
		Race(0);
		// The speed command's own frame and the 50 frames of wait 1 make 51 frames at 2 units
		// each: 102 units, or 0.102 km.
		Assert.Contains("Distance: distance: 0.102 km", Run("speed 100", "wait 1"));
		Assert.False(PlayerPrefs.HasKey("level1Complete"));
		// 51 more frames at 100 units each add 5100 units, which passes 5 km.
		Run("speed 5000", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("level1Complete"));
	}

	[Fact]
	public void EachSecondOfRacePaysAGrowingFlooredReward () {
		Race(0);
		string screen = Run("speed 50", "wait 1");
		// The first second pays 100; the second adds 104 for a total of 204, while its message
		// reads +105.
		Assert.Contains("FloatingMessage(Clone): +100", screen);
		Assert.Contains("Money: 100", screen);
		screen = Run("wait 1");
		Assert.Contains("FloatingMessage(Clone): +105", screen);
		Assert.Contains("Money: 204", screen);
	}

	[Fact]
	public void HittingACarStopsBothAndEndsTheGame () {
		Race(0);
		Run("speed 50", "hit Traffic1");
		Assert.True(Player.GetComponent<Rigidbody>().velocity == Vector3.zero);
		Assert.True(Player.GetComponent<AudioSource>().isPlaying);
		Assert.False(Find("Traffic1").GetComponent<Rigidbody>().isKinematic);
		Assert.True(Find("Traffic1").GetComponent<Rigidbody>().useGravity);
		// Right after the hit, time is slowed but not stopped; two seconds later it is frozen.
		Assert.InRange(Time.timeScale, 0.5f, 0.99f);
		string screen = Run("wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Contains("GameOver: game over", screen);
		Assert.DoesNotContain("ControlType1", screen);
	}

	[Fact]
	public void RestartReloadsTheSameLevelAndMenuLeaves () {
		Start("level2");
		Run("SelectControls OnBtnOkSelectedControls", "hit Traffic1", "wait 2", "MAIN OnBtnRestart");
		// Restart goes through the loading scene, which loads level2 after 5.1 s.
		Assert.Equal("loading", Scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Run("wait 5.1");
		Assert.Equal("level2", Scene);
		Run("SelectControls OnBtnOkSelectedControls", "hit Traffic1", "wait 2", "MAIN OnBtnMenu");
		Assert.Equal("menu", Scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void BalanceIsKeptFromTheGarageToTheRace () {
		Start("garage");
		Run("Garage FreeCoinsReward");
		Program.Start("level1");
		// Program.Start keeps the 1000 given in the garage, because the balance lives in
		// PlayerPrefs.
		Assert.Contains("Money: 1000", Program.Show());
	}

	[Fact]
	public void FloatingMessageRisesFadesAndIsDestroyed () {
		Race(0);
		Run("speed 50", "wait 1");
		GameObject message = Find("FloatingMessage(Clone)");
		Run("wait 0.5");
		// Half a second in, the message has risen about 50 units and its alpha is about halfway.
		Assert.InRange(message.transform.localPosition.y, 40, 60);
		Assert.InRange(message.GetComponent<Text>().color.a, 0.4f, 0.6f);
		Run("wait 1.6");
		// A destroyed object converts to false.
		Assert.False(message);
	}

	[Fact]
	public void SpeedometerTurnsWithTheCarAndClamps () {
		Race(0);
		Speedometr speedometr = Find("Speedometr").GetComponent<Speedometr>();
		Run("speed 75");
		// A speed of 75 gives 45 degrees, the same angle that OnGUI draws at; 300 is clamped to
		// 180.
		Assert.Equal(45, speedometr.transform.rotation.eulerAngles.z);
		Assert.Equal(45, GUI.rotation);
		Run("speed 300");
		Assert.Equal(180, speedometr.transform.rotation.eulerAngles.z);
		Assert.Equal(180, GUI.rotation);
		// A negative speed turns the needle as much as a positive one; GUI.rotation is cleared
		// first because drawing adds to it.
		speedometr.currentSpeed = -75;
		GUI.rotation = 0;
		speedometr.OnGUI();
		Assert.Equal(45, GUI.rotation);
	}

	[Fact]
	public void TrafficDrivesBrakesWhileTouchingAndTakesAColourWhenEnabled () {
		Race(0);
		GameObject car = Find("Traffic1");
		Collision touch = new Collision(Find("Traffic2"));
		float y = car.transform.position.y;
		Run("wait 1");
		// Traffic moves 6 units down y in the 50 frames of wait 1, and stands still while it
		// touches another car.
		Assert.Equal(y - 6, car.transform.position.y, 3);
		car.SendMessage("OnCollisionEnter", touch);
		Run("wait 1");
		Assert.Equal(y - 6, car.transform.position.y, 3);
		car.SendMessage("OnCollisionExit", touch);
		Run("wait 1");
		Assert.Equal(y - 12, car.transform.position.y, 3);
		Color colour = car.GetComponent<Renderer>().material.color;
		// Turning the car off and on runs OnEnable again, which picks a new colour.
		car.SetActive(false);
		car.SetActive(true);
		Assert.NotEqual(colour, car.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void TrafficDestroyFollowsThePlayerAndDeactivatesCars () {
		Race(0);
		Run("speed 100", "wait 1");
		// The destroy trigger keeps 65 units ahead of the player on z.
		Assert.Equal(Player.transform.position.z + 65, Find("TrafficDestroy").transform.position.z, 3);
		Run("enter TrafficDestroy Traffic2");
		// A car that enters the trigger is deactivated, so Find, which sees only active objects,
		// returns null.
		Assert.Null(Find("Traffic2"));
	}

	[Fact]
	public void SpawnPointIsBusyOnlyWhileATrafficCarIsInside () {
		Start("level1");
		PointSpawn point = Find("SpawnPoint").GetComponent<PointSpawn>();
		// The player's car entering leaves the point free; only the traffic car makes it busy,
		// until it leaves.
		Run("enter SpawnPoint PlayerCar0(Clone)");
		Assert.False(point.pointSpawnBusy);
		Run("enter SpawnPoint Traffic1");
		Assert.True(point.pointSpawnBusy);
		Run("exit SpawnPoint Traffic1");
		Assert.False(point.pointSpawnBusy);
	}
}
