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
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected World()
	{
		Host.Reset();
		PlayerPrefs.path = null;
		Controller.totalScore = 0;
		Controller.killingsScore = 0;
		KTGameCenter.SharedCenter().achievements.Clear();
		KTInApp.SharedController().productIds = new string[0];
		Application.levelLoaded += AddAnchor;
		AddAnchor(string.Empty);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Application.levelLoaded -= AddAnchor;
		Console.SetOut(console);
	}

	protected string Output { get { return output.ToString(); } }

	static void AddAnchor(string scene)
	{
		new GameObject("CenterAnchor").tag = "CenterAnchor";
	}

	/// <summary>The first scene's Controller, its fields set before Awake as the scene sets them.</summary>
	protected static Controller StartController(bool isProVersion = false, bool isAmazon = false)
	{
		GameObject obj = new GameObject("Controller");
		obj.SetActive(false);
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
		Button(name).SendMessage("OnClick");
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
	}

	protected static Window.WindowType? OpenWindow()
	{
		GameObject window = GameObject.FindWithTag("Window");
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
		GameObject obj = new GameObject("MainMenu");
		obj.SetActive(false);
		MainMenuScript menu = obj.AddComponent<MainMenuScript>();
		menu.energyLabel = Label(obj);
		menu.rankLabel = Label(obj);
		menu.proPopup = new GameObject("ProPopup");
		menu.proPopup.SetActive(false);
		obj.SetActive(true);
		return menu;
	}

	protected static GameController Game()
	{
		GameObject obj = new GameObject("GameController");
		obj.SetActive(false);
		GameController game = obj.AddComponent<GameController>();
		game.energyLabel = Label(obj);
		game.loadingLabel = Label(obj);
		game.loadingLabel.gameObject.SetActive(false);
		game.gameOverBox = new GameObject("GameOverBox");
		game.gameOverBox.SetActive(false);
		game.pausePanel = new GameObject("PausePanel");
		game.pausePanel.SetActive(false);
		obj.SetActive(true);
		return game;
	}

	/// <summary>Sets the saved refill clock back, through Controller's own SaveValue.</summary>
	protected static void SetClockBack(Controller controller, int seconds)
	{
		int now = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
		string key = (string)typeof(Controller).GetField("lastTimeKey", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
		typeof(Controller).GetMethod("SaveValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, new object[] { key, now - seconds });
	}
}
