/*
 * Clicks TapHandler buttons by name and checks the scene each one loads, the windows it opens and
 * what it changes on the Controller. World.Click makes a fresh object named as the button and
 * sends it OnClick, so the name alone picks the action. A refused click leaves
 * Application.loadedLevelName as it was, empty in a fresh world.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TapHandlerTests : World
{
	/// <summary>
	/// Adds a child sprite to the button whose atlas sits on an object with the given name, which
	/// is the name the test reads back.
	/// </summary>
	static UISprite Sprite(GameObject button, string atlas)
	{
		GameObject obj = new GameObject("Sprite");
		obj.transform.parent = button.transform;
		UISprite sprite = obj.AddComponent<UISprite>();
		sprite.atlas = new GameObject(atlas).AddComponent<UIAtlas>();
		return sprite;
	}

	[Fact]
	public void ButtonsScaleAndTheirRockSpritesTakeTheSoilAtlas()
	{
		GameObject play = Button("PlayButton");
		UISprite rock = Sprite(play, "Mobile Cartoon Rock");
		UISprite other = Sprite(play, "Other");
		GameObject scene = Button("Scene1Button");
		// After Host.Run(0), PlayButton has a scale effect and Scene1Button has none. Only the
		// sprite on the rock atlas has moved to the soil atlas.
		Host.Run(0);

		Assert.True(play.GetComponent<UIButtonScale>());
		Assert.False(scene.GetComponent<UIButtonScale>());
		Assert.Equal("Mobile Cartoon Soil", rock.atlas.name);
		Assert.Equal("Other", other.atlas.name);
	}

	[Fact]
	public void NavigationButtonsLoadTheirScenes()
	{
		Controller controller = StartController();
		Click("PlayButton");
		Assert.Equal("SelectCharacterScene", Application.loadedLevelName);
		Click("Dino1Button");
		Assert.Equal("SelectModeScene", Application.loadedLevelName);
		// Missions and Maps set or clear isMissions and lead to different map screens.
		Click("MissionsButton");
		Assert.True(controller.isMissions);
		Assert.Equal("MapSelectScene2", Application.loadedLevelName);
		Click("MapsButton");
		Assert.False(controller.isMissions);
		Assert.Equal("MapSelectScene", Application.loadedLevelName);
		Click("BackButton2");
		Assert.Equal("MapsScene", Application.loadedLevelName);
		Click("ProfileButton");
		Assert.Equal("ProfileScene", Application.loadedLevelName);

		Load("GamePlayScene1");
		Game();
		// HomeButton carries the round's static totalScore of 30 into the saved total before going
		// home.
		Controller.totalScore = 30;
		Click("HomeButton");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.Equal(30, controller.GetTotalScore());
	}

	/// <summary>
	/// Each row pairs a scene with the scene its BackButton returns to; both map screens return to
	/// SelectModeScene.
	/// </summary>
	[Theory]
	[InlineData("ProfileScene", "MainMenuScene")]
	[InlineData("SelectCharacterScene", "MainMenuScene")]
	[InlineData("SelectModeScene", "SelectCharacterScene")]
	[InlineData("MapSelectScene", "SelectModeScene")]
	[InlineData("MapSelectScene2", "SelectModeScene")]
	[InlineData("MissionSelectScene", "MapSelectScene2")]
	[InlineData("MapsScene", "MainMenuScene")]
	public void BackGoesToTheSceneBefore(string scene, string before)
	{
		StartController();
		Load(scene);
		Click("BackButton");
		Assert.Equal(before, Application.loadedLevelName);
	}

	[Fact]
	public void CharactersOpenAtTheirLevelsOrWithPro()
	{
		Controller controller = StartController();
		// 4000 points open character 2 but not 3, whose click opens the low-level window. While
		// that window is open, a click on character 2 loads nothing. With isProVersion set,
		// character 5 is chosen without the points.
		controller.SetTotalScore(4000);

		Click("Dino3Button");
		Assert.Equal(Window.WindowType.kLowDinoLevel, OpenWindow());
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Click("Dino2Button");
		Assert.Equal(string.Empty, Application.loadedLevelName);
		GameObject.FindWithTag("Window").SendMessage("OnClick");
		Click("Dino2Button");
		Assert.Equal("SelectModeScene", Application.loadedLevelName);
		Assert.Equal(2, controller.dinoNumber);

		controller.isProVersion = true;
		Click("Dino5Button");
		Assert.Equal(5, controller.dinoNumber);
	}

	[Fact]
	public void AMapSpendsEnergyAndLoadsItsGameOrOpensTheLowEnergyWindow()
	{
		Controller controller = StartController();
		// Entering map 1 costs one energy, 8 to 7, and turns off the Controller's audio source and
		// listener. With 0 energy the low-energy window opens instead.
		Click("Scene1Button");
		Assert.Equal("GamePlayScene1", Application.loadedLevelName);
		Assert.Equal(7, controller.GetEnergyCount());
		Assert.False(controller.source.enabled);
		Assert.False(controller.listener.enabled);

		controller.SetCustomEnergy(0);
		Click("Scene1Button");
		Assert.Equal(Window.WindowType.kLessEnergy, OpenWindow());
	}

	/// <summary>
	/// In free play, 10000 points open map 2 but not map 3, 4 watched videos open map 4, and pro
	/// opens map 5. In missions mode, the open maps lead to MissionSelectScene, 70000 points still
	/// leave map 5 shut, and map 1 is open at 0.
	/// </summary>
	[Theory]
	[InlineData(false, 10000, 0, false, 2, "GamePlayScene2")]
	[InlineData(false, 10000, 0, false, 3, "")]
	[InlineData(false, 0, 4, false, 4, "GamePlayScene4")]
	[InlineData(false, 0, 0, true, 5, "GamePlayScene5")]
	[InlineData(true, 10000, 0, false, 2, "MissionSelectScene")]
	[InlineData(true, 70000, 0, false, 5, "")]
	[InlineData(true, 0, 0, false, 1, "MissionSelectScene")]
	public void MapsOpenByLevelWatchedVideoOrPro(bool isMissions, int totalScore, int video, bool isProVersion, int map, string scene)
	{
		Controller controller = StartController(isProVersion);
		controller.SetTotalScore(totalScore);
		controller.SetVideoWatched(video);
		controller.isMissions = isMissions;

		Click("Scene" + map + "Button");

		Assert.Equal(scene, Application.loadedLevelName);
		// envNumber takes the clicked map even when the map stays shut.
		Assert.Equal(map, controller.envNumber);
	}

	[Fact]
	public void OnlyUnlockedMissionsSpendEnergyAndLoadTheirMap()
	{
		Controller controller = StartController();
		controller.envNumber = 3;

		// A locked mission loads nothing and keeps the energy at 8. Once unlocked, it spends one
		// energy and loads the current map's scene.
		Click("MissionButton2");
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Assert.Equal(8, controller.GetEnergyCount());

		controller.UnlockMission(2);
		Click("MissionButton2");
		Assert.Equal("GamePlayScene3", Application.loadedLevelName);
		Assert.Equal(2, controller.missionNumber);
		Assert.Equal(7, controller.GetEnergyCount());
	}

	[Fact]
	public void PauseResumeRestartAndTreesInAGame()
	{
		Controller controller = StartController();
		Load("GamePlayScene1");
		GameController game = Game();

		// Pause stops time and shows the panel, and Resume undoes both. With the game-over box up,
		// Pause does nothing.
		Click("PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.pausePanel.activeSelf);
		Click("ResumeButton");
		Assert.Equal(1, Time.timeScale);
		Assert.False(game.pausePanel.activeSelf);
		game.gameOverBox.SetActive(true);
		Click("PauseButton");
		Assert.Equal(1, Time.timeScale);

		// Restart spends one energy, keeps the round's 20 points, counts the restart and reloads
		// the same scene. Trees starts mission 1 on map 3.
		Controller.totalScore = 20;
		Click("RestartButton");
		Assert.Equal(7, controller.GetEnergyCount());
		Assert.Equal(20, controller.GetTotalScore());
		Assert.Equal(1, controller.GetRestartCount());
		Assert.Equal("GamePlayScene1", Application.loadedLevelName);

		Click("TreesButton");
		Assert.Equal(1, controller.missionNumber);
		Assert.Equal("GamePlayScene3", Application.loadedLevelName);
	}

	[Fact]
	public void AnAndroidInterstitialShowsOnEverySecondRestart()
	{
		StartController();
		Application.platform = RuntimePlatform.Android;
		Load("GamePlayScene1");

		// Each restart reloads the scene, so a new GameController is made before each click. Only
		// the second restart shows an interstitial.
		Game();
		Click("RestartButton");
		Assert.DoesNotContain("ad: interstitial", Output);
		Game();
		Click("RestartButton");
		Assert.Contains("ad: interstitial", Output);
	}

	[Fact]
	public void WindowsOpenAndBlockEveryClickWhileOpen()
	{
		StartController();
		// While the energy window is open, a Play click loads nothing; the loading group blocks
		// clicks the same way.
		Click("EnergyButton2");
		Assert.Equal(Window.WindowType.kEnergy, OpenWindow());
		Click("PlayButton");
		Assert.Equal(string.Empty, Application.loadedLevelName);

		GameObject.FindWithTag("Window").SendMessage("OnClick");
		Click("RateButton");
		Assert.Equal(Window.WindowType.kReview, OpenWindow());
		GameObject.FindWithTag("Window").SendMessage("OnClick");

		Object.Instantiate(Resources.Load("LoadingGroup"));
		Click("PlayButton");
		Assert.Equal(string.Empty, Application.loadedLevelName);
	}

	[Fact]
	public void ServiceButtonsReachTheirPlugins()
	{
		Controller controller = StartController();
		// Off iPhone the leaderboard click shows nothing; on iPhone it does. The three more-games
		// buttons print two more-apps lines between them.
		Click("LeaderboardButton");
		Assert.DoesNotContain("show leaderboard", Output);

		Application.platform = RuntimePlatform.IPhonePlayer;
		Click("LeaderboardButton");
		Click("AchievementsButton");
		Click("ShareButton");
		Click("MoreGamesButton");
		Click("MoreGamesGameOver");
		Click("MoreGamesPause");
		Assert.Contains("show leaderboard", Output);
		Assert.Contains("show achievements", Output);
		Assert.Contains("share: Come grow your Dog.", Output);
		Assert.Equal(2, Output.Split('\n').Count(line => line.StartsWith("ad: more apps")));
		Assert.Contains("ad: interstitial", Output);

		MainMenuScript menu = MainMenu();
		Click("GoProButton");
		Assert.True(menu.proPopup.activeSelf);

		GameObject profile = new GameObject("Profile");
		profile.AddComponent<Animation>();
		profile.AddComponent<ProfileScript>().animationNames = new[] { "idle", "walk", "attack", "roar" };
		// Anim3Button plays the third name in animationNames, attack.
		Click("Anim3Button");
		Assert.Contains("Profile plays animation attack", Output);

		GameObject toggle = Button("RiderToggle");
		// The toggle passes its value, true here, to the Controller's rider flag.
		toggle.AddComponent<UIToggle>().value = true;
		toggle.SendMessage("OnClick");
		Assert.True(controller.GetRiderValue());
	}
}
