/*
 * Gives every test a fresh world and helpers that build the game's objects as scenes do. The
 * constructor clears Host, the prefs path, the Controller's static scores, the achievement list
 * and the store's products. It also hooks an anchor onto each scene load and captures the console;
 * Dispose unhooks the anchor and restores the console. The helpers add a component to an inactive
 * object, fill its fields, then activate it.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, with prefs in memory only, and reads what the scripts
/// and the stand-ins print. Every scene load brings an object tagged CenterAnchor.
/// </summary>
public abstract class World : IDisposable
{
	/// <summary>
	/// Collects everything printed during the test, read back through Output.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// The real console, kept so that Dispose can put it back.
	/// </summary>
	readonly TextWriter console = Console.Out;

	protected World()
	{
		Host.Reset();
		PlayerPrefs.path = null;
		// Without this, these static scores would carry one test's points into the next.
		Controller.totalScore = 0;
		Controller.killingsScore = 0;
		KTGameCenter.SharedCenter().achievements.Clear();
		KTInApp.SharedController().productIds = new string[0];
		// Subscribing covers later loads, and the direct call gives the starting world its anchor
		// too.
		Application.levelLoaded += AddAnchor;
		AddAnchor(string.Empty);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		// Application's event is static, so without this each finished test would keep adding
		// anchors on later loads.
		Application.levelLoaded -= AddAnchor;
		Console.SetOut(console);
	}

	protected string Output { get { return output.ToString(); } }

	static void AddAnchor(string scene)
	{
		new GameObject("CenterAnchor").tag = "CenterAnchor";
	}

	/// <summary>An inactive object, so its fields are set before Awake as a scene sets them.</summary>
	protected static GameObject Inactive(string name)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}

	/// <summary>The first scene's Controller.</summary>
	protected static Controller StartController(bool isProVersion = false, bool isAmazon = false)
	{
		GameObject obj = Inactive("Controller");
		Controller controller = obj.AddComponent<Controller>();
		controller.isProVersion = isProVersion;
		controller.isAmazon = isAmazon;
		controller.androidHighScore = "highScoreBoard";
		controller.freeEnergyRefillId = "energy.free";
		controller.proEnergyRefillId = "energy.pro";
		controller.source = obj.AddComponent<AudioSource>();
		controller.listener = obj.AddComponent<AudioListener>();
		obj.SetActive(true);
		return controller;
	}

	protected static GameObject Button(string name)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<TapHandler>();
		return button;
	}

	protected static void Click(string name)
	{
		// Each click makes a new object, so clicking the same name twice leaves two buttons in the
		// world.
		Button(name).SendMessage("OnClick");
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
	}

	protected static Window.WindowType? OpenWindow()
	{
		GameObject window = GameObject.FindWithTag("Window");
		// Unity's bool conversion on the found object gives null when no window is open.
		return window ? window.GetComponent<Window>().type : (Window.WindowType?)null;
	}

	protected static UILabel Label(GameObject parent)
	{
		GameObject obj = new GameObject("Label");
		obj.transform.parent = parent.transform;
		return obj.AddComponent<UILabel>();
	}

	protected static MainMenuScript MainMenu()
	{
		GameObject obj = Inactive("MainMenu");
		MainMenuScript menu = obj.AddComponent<MainMenuScript>();
		menu.energyLabel = Label(obj);
		menu.rankLabel = Label(obj);
		menu.proPopup = Inactive("ProPopup");
		obj.SetActive(true);
		return menu;
	}

	protected static GameController Game()
	{
		GameObject obj = Inactive("GameController");
		GameController game = obj.AddComponent<GameController>();
		game.energyLabel = Label(obj);
		game.loadingLabel = Label(obj);
		game.loadingLabel.gameObject.SetActive(false);
		game.gameOverBox = Inactive("GameOverBox");
		game.pausePanel = Inactive("PausePanel");
		obj.SetActive(true);
		return game;
	}

	/// <summary>Sets the saved refill clock back, through Controller's own SaveValue.</summary>
	protected static void SetClockBack(Controller controller, int seconds)
	{
		// Unix seconds in UTC. Saving now - seconds makes that many seconds look elapsed; for
		// example, 1000 stores now - 1000.
		int now = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
		// lastTimeKey is private, so its value is read from this controller by reflection.
		string key = (string)typeof(Controller).GetField("lastTimeKey", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
		typeof(Controller).GetMethod("SaveValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, new object[] { key, now - seconds });
	}
}
