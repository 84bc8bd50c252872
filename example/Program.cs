// The host's part, as the engine would play it: the first scene's Controller, each scene's objects
// after every load, clicks, time and what physics delivers. Scenes are not written; every clip is a
// blank placeholder. Usage: example [--platform IPhonePlayer|Android] STEP...
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	static readonly List<UILabel> labels = new List<UILabel>();

	static void Main(string[] args)
	{
		int first = 0;
		if (args.Length > 1 && args[0] == "--platform")
		{
			// Throws on a name RuntimePlatform lacks, and the flag is read only as the first
			// argument with its value right after.
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[1]);
			first = 2;
		}
		Console.WriteLine("progress is kept in " + PlayerPrefs.path);
		// Subscribed before the first LoadLevel, so the menu scene also gets its objects built.
		Application.levelLoaded += BuildScene;

		GameObject controllerObject = Make("Controller", null);
		Controller controller = controllerObject.AddComponent<Controller>();
		controller.source = controllerObject.AddComponent<AudioSource>();
		controller.listener = controllerObject.AddComponent<AudioListener>();
		// Activated only after source and listener are set, so Awake already finds them.
		controllerObject.SetActive(true);
		Application.LoadLevel("MainMenuScene");
		// One frame with no time passed lets Start and the first Update run before the opening
		// report.
		Host.Run(0);
		Report("start");

		foreach (string step in args.Skip(first))
		{
			Play(step);
			// The screen shows what the next frame makes of the step.
			Host.Run(0);
			Report(step);
		}
	}

	static void Play(string step)
	{
		switch (step)
		{
		case "close":
			GameObject window = GameObject.FindWithTag("Window");
			// With no window open the step does nothing.
			if (window)
			{
				window.SendMessage("OnClick");
			}
			break;
		case "spider":
			Host.Collide(GameObject.Find("Spider"), GameObject.Find("Player"));
			break;
		case "train":
			Host.Collide(GameObject.Find("Train"), GameObject.Find("TrainEnd"));
			break;
		case "truck":
			Host.Trigger(GameObject.Find("Truck"), GameObject.Find("TruckEnd"));
			break;
		default:
			if (step.StartsWith("wait:"))
			{
				// "wait:2.5" runs 2.5 seconds. Substring(5) drops the "wait:" prefix, and a
				// malformed number throws.
				Host.Run(float.Parse(step.Substring(5)));
				break;
			}
			GameObject button = GameObject.Find(step);
			// A name not in the scene still gets a click, on a bare object with a TapHandler. Only
			// "RiderToggle" also gets a toggle.
			if (!button)
			{
				button = new GameObject(step);
				button.AddComponent<TapHandler>();
				if (step == "RiderToggle")
				{
					button.AddComponent<UIToggle>();
				}
			}
			UIToggle toggle = button.GetComponent<UIToggle>();
			if (toggle)
			{
				// Flipped before OnClick, so the handler reads the new value.
				toggle.value = !toggle.value;
			}
			button.SendMessage("OnClick");
			break;
		}
	}

	static void Report(string step)
	{
		Console.WriteLine("> " + step + " | scene " + Application.loadedLevelName);
		// Labels destroyed by a scene load are false and are skipped.
		foreach (UILabel label in labels.Where(label => label && label.gameObject.activeSelf))
		{
			Console.WriteLine("    " + label.name + ": " + label.text);
		}
		foreach (string panel in new string[] { "PausePanel", "GameOverBox", "ProPopup" }.Where(panel => GameObject.Find(panel)))
		{
			Console.WriteLine("    " + panel + " shown");
		}
		foreach (GameObject mover in new string[] { "Spider", "Train", "Truck" }.Select(GameObject.Find).Where(mover => mover))
		{
			Console.WriteLine("    " + mover.name + " at " + mover.transform.position);
		}
		GameObject window = GameObject.FindWithTag("Window");
		if (window)
		{
			Console.WriteLine("    window: " + window.GetComponent<Window>().type);
		}
	}

	// An inactive object, so its fields are set before Awake as a scene file sets them.
	static GameObject Make(string name, GameObject parent)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		if (parent)
		{
			obj.transform.parent = parent.transform;
		}
		return obj;
	}

	static UILabel Label(string name, GameObject parent)
	{
		GameObject obj = Make(name, parent);
		// Active itself but under an inactive parent, so its Awake waits for the parent's
		// SetActive.
		obj.SetActive(true);
		UILabel label = obj.AddComponent<UILabel>();
		labels.Add(label);
		return label;
	}

	static void BuildScene(string scene)
	{
		// The labels of the last scene are dropped on every load.
		labels.Clear();
		new GameObject("CenterAnchor").tag = "CenterAnchor";
		if (scene == "MainMenuScene")
		{
			GameObject menu = Make("MainMenu", null);
			MainMenuScript script = menu.AddComponent<MainMenuScript>();
			script.energyLabel = Label("Energy", menu);
			script.rankLabel = Label("Rank", menu);
			script.proPopup = Make("ProPopup", menu);
			menu.SetActive(true);
		}
		else if (scene == "ProfileScene")
		{
			GameObject profile = Make("Profile", null);
			ProfileScript script = profile.AddComponent<ProfileScript>();
			profile.AddComponent<Animation>();
			script.levelLabel = Label("Level", profile);
			script.highScoreLabel = Label("HighScore", profile);
			script.totalScoreLabel = Label("TotalScore", profile);
			script.killsLabel = Label("Kills", profile);
			script.animationNames = new string[] { "idle", "walk", "attack", "roar" };
			profile.SetActive(true);
		}
		else if (scene.StartsWith("GamePlayScene"))
		{
			BuildGamePlay();
		}
	}

	static void BuildGamePlay()
	{
		GameObject game = Make("GameController", null);
		GameController gameController = game.AddComponent<GameController>();
		gameController.energyLabel = Label("Energy", game);
		gameController.loadingLabel = Label("Loading", game);
		// Label always makes an active object, so the loading label is turned off here, before the
		// controller wakes.
		gameController.loadingLabel.gameObject.SetActive(false);
		gameController.gameOverBox = Make("GameOverBox", game);
		gameController.pausePanel = Make("PausePanel", game);
		game.SetActive(true);

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<GoatController>();

		GameObject sound = Make("SoundManager", null);
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		// Every public AudioSource or AudioClip field gets its own object or a three-second clip,
		// so no sound finds a null.
		foreach (FieldInfo field in typeof(SoundManager).GetFields())
		{
			if (field.FieldType == typeof(AudioSource))
			{
				GameObject source = Make(field.Name, sound);
				source.SetActive(true);
				field.SetValue(soundManager, source.AddComponent<AudioSource>());
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(soundManager, new AudioClip(field.Name, 3));
			}
			else if (field.FieldType == typeof(AudioClip[]))
			{
				// A track for each of the six maps, an opening clip for each of the five characters.
				int count = field.Name == "backgroundMusics" ? 6 : field.Name == "startingClips" ? 5 : 2;
				field.SetValue(soundManager, Enumerable.Range(1, count).Select(i => new AudioClip(field.Name + i, 3)).ToArray());
			}
		}
		sound.SetActive(true);

		GameObject spider = new GameObject("Spider");
		spider.AddComponent<Animation>();
		spider.AddComponent<SpiderScript>();

		GameObject train = new GameObject("Train");
		train.tag = "Train";
		train.AddComponent<VehicleScript>();
		new GameObject("TrainEnd").AddComponent<TrainEndScript>().checkTag = "Train";

		GameObject truck = new GameObject("Truck");
		truck.AddComponent<hoMove>();
		// The truck's trigger collider and rigidbody are what the end's trigger and the fall act
		// on.
		truck.AddComponent<Collider>().isTrigger = true;
		truck.AddComponent<Rigidbody>();
		GameObject truckEnd = new GameObject("TruckEnd");
		truckEnd.AddComponent<Collider>().isTrigger = true;
		truckEnd.AddComponent<VehicleEndScript>();
	}
}
