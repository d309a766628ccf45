// The start's levels: each scene of the game as Unity would load it, its objects named and tagged as the
// scripts look them up, with the values that the Inspector would hold.
using UnityEngine;

/// <summary>
/// Builds every level in code, as Unity would load a scene, and hands Boot's loader to PlayerLoop,
/// which calls Build with the level index whenever a level is loaded.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The length of this array decides which level is the last one in Build. PlayerLoop also reads
	/// it for the level's name and for the level count.
	/// </summary>
	public static readonly string[] names = { "Level 1", "Level 2", "Level 3" };

	// A new run of the game: the engine's state, the game's static fields and the stored settings start afresh.
	public static void Boot ()
	{
		// Clearing the stored settings here keeps a best time or sound choice from a previous Boot
		// (the tests boot many times) from reaching the new run.
		PlayerPrefs.DeleteAll();
		Input.ResetInputAxes();
		AudioListener.volume = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 480;
		Screen.height = 320;
		MasterCenter_IOS.Instance = new MasterCenter_IOS();
		// This static total outlives each level load, because PlayerLoop.Load keeps static fields,
		// so only a new run resets it.
		game.timeCounter = 0;
		Controller.isRestart = false;
		PlayerLoop.levelNames = names;
		// The loader must be registered before Load, which calls it. Load builds level 0 but runs
		// no frame, so Awake and Start wait for the first Step.
		PlayerLoop.levelLoader = Build;
		PlayerLoop.Load(0);
	}

	/// <summary>
	/// The parent is set before the local position, so x, y and z are relative to the parent when
	/// one is given and world coordinates otherwise. A null parent leaves the object at the root.
	/// </summary>
	static GameObject Make (string name, string tag, float x, float y, float z, GameObject parent = null)
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static void Box (GameObject o, float x, float y, float z)
	{
		o.AddComponent<Collider>().size = new Vector3(x, y, z);
	}

	static GameObject Label (string name, GameObject parent = null)
	{
		// Tagged "ui" so that the start's run command lists the label with its text.
		var o = Make(name, "ui", 0, 0, 0, parent);
		o.AddComponent<UILabel>();
		return o;
	}

	// Level 1 has the car alone, animals and the spinning prop; the others a trailer with a crate; the last is
	// the final scene.
	static void Build (int level)
	{
		// With three names, level 0 is the only one without a trailer and level 2 is the last;
		// level 1 has a trailer and is not last.
		bool trailerLevel = level > 0, last = level == names.Length - 1;
		Box(Make("Ground", "ground", 0, -0.5f, 0), 200, 1, 200);
		Box(Make("Cone", "cone", 3, 0.5f, 10), 0.5f, 1, 0.5f);

		var carObject = Make("Car", "car", 0, 0.5f, 0);
		carObject.AddComponent<Rigidbody>();
		Box(carObject, 1.8f, 1, 4);
		var car = carObject.AddComponent<Car>();
		car.crashSound = carObject.AddComponent<AudioSource>();
		car.maxAngle = 30;
		car.maxTorque = 1500;
		car.brakeTorque = 3000;
		car.turnSpeed = 60;
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			// i = 0 gives (0.8, 1.3), 1 gives (-0.8, 1.3), 2 gives (0.8, -1.3) and 3 gives (-0.8,
			// -1.3), which matches front right, front left, back right and back left below.
			float x = i % 2 == 0 ? 0.8f : -0.8f, z = i < 2 ? 1.3f : -1.3f;
			wheels[i] = Make("WheelCollider" + i, "wheelcollider", x, -0.1f, z, carObject).AddComponent<WheelCollider>();
			wheels[i].radius = 0.35f;
			wheels[i].suspensionDistance = 0.2f;
			// The visible wheels sit at the root, not under the car; each knows only its own
			// collider.
			Make("Wheel" + i, "wheel", x, 0.4f, z).AddComponent<Wheel>().wCollider = wheels[i];
			// The sensors sit 1.4 times farther out along z than the wheels, at ±1.82, and move
			// with the car.
			Make("CarSensor" + i, "carsensor", x, 0, z * 1.4f, carObject);
		}
		car.frontRight = wheels[0];
		car.frontLeft = wheels[1];
		car.backRight = wheels[2];
		car.backLeft = wheels[3];
		Make("MainCamera", "MainCamera", 0, 3, -6).AddComponent<MouseOrbit>().target = carObject.transform;

		// Commands.Do sends click messages to the object found by this name, so the name must stay
		// as it is.
		var ui = Make("UI Root", "Untagged", 0, 0, 0);
		var controller = ui.AddComponent<Controller>();
		controller.panelMove = Make("PanelMove", "ui", 0, 0, 0);
		controller.panelTurn = Make("PanelTurn", "ui", 0, 0, 0);
		controller.panelCameraRotation = Make("PanelCameraRotation", "ui", 0, 0, 0);
		// This y of 40 is the offset that the screen-scaling test expects to be multiplied by the
		// control scale.
		controller.panelStartMenu = Make("PanelStartMenu", "ui", 0, 40, 0);
		controller.panelHelp = Make("PanelHelp", "ui", 0, 0, 0);
		controller.PanelRestart = Make("PanelRestart", "ui", 0, 0, 0);
		controller.RestartButton = Make("RestartButton", "ui", 0, 0, 0);
		controller.AnchorVision = Make("AnchorVision", "ui", 0, 0, 0);
		controller.SoundButton = Make("SoundButton", "ui", 0, 0, 0);
		// The sound toggle swaps this texture, and the start prints its name.
		controller.SoundButton.AddComponent<UITexture>();
		controller.LevelLabel = Label("LevelLabel");
		controller.TotalTimeLabel = Label("TotalTimeLabel");
		// Built on every level so that the Controller's two label fields are always set.
		var finalPanel = Make("PanelFinalLabel", "ui", 0, 0, 0);
		controller.CompletedTimeLabel = Label("CompletedTimeLabel", finalPanel);
		controller.BestTimeLabel = Label("BestTimeLabel", finalPanel);
		if (last)
		{
			controller.isFinalScene = true;
			controller.PanelFinalLabel = finalPanel;
		}
		else
			finalPanel.SetActive(false);
		// A prefab, not part of the scene: Controller places a copy of it.
		controller.Environment = Make("Environment", "Untagged", 0, 0, 0);
		// Inactive, it is neither found nor updated itself. The copy made from it appears at
		// EnvironmentPos, (0, 0, 50).
		controller.Environment.SetActive(false);
		controller.EnvironmentPos = Make("EnvironmentPos", "Untagged", 0, 0, 50);

		var gameScript = Make("Game", "game", 0, 0, 0).AddComponent<game>();
		// Ninety seconds to play: after 50 frames of 0.02 s the timer reads 89 s, shown as "01 :
		// 29".
		gameScript.timeLeft = 90;
		gameScript.timerDelay = 2;
		gameScript.skin = new GUISkin();
		gameScript.contrl = controller;

		// The car starts at z 0 and parks here, at z 20. The 3 × 3 × 5 box holds a car placed at
		// (0, 0.5, 20).
		var carSpot = Make("CarSpot", "Untagged", 0, 0.5f, 20);
		Box(carSpot, 3, 3, 5);
		if (!trailerLevel)
		{
			carSpot.AddComponent<CarParkingSpot>();
			var cow = Make("Cow", "animal", 10, 0, 5);
			// A yaw of 90 degrees faces the cow along +x, so walking raises its x.
			cow.transform.rotation = Quaternion.Euler(0, 90, 0);
			cow.AddComponent<Animation>();
			cow.AddComponent<AnimalsGetHit>();
			var animal = cow.AddComponent<AnimalsController>();
			animal.itSelf = cow;
			animal.timeMove = 2;
			animal.timeIdle = 1;
			Make("Windmill", "prop", -10, 5, 5).AddComponent<Rotation>();
			// Level 0 ends here, without hook, guide or trailer.
			return;
		}

		// The hook is behind the car at world (0, 0.5, -2.3). The guide below starts 0.2 behind
		// it, which is the range the hook tests rely on.
		Make("Hook", "hook", 0, 0, -2.3f, carObject);
		var guide = Make("Guide", "guide", 0, 0.5f, -2.5f);
		guide.AddComponent<Rigidbody>();
		guide.AddComponent<Guide>().connectSpeed = 2;
		// The trailer hangs on its guide, so it follows the car once the guide is hitched.
		var trailer = Make("Trailer", "trailer", 0, 0, -3.5f, guide);
		trailer.AddComponent<Rigidbody>();
		Box(trailer, 2, 1.5f, 5);
		trailer.AddComponent<Trailer>();
		for (int i = 0; i < 5; i++)
			Make("Sensor" + i, "sensor", i == 4 ? 0 : i % 2 == 0 ? 0.9f : -0.9f, 0, i == 4 ? 0 : i < 2 ? 2.4f : -2.4f, trailer);
		var crate = Make("Crate", "crate", 0, 1.25f, 0, trailer);
		crate.AddComponent<Rigidbody>();
		Box(crate, 1, 1, 1);
		crate.AddComponent<Cargo>();

		var trailerSpot = Make("TrailerSpot", "Untagged", 6, 0.5f, 0);
		Box(trailerSpot, 3, 3, 6);
		// On the last level the car spot takes CarParkingSpot and the trailer spot becomes a
		// Garage for the trailer. On level 1 the car spot is a Garage for the car and the trailer
		// spot takes parkingspot.
		if (last)
		{
			carSpot.AddComponent<CarParkingSpot>();
			trailerSpot.AddComponent<Garage>().parkTrailer = true;
		}
		else
		{
			carSpot.AddComponent<Garage>().parkCar = true;
			trailerSpot.AddComponent<parkingspot>();
		}
	}
}
