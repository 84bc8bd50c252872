/*
 * Checks the Controller that persists across scenes: energy, scores, achievements, missions,
 * stars, levels, videos, purchases, ad windows and game-services callbacks. Each test builds a
 * fresh Controller with StartController. It then calls the Controller's methods, sends it messages
 * by name or clicks TapHandler buttons. The effects are read back from its getters, from the
 * captured console Output, and from the KTInApp and KTGameCenter singletons, which World clears
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ControllerTests : World
{
	/// <summary>
	/// Free builds expect a 480-second refill period and the free product. Builds with isProVersion
	/// or isAmazon set, either alone, expect 360 seconds and the pro product, which is the only id
	/// handed to the store.
	/// </summary>
	[Theory]
	[InlineData(false, false, 480, "energy.free")]
	[InlineData(true, false, 360, "energy.pro")]
	[InlineData(false, true, 360, "energy.pro")]
	public void StartUpKeepsTheFirstControllerAndHandsItsProductToTheStore(bool isProVersion, bool isAmazon, int refillTime, string product)
	{
		Controller first = StartController(isProVersion, isAmazon);
		Controller copy = StartController(isProVersion, isAmazon);
		Host.Run(1.1f);

		Assert.Same(first, Controller.SharedController());
		// With Unity object equality, a destroyed duplicate's gameObject compares equal to null.
		// The implicit bool of the first controller stays true after the scene load.
		Assert.True(copy.gameObject == null);
		Assert.Equal(refillTime, first.refillTime);
		Assert.Equal(Controller.energyRefillId, product);
		Assert.Contains("authenticate play services", Output);
		Assert.Equal(new[] { product }, KTInApp.SharedController().productIds);
		Load("MainMenuScene");
		Assert.True(first);
	}

	[Fact]
	public void EnergyIsSpentSetAndRefilledOnTheScreenShown()
	{
		Controller controller = StartController();
		Load("MainMenuScene");
		MainMenuScript menu = MainMenu();

		// Energy starts at 8; spending one leaves 7 and schedules a one-unit refill notification.
		Assert.Equal(8, controller.GetEnergyCount());
		Assert.True(controller.DecreaseEnergy());
		Assert.Equal(7, controller.GetEnergyCount());
		Assert.Contains("add notification for energyRefill= 1", Output);

		// Asking for 20 still shows the cap of 8 on the label; at 0, spending fails and the count
		// stays at 0.
		controller.SetCustomEnergy(20);
		Assert.Equal("8", menu.energyLabel.text);
		controller.SetCustomEnergy(0);
		Assert.False(controller.DecreaseEnergy());
		Assert.Equal(0, controller.GetEnergyCount());

		Load("GamePlayScene1");
		GameController game = Game();
		controller.gameObject.SendMessage("SetFullEnergy");
		Assert.Equal("8", game.energyLabel.text);
	}

	[Fact]
	public void EnergyRefillsOneUnitPerFullPeriodUpToTheCap()
	{
		Controller controller = StartController();
		// From 3 units, 1000 seconds hold two whole 480-second periods (960), so 3 + 2 = 5, and
		// reading again adds nothing more.
		controller.SetCustomEnergy(3);
		SetClockBack(controller, 1000);
		// The upper bound allows one second to tick over between saving the clock and reading it.
		Assert.InRange(controller.GetTimeDiff(), 1000, 1001);
		Assert.Equal(5, controller.GetEnergyCount());
		Assert.Equal(5, controller.GetEnergyCount());

		// 479 seconds is one short of a period, so nothing is added.
		SetClockBack(controller, 479);
		Assert.Equal(5, controller.GetEnergyCount());

		// 2400 seconds are five periods: 5 + 5 = 10, held to the cap of 8.
		SetClockBack(controller, 480 * 5);
		controller.UpdateEnergy();
		Assert.Equal(8, controller.GetEnergyCount());
	}

	[Fact]
	public void ScoresAddUpIntoTheLevel()
	{
		Controller controller = StartController();

		// SetHighScore accepts only a higher value and reports that in its result; SetScore leaves
		// the high score alone.
		Assert.True(controller.SetHighScore(50));
		Assert.False(controller.SetHighScore(40));
		Assert.Equal(50, controller.GetHighScore());
		Assert.True(controller.SetScore(7));
		Assert.Equal(7, controller.GetScore());
		Assert.Equal(50, controller.GetHighScore());

		Assert.Equal(1, controller.GetLevel());
		// SetTotalScore adds: 1500 twice makes 3000, which is expected to be level 4, where 0 is
		// level 1.
		controller.SetTotalScore(1500);
		controller.SetTotalScore(1500);
		Assert.Equal(3000, controller.GetTotalScore());
		Assert.Equal(4, controller.GetLevel());

		controller.SetTotalKills(3);
		controller.SetTotalKills(4);
		Assert.Equal(7, controller.GetTotalKills());
		// Kills add up (3 + 4 = 7). From a fresh start, passing 0 gives 1 rainmaker and passing 4
		// gives 5 snowmen, one above what is passed.
		controller.SetTotalRainmaker(controller.GetTotalRainmaker());
		controller.SetTotalSnowman(4);
		Assert.Equal(1, controller.GetTotalRainmaker());
		Assert.Equal(5, controller.GetTotalSnowman());
	}

	[Fact]
	public void ScoreAchievementsAreSentOnReachingThemAndLevelOnesAtTheirLevel()
	{
		Controller controller = StartController();
		List<string> sent = KTGameCenter.SharedCenter().achievements;

		// 9000 points send only the level-10 achievement. 43000 more make 52000 and send only the
		// 50000-point one. 1001 more reach 53001, which crosses nothing new.
		controller.SetTotalScore(9000);
		Assert.Equal(new[] { "grp.com.dinosaur.simulator.unlimited.level10" }, sent);
		sent.Clear();
		controller.SetTotalScore(43000);
		Assert.Equal(new[] { "grp.com.dinosaur.simulator.unlimited.50000points" }, sent);
		sent.Clear();
		controller.SetTotalScore(1001);
		Assert.Empty(sent);
	}

	[Fact]
	public void KillAchievementsFollowTheNewTotal()
	{
		Controller controller = StartController();
		List<string> sent = KTGameCenter.SharedCenter().achievements;

		// 999 kills send nothing; one more makes 1000 and sends the first kill achievement; 1000
		// more make 2000 and append the next one.
		controller.SetTotalKills(999);
		Assert.Empty(sent);
		controller.SetTotalKills(1);
		Assert.Equal(new[] { "grp.com.dinosaur.simulator.unlimited.1000kills" }, sent);
		controller.SetTotalKills(1000);
		Assert.Equal("grp.com.dinosaur.simulator.unlimited.2000kills", sent[1]);
	}

	[Fact]
	public void MissionsUnlockPerMap()
	{
		Controller controller = StartController();
		controller.envNumber = 3;
		controller.missionNumber = 4;

		// Mission 1 is open from the start, and unlocks are kept per map: mission 4 opened on map
		// 3 stays shut on map 4.
		Assert.True(controller.IsMissionUnlocked(1));
		Assert.False(controller.IsMissionUnlocked(4));
		controller.UnlockMission(4);
		Assert.True(controller.IsMissionUnlocked(4));
		controller.envNumber = 4;
		Assert.False(controller.IsMissionUnlocked(4));

		controller.envNumber = 1;
		controller.missionNumber = 7;
		Assert.Equal(1000, controller.GetMissionCount());
		Assert.Equal("Big Score\nScore 1000 Points", controller.GetMissionInfo());
		Assert.Equal(120, controller.GetMissionTime());
	}

	[Fact]
	public void StarsKeepOnlyAResultAtLeastAsGood()
	{
		Controller controller = StartController();
		controller.envNumber = 3;
		controller.missionNumber = 4;

		// Stars follow the current map and mission. A lower result leaves 2, a higher one raises
		// it to 3, and mission 5 keeps its own 0.
		Assert.Equal(0, controller.GetStars(4));
		controller.SetStars(2);
		Assert.Equal(2, controller.GetStars(4));
		controller.SetStars(1);
		Assert.Equal(2, controller.GetStars(4));
		controller.SetStars(3);
		Assert.Equal(3, controller.GetStars(4));
		Assert.Equal(0, controller.GetStars(5));
	}

	[Fact]
	public void LevelsUnlockAndTheRiderIsKept()
	{
		Controller controller = StartController();

		// Unlocking level 3 opens no lower level, not even level 1.
		controller.UnlockLevel(3);
		Assert.True(controller.IsLevelUnlocked(3));
		Assert.False(controller.IsLevelUnlocked(2));
		Assert.False(controller.IsLevelUnlocked(1));

		controller.SetRiderValue(true);
		Assert.True(controller.GetRiderValue());
		controller.SetRiderValue(false);
		Assert.False(controller.GetRiderValue());
	}

	[Fact]
	public void AVideoButtonMarksItsVideoWatched()
	{
		Controller controller = StartController();

		Click("Video3Button");

		Assert.True(controller.isVideoWatched(3));
		Assert.False(controller.isVideoWatched(2));
		Assert.Contains("ad: rewarded video watched", Output);
	}

	[Fact]
	public void PurchasesGoToTheStoreWhichAnswersUnpaidAndCompletedOnesReloadTheMenu()
	{
		Controller controller = StartController();
		Host.Run(1.1f);
		controller.PurchaseEnergy();
		Assert.Contains("purchase id= energy.free", Output);

		// On iPhone the store answers that the product was not paid, and the energy stays at 2.
		// Before that, the request only logged the free id.
		Application.platform = RuntimePlatform.IPhonePlayer;
		controller.SetCustomEnergy(2);
		controller.PurchaseEnergy();
		Assert.Contains("store: energy.free not paid", Output);
		Assert.Equal(2, controller.GetEnergyCount());

		Load("MainMenuScene");
		// The marker made after the menu loads is gone once purchase 1 completes, so completing it
		// reloads the menu.
		GameObject marker = new GameObject("Marker");
		controller.gameObject.SendMessage("CompletePurchase", 1);
		Assert.True(controller.IsUnlimitedDynamitePurchased());
		Assert.False(controller.IsUnlimitedTimePurchased());
		Assert.True(marker == null);
		controller.gameObject.SendMessage("CompletePurchase", 2);
		Assert.True(controller.IsUnlimitedTimePurchased());
	}

	[Fact]
	public void CountersAndTheVideoOfferOnEveryThirdCheck()
	{
		Controller controller = StartController();
		controller.UpdateGamePlayCount();
		controller.UpdateGamePlayCount();
		controller.UpdateRestartCount();
		Assert.Equal(2, controller.GetGamePlayCount());
		Assert.Equal(1, controller.GetRestartCount());

		// There are four checks, each followed by half a second and by closing any open window.
		// The video offer shows on checks 1 and 4 only.
		List<Window.WindowType?> shown = new List<Window.WindowType?>();
		for (int check = 0; check < 4; check++)
		{
			controller.CheckForChartboostVideo();
			Host.Run(0.5f);
			shown.Add(OpenWindow());
			if (OpenWindow() != null)
			{
				GameObject.FindWithTag("Window").SendMessage("OnClick");
			}
		}
		Assert.Equal(new Window.WindowType?[] { Window.WindowType.kVideoAd, null, null, Window.WindowType.kVideoAd }, shown);
		Assert.Contains("ad: interstitial", Output);

		controller.CreateWindow(Window.WindowType.kReview, 2);
		Assert.Equal(Window.WindowType.kReview, OpenWindow());
		controller.StartGamePlay(2);
		Assert.Equal("GamePlayScene2", Application.loadedLevelName);
	}

	[Fact]
	public void GameServicesEventsAreLogged()
	{
		Controller controller = StartController();

		controller.gameObject.SendMessage("authenticationSucceededEvent", "player");
		controller.gameObject.SendMessage("authenticationFailedEvent", "Unknown error");
		// The dictionary entry prints as [score, 42] through KeyValuePair's ToString.
		Dictionary<string, object> report = new Dictionary<string, object> { { "score", 42 } };
		controller.gameObject.SendMessage("submitScoreSucceededEvent", new object[] { "board", report });

		Assert.Equal("highScoreBoard", Controller.currentLeaderboardId);
		Assert.Contains("authenticationSucceededEvent: player", Output);
		Assert.Contains("authenticate after unknown error", Output);
		Assert.Contains("submitScoreSucceededEvent for leaderboard= board", Output);
		Assert.Contains("[score, 42]", Output);
	}
}
