// The host's part, which Unity plays in the game: builds each scene as its scene file would, reads the
// player's input as typed lines and prints the screen after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;

public static class Program {

	/// <summary>
	/// The canvas of the scene being shown: Build makes a new one for each load, UI parents objects
	/// under it, and Show lists only what hangs beneath it.
	/// </summary>
	static GameObject canvas;

	/// <summary>
	/// Prints the menu once, then one screen after each typed line; the loop ends at end of input
	/// or once a command has loaded the exit scene, which builds nothing but the canvas.
	/// </summary>
	public static void Main () {
		Start("menu");
		Console.WriteLine(Show());
		string line;
		while (Application.loadedLevelName != "exit" && (line = Console.ReadLine()) != null) {
			Run(line);
			Console.WriteLine(Show());
		}
	}

	/// <summary>
	/// Build must be set before the first load, because the load calls it; LoadLevel only records
	/// the name, and the Frame that follows builds the scene, starts its behaviours and runs one
	/// frame of it.
	/// </summary>
	public static void Start (string scene) {
		Engine.build = Build;
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	// One command: "<object> <method> [arg]", "wait <s>", "key <KeyCode>", "speed <units/s>",
	// "hit <object>", "enter|exit <trigger> <object>".
	public static void Run (string line) {
		string[] w = line.Split(' ');
		// Null when no active object is tagged Player, as in the menu; only speed and hit use it.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		switch (w[0]) {
			case "wait":
				// Seconds become frames of 0.02 s, rounded: wait 1.1 runs 55 frames, and the
				// return keeps any extra frame from following.
				for (int i = (int)Math.Round(float.Parse(w[1]) / 0.02f); i > 0; i--) Engine.Frame();
				return;
			case "key":
				// Tap only marks the key; the frame run at the end of this method sees it as both
				// pressed and released.
				Engine.Tap(Enum.Parse<KeyCode>(w[1]));
				break;
			case "speed":
				// Sets the speed along z only; each frame moves a non-kinematic body by velocity
				// times deltaTime, so speed 100 covers 2 units a frame.
				player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, float.Parse(w[1]));
				break;
			case "hit":
				GameObject other = GameObject.Find(w[1]);
				player.SendMessage("OnCollisionEnter", new Collision(other));
				other.SendMessage("OnCollisionEnter", new Collision(player));
				break;
			case "enter":
			case "exit":
				// The first name receives the trigger message, and the second object's Collider is
				// its argument.
				GameObject.Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.Find(w[2]).GetComponent<Collider>());
				break;
			default:
				// A third word is tried as an int, then as a bool, then as an object name:
				// OnSelectControls 2 gets the int 2, and OnBtnLevelPressed Level1 gets the
				// GameObject; a name that finds nothing passes null, so only a method without
				// parameters is looked for.
				GameObject.Find(w[0]).SendMessage(w[1], w.Length < 3 ? null : int.TryParse(w[2], out int n) ? n : bool.TryParse(w[2], out bool b) ? (object)b : GameObject.Find(w[2]));
				break;
		}
		// Every command but wait ends with one frame, which also performs any load the command
		// asked for.
		Engine.Frame();
	}

	public static string Show () {
		// Before any build the canvas is null and converts to false, so only the header is
		// printed.
		return "[" + Application.loadedLevelName + "] time scale " + Time.timeScale + "\n" + (canvas ? List(canvas.transform, "  ") : "");
	}

	/// <summary>
	/// Depth first, with two more spaces per level; an inactive object is left out together with
	/// its whole subtree, and an object with a Text adds it after a colon, as in GameOver: game
	/// over.
	/// </summary>
	static string List (Transform parent, string indent) {
		string screen = "";
		foreach (Transform t in parent) {
			if (t.gameObject.activeSelf) {
				Text text = t.GetComponent<Text>();
				screen += indent + t.gameObject.name + (text ? ": " + text.text : "") + "\n" + List(t, indent + "  ");
			}
		}
		return screen;
	}

	/// <summary>
	/// The constructor already puts the object in the scene; made inactive, it is hidden from Find
	/// and from the printed screen.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, string text = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent) go.transform.SetParent(parent.transform);
		if (text != null) go.AddComponent<Text>().text = text;
		go.SetActive(active);
		return go;
	}

	static GameObject UI (string name, string text = null, bool active = true) {
		return Make(name, canvas, text, active);
	}

	static void Build (string scene) {
		canvas = new GameObject("Canvas");
		switch (scene) {
			case "menu":
				GameObject menu = Make("Menu");
				menu.AddComponent<AdsManager>();
				MainMenuController m = menu.AddComponent<MainMenuController>();
				m.playLevel = "levels";
				m.freeRideLevel = "freeride";
				m.garageLevel = "garage";
				m.exitLevel = "exit";
				m.bundleIdentifier = "com.example.racing";
				m.socialLink = "https://example.com/racing";
				UI("Title", "main menu");
				break;
			case "levels":
				SelectLevelController select = Make("SelectLevel").AddComponent<SelectLevelController>();
				select.selectLevelLbl = UI("SelectLevelLbl", "select level");
				select.loadingLbl = UI("LoadingLbl", "loading...", false);
				for (int i = 1; i <= 2; i++) {
					GameObject button = UI("Level" + i, "level " + i);
					button.tag = "LevelButton";
					button.transform.localPosition = new Vector3(i * 200 - 300, 0, 0);
					button.AddComponent<Level>().levelName = "level" + i;
				}
				break;
			case "loading":
				Make("Loader").AddComponent<LevelLoader>().readLevelFromPrefs = true;
				UI("LoadingLbl", "loading...");
				break;
			case "garage":
				Garage();
				break;
			case "exit":
				break;
			// Any other name, such as level1, level2 or freeride, builds a race.
			default:
				Race();
				break;
		}
	}

	static void Garage () {
		GameObject garage = Make("Garage");
		garage.AddComponent<AdsManager>();
		GarageController g = garage.AddComponent<GarageController>();
		GarageGUIController gui = garage.AddComponent<GarageGUIController>();
		garage.AddComponent<PlayerMoney>();
		gui.moneyTxt = UI("Money", "").GetComponent<Text>();
		// Three cars: car 0 is open and free, car 1 is locked at 1000 and car 2 at 2000.
		g.cars = Enumerable.Range(0, 3).Select(i => UI("Car" + i)).ToArray();
		for (int i = 0; i < 3; i++) {
			CarLocked car = g.cars[i].AddComponent<CarLocked>();
			car.carLocked = i > 0;
			car.carPrice = i * 1000;
		}
		gui.lockIcon = UI("LockIcon");
		gui.priceLbl = Make("PriceLbl", UI("PriceFrame"), "");
		gui.buyBtn = UI("BuyBtn", "buy");
		gui.selectBtn = UI("SelectBtn", "select");
		gui.selectLbl = UI("SelectedLbl", "selected");
		gui.dialogBuying = UI("DialogBuying", "buy this car?", false);
		gui.dialogNoMoney = UI("DialogNoMoney", "not enough money", false);
		gui.dialogNoVideo = UI("DialogNoVideo", "no video now", false);
		gui.dialogFreeCoins = UI("DialogFreeCoins", "watch for free coins", false);
	}

	static void Race () {
		GameObject main = Make("MAIN");
		main.tag = "MAIN";
		GameController game = main.AddComponent<GameController>();
		GUIController gui = main.AddComponent<GUIController>();
		main.AddComponent<PlayerMoney>();
		game.rewardMoney = 100;
		game.startPoint = Make("StartPoint").transform;
		game.startPoint.position = new Vector3(0, 0, 10);
		// Each car is taken out of the scene as a prefab, so only a copy named like
		// PlayerCar0(Clone) takes part in the race.
		game.cars = Enumerable.Range(0, 3).Select(i => PlayerCar("PlayerCar" + i)).ToArray();

		gui.canvas = canvas;
		gui.money = UI("Money", "");
		gui.distance = UI("Distance", "");
		gui.controlType1 = UI("ControlType1", "tilt to steer");
		gui.controlType2 = UI("ControlType2", "gas, brake");
		gui.steeringWheel = UI("SteeringWheel", "wheel");
		gui.steeringButtons = UI("SteeringButtons", "left, right");
		gui.steeringButtons.AddComponent<SteeringButtons>();
		gui.selectControls = UI("SelectControls", "choose controls");
		ToggleControls toggles = gui.selectControls.AddComponent<ToggleControls>();
		toggles.toggleGSensor = Toggle("ToggleGSensor", gui.selectControls);
		toggles.toggleArrows = Toggle("ToggleArrows", gui.selectControls);
		toggles.toggleWheel = Toggle("ToggleWheel", gui.selectControls);
		gui.pauseGUI = UI("Pause", "pause", false);
		gui.gameOver = UI("GameOver", "game over", false);
		gui.restartBtn = Make("RestartBtn", gui.gameOver, "restart");
		Make("MenuBtn", gui.gameOver, "menu");
		GameObject speedometr = UI("Speedometr");
		speedometr.AddComponent<Image>();
		speedometr.AddComponent<Speedometr>();

		gui.floatingMessages = Make("FloatingMessage");
		gui.floatingMessages.AddComponent<RectTransform>();
		gui.floatingMessages.AddComponent<Text>();
		gui.floatingMessages.AddComponent<FloatingMessages>();
		Engine.Prefab(gui.floatingMessages);

		for (int i = 1; i <= 2; i++) {
			GameObject car = Make("Traffic" + i);
			car.tag = "car";
			// Traffic cars stand at z 100 and 200; being kinematic, they are not moved by velocity
			// in the frame loop.
			car.transform.position = new Vector3(0, 0, i * 100);
			car.AddComponent<Rigidbody>().isKinematic = true;
			car.AddComponent<Renderer>();
			car.AddComponent<Collider>();
			car.AddComponent<TrafficAuto>().changeColor = true;
		}
		Make("TrafficDestroy").AddComponent<TrafficDestroy>();
		Make("SpawnPoint").AddComponent<PointSpawn>();
	}

	static GameObject Toggle (string name, GameObject parent) {
		GameObject toggle = Make(name, parent);
		toggle.AddComponent<Toggle>();
		return toggle;
	}

	static GameObject PlayerCar (string name) {
		GameObject car = Make(name);
		car.tag = "Player";
		car.AddComponent<Rigidbody>();
		car.AddComponent<CarController>();
		car.AddComponent<CarUserControl>();
		car.AddComponent<AudioSource>();
		car.AddComponent<Collider>();
		car.AddComponent<PlayerCar>();
		Engine.Prefab(car);
		return car;
	}
}
