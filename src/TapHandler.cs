/*
 * Handles NGUI button taps across menus and gameplay by switching on the tapped GameObject's name,
 * routing each one to a scene load, pause or resume, ads, Game Center views or an unlock check.
 * Start gives most buttons a UIButtonScale and moves child sprites from one atlas to another. The
 * unlock checks ask Controller for level, pro status, watched videos or unlocked missions.
 * DecreaseEnergy is called only when a gameplay scene is about to load or restart, and when it
 * returns false a low-energy Window prefab opens under the CenterAnchor object. Renaming a button
 * in a scene changes which branch it takes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TapHandler : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// An existing UIButtonScale is kept; the energy and scene-selection buttons named here
		// never get one added.
		if(!gameObject.GetComponent<UIButtonScale>()){

			if(!transform.name.Equals("EnergyButton2") && !transform.name.Equals("Scene1Button") && !transform.name.Equals("Scene2Button") && !transform.name.Equals("Scene3Button") && !transform.name.Equals("Scene4Button") && !transform.name.Equals("Scene5Button")){
				gameObject.AddComponent<UIButtonScale>();
			}
		}

		// Any child sprite using the atlas named Mobile Cartoon Rock is switched to Mobile Cartoon
		// Soil, loaded once from Resources before the loop.
		UISprite[] sprites = transform.GetComponentsInChildren<UISprite>();
		UIAtlas atlasSoil = Resources.Load("Mobile Cartoon Soil", typeof(UIAtlas)) as UIAtlas;

		foreach (UISprite sprite in sprites) {

			if(sprite.atlas.name.Equals("Mobile Cartoon Rock")){
				sprite.atlas = atlasSoil;
			}
		}
	}

	void OnEnable() {
		StartCoroutine(RegisterForAlertView());
	}
	
	void OnDisable() {
	}

	IEnumerator RegisterForAlertView() {
		yield return new WaitForSeconds(0.5f);
	}
	
	void OpenRateURLiOS(){
		// The app-store link form depends on the iOS version Controller reports: 7.0 and later get
		// the first form.
		if(Controller.SharedController().iOSVersion >= 7.0f){
			Application.OpenURL("itms-apps://itunes.apple.com/app/id" + Controller.iosAppId);
		}else{
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + Controller.iosAppId);
		}
	}
	
	void OnClick () {
		// While any object tagged LoadingGroup or Window exists, every tap handled here is
		// ignored.
		if(GameObject.FindWithTag("LoadingGroup") || GameObject.FindWithTag("Window")){
			return;
		}
		
		// The switch key is the GameObject name, so each case label must match a name in the scene
		// exactly.
		switch(transform.name){
		
		case "MapsButton":
			Controller.SharedController().isMissions = false;
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MapSelectScene");
			break;
		case "MissionsButton":
			Controller.SharedController().isMissions = true;
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MapSelectScene2");
			break;
		case "BackButton":
			Resources.UnloadUnusedAssets();
			// From ProfileScene, or from a scene not listed, Back goes to the main menu.
			string level = "MainMenuScene";
			// Back goes one step up the menu chain, for example MissionSelectScene to
			// MapSelectScene2 to SelectModeScene to SelectCharacterScene; only the step from
			// SelectModeScene shows a loading group.
			switch(Application.loadedLevelName){
			case "ProfileScene":
				break;
			case "SelectModeScene":
				CreateLoadingGroup();
				level = "SelectCharacterScene";
				break;
			case "MapSelectScene2":
				level = "SelectModeScene";
				break;
			case "MapSelectScene":
				level = "SelectModeScene";
				break;
			case "MissionSelectScene":
				level = "MapSelectScene2";
				break;
			case "SelectCharacterScene":
				level = "MainMenuScene";
				break;
			}
			Application.LoadLevelAsync(level);
			break;
		case "BackButton2":
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MapsScene");
			break;
		case "RestartButton":
			// Restart costs energy. While loading is already under way, the method returns
			// before any energy is taken and no new load starts.
			if(GameController.SharedController().loadingLabel.gameObject.activeSelf){
				return;
			}
			// When DecreaseEnergy returns false there is no restart: the low-energy window opens
			// and the scene stays.
			if(!Controller.SharedController().DecreaseEnergy()){
				LaunchLowEnergyWindow();
			}else{
				if(Controller.SharedController().IsUnlimitedTimePurchased() || Controller.SharedController().isProVersion){
					GameController.SharedController().CalculateAndSubmitScore();
				}
				// PauseButton sets timeScale to 0, and the value carries over into the reloaded
				// scene, so it is reset here first.
				Time.timeScale = 1;
				
				CreateLoadingGroup();
				if(GameController.SharedController()){
					GameController.SharedController().CalculateAndSubmitScore();
				}

				if(Controller.SharedController()){
					Controller.SharedController().UpdateRestartCount();
					int restartCount = Controller.SharedController().GetRestartCount();
					
					// On Android, Chartboost is shown on every second restart: counts 2, 4 and 6
					// show it, while 1 and 3 do not.
					if((restartCount > 0) && (restartCount % 2) == 0){
						if(Application.platform == RuntimePlatform.Android){
							AdManager.SharedController().ShowChartboost(false);
						}
					}
				}
				
				
				// Reloads the scene now running by its own name, which restarts the level.
				Application.LoadLevelAsync(Application.loadedLevelName);
			}
			break;
		case "LeaderboardButton":
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				KTGameCenter.SharedCenter().ShowLeaderboard(null);
			}
			break;
		case "AchievementsButton":
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				KTGameCenter.SharedCenter().ShowAchievements();
			}
			break;
		case "RiderToggle":
			UIToggle toggle = gameObject.GetComponent<UIToggle>();
			print("value= " + toggle.value);
			Controller.SharedController().SetRiderValue(toggle.value);
			break;
		case "TreesButton":
			Controller.SharedController().missionNumber = 1;
			Controller.SharedController().StartGamePlay(3);
			break;
		case "MoreGamesButton":
			AdManager.SharedController().ShowChartboostMoreApps();
			break;
		case "EnergyButton1":
			LaunchEnergyWindow();
			break;
		case "EnergyButton2":
			LaunchEnergyWindow();
			break;
		case "PauseButton":
			// Pause is ignored while loading or while the game-over box shows. It acts only at
			// timeScale 1, and Resume acts only at 0, so repeated taps cannot toggle twice.
			if(GameController.SharedController().loadingLabel.gameObject.activeSelf || GameController.SharedController().gameOverBox.activeSelf){
				return;
			}
			if(Time.timeScale == 1){
				Time.timeScale = 0;
				GameController.SharedController().pausePanel.SetActive(true);
			}
			break;
		case "ResumeButton":
			if(Time.timeScale == 0){
				Time.timeScale = 1;
				GameController.SharedController().pausePanel.SetActive(false);
			}
			break;
			
		case "GoProButton":
			// Needs a MainMenu object carrying MainMenuScript in the loaded scene; the Anim
			// buttons below likewise need a Profile object with ProfileScript.
			GameObject goPro = GameObject.Find("MainMenu");
			goPro.GetComponent<MainMenuScript>().ShowProPopup();
			break;
			
		case "ProfileButton":
			CreateLoadingGroup();
			Resources.UnloadUnusedAssets();
			Application.LoadLevelAsync("ProfileScene");
			
			break;
		case "Anim1Button":
			GameObject anim1 = GameObject.Find("Profile");
			anim1.GetComponent<ProfileScript>().Anim1Pressed();
			break;
		case "Anim2Button":
			GameObject anim2 = GameObject.Find("Profile");
			anim2.GetComponent<ProfileScript>().Anim2Pressed();
			break;
		case "Anim3Button":
			GameObject anim3 = GameObject.Find("Profile");
			anim3.GetComponent<ProfileScript>().Anim3Pressed();
			break;
		case "Anim4Button":
			GameObject anim4 = GameObject.Find("Profile");
			anim4.GetComponent<ProfileScript>().Anim4Pressed();
			break;
			
		case "PlayButton":
			CreateLoadingGroup();
			Resources.UnloadUnusedAssets();
			Application.LoadLevelAsync("SelectCharacterScene");
			break;
		// Scene buttons store the environment number through CheckForGamePlay; mission buttons
		// later load GamePlayScene plus that number.
		case "Scene1Button":
			CheckForGamePlay(1);
			break;
		case "Scene3Button":
			CheckForGamePlay(3);
			break;
		case "Scene4Button":
			CheckForGamePlay(4);
			break;
		case "Scene2Button":
			CheckForGamePlay(2);
			break;
		case "Scene5Button":
			CheckForGamePlay(5);
			break;
		case "Scene6Button":
			CheckForGamePlay(6);
			break;
		case "HomeButton":
			CreateLoadingGroup();
			// The score is submitted before leaving, and timeScale is reset so the main menu does
			// not start paused.
			if(GameController.SharedController()){
				GameController.SharedController().CalculateAndSubmitScore();
			}
			Time.timeScale = 1;
			Resources.UnloadUnusedAssets();
			Application.LoadLevelAsync("MainMenuScene");
			break;
		case "MissionButton1":
			CheckForMission(1);
			break;
		case "MissionButton2":
			CheckForMission(2);
			break;
		case "MissionButton3":
			CheckForMission(3);
			break;
		case "MissionButton4":
			CheckForMission(4);
			break;
		case "MissionButton5":
			CheckForMission(5);
			break;
		case "MissionButton6":
			CheckForMission(6);
			break;
		case "MissionButton7":
			CheckForMission(7);
			break;
		case "MissionButton8":
			CheckForMission(8);
			break;
		case "MissionButton9":
			CheckForMission(9);
			break;
		case "MissionButton10":
			CheckForMission(10);
			break;
		case "MissionButton11":
			CheckForMission(11);
			break;
		case "MissionButton12":
			CheckForMission(12);
			break;
		case "RateButton":
			if(GameObject.FindWithTag("Window") == null){
				CreateWindow(Window.WindowType.kReview);
			}
			break;
		case "Dino1Button":
			CheckForDino(1);
			break;
		case "Dino2Button":
			CheckForDino(2);
			break;
		case "Dino3Button":
			CheckForDino(3);
			break;
		case "Dino4Button":
			CheckForDino(4);
			break;
		case "Dino5Button":
			CheckForDino(5);
			break;
		case "ShareButton":
			Share();
			break;
		case "Video2Button":
			ShowVideo(2);
			break;
		case "Video3Button":
			ShowVideo(3);
			break;
		case "Video4Button":
			ShowVideo(4);
			break;
		case "Video5Button":
			ShowVideo(5);
			break;
		case "MoreGamesGameOver":
			AdManager.SharedController().ShowChartboostMoreApps();
			break;
		case "MoreGamesPause":
			AdManager.SharedController().ShowChartboost(true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Stores on Controller which video button was tapped, then requests a Chartboost video.
	/// </summary>
	void ShowVideo(int num){
		Controller.SharedController().videoNumber = num;
		AdManager.SharedController().ShowChartboostVideo();
	}

	void Share(){
		// Sharing runs only on iPhone; on other platforms the tap does nothing.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			ShareController.SharedController().ShowView("Come grow your Dog. Check it out!  https://itunes.apple.com/us/app/monster-simulator/id" + Controller.iosAppId + "?ls=1&mt=8");
		}
	}

	/// <summary>
	/// Character 1 is always free; characters 2 to 5 unlock at player level 5, 10, 20 and 30, or
	/// with the pro version. At level 12, character 3 loads SelectModeScene while character 4 opens
	/// the low-level window. dinoNumber is stored before the check, so it stays set even when the
	/// character is locked.
	/// </summary>
	void CheckForDino(int num){
		Controller.SharedController().dinoNumber = num; 

		if(num == 1){
			Resources.UnloadUnusedAssets();
			Application.LoadLevelAsync("SelectModeScene");
			return;
		}

		if(Controller.SharedController()){
			bool shouldLock = true;
			int level = Controller.SharedController().GetLevel();

			if(num == 2 && level >= 5){
				shouldLock = false;
			}else if(num == 3 && level >= 10){
				shouldLock = false;
			}else if(num == 4 && level >= 20){
				shouldLock = false;
			}else if(num == 5 && level >= 30){
				shouldLock = false;
			}

			if(Controller.SharedController().isProVersion || !shouldLock){
				Controller.SharedController().dinoNumber = num; 
				Resources.UnloadUnusedAssets();
				Application.LoadLevelAsync("SelectModeScene");
			}else{
				LaunchLevelDinoWindow();
			}
		}else{
			LaunchLevelDinoWindow();
		}
	}

	/// <summary>
	/// Parented under the object tagged CenterAnchor and scaled to 360; if no such object exists,
	/// this throws.
	/// </summary>
	void CreateLoadingGroup(){
		GameObject obj = (GameObject)Instantiate(Resources.Load("LoadingGroup"));
		obj.transform.parent = GameObject.FindWithTag("CenterAnchor").transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = new Vector3(360, 360, 360);
	}

	/// <summary>
	/// Stores the environment first, so CheckForMission and SoundManager read it later. Each
	/// else-if also accepts a watched video for the requested number. In free mode, environment 2
	/// opens at level 10, 3 at 30, 4 at 50 and 5 at 70, and 1 is always open. Example: environment
	/// 4 at level 35, with no video and no pro, matches nothing, so the tap does nothing.
	/// </summary>
	void CheckForGamePlay(int number){
		Controller.SharedController().envNumber = number;
		int level = Controller.SharedController().GetLevel();
		if(!Controller.SharedController().isMissions){
			
			if(Controller.SharedController().isProVersion){
				LaunchGamePlay(number);
			}else if((number == 2 && level >= 10) || Controller.SharedController().isVideoWatched(number)){
				LaunchGamePlay(number);
			}else if((number == 3 && level >= 30) || Controller.SharedController().isVideoWatched(number)){
				LaunchGamePlay(number);
			}else if((number == 4 && level >= 50) || Controller.SharedController().isVideoWatched(number)){
				LaunchGamePlay(number);
			}else if((number == 5 && level >= 70) || Controller.SharedController().isVideoWatched(number)){
				LaunchGamePlay(number);
			}else if(number == 1){
				LaunchGamePlay(number);
			}
		}else{
			
			// In missions mode the list stops at environment 4, so 5 and 6 open only with pro or a
			// watched video.
			if(Controller.SharedController().isProVersion){
				LaunchMissions();
			}else if((number == 2 && level >= 10) || Controller.SharedController().isVideoWatched(number)){
				LaunchMissions();
			}else if((number == 3 && level >= 30) || Controller.SharedController().isVideoWatched(number)){
				LaunchMissions();
			}else if((number == 4 && level >= 50) || Controller.SharedController().isVideoWatched(number)){
				LaunchMissions();
			}else if(number == 1){
				LaunchMissions();
			}
		}
	}

	void LaunchGamePlay(int number){
		if(Controller.SharedController().DecreaseEnergy()){
			// Controller's AudioSource and AudioListener are turned off before the gameplay scene
			// loads; the scene name is GamePlayScene plus the number, for example GamePlayScene3.
			Controller.SharedController().source.enabled = false;
			Controller.SharedController().listener.enabled = false;
			CreateLoadingGroup();
			Resources.UnloadUnusedAssets();
			Application.LoadLevelAsync("GamePlayScene" + number);
		}else{
			LaunchLowEnergyWindow();
		}
	}

	/// <summary>
	/// Missions mode opens the mission list instead and takes no energy; CheckForMission takes it
	/// once a mission is chosen.
	/// </summary>
	void LaunchMissions(){
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("MissionSelectScene");
	}

	/// <summary>
	/// Each launcher opens its window only if no object tagged Window exists, so these calls never
	/// stack a second window.
	/// </summary>
	void LaunchEnergyWindow(){
		if(GameObject.FindWithTag("Window") == null){
			CreateWindow(Window.WindowType.kEnergy);
		}
	}

	void LaunchLevelWindow(){
		if(GameObject.FindWithTag("Window") == null){
			CreateWindow(Window.WindowType.kLowLevel);
		}
	}

	void LaunchLevelDinoWindow(){
		if(GameObject.FindWithTag("Window") == null){
			CreateWindow(Window.WindowType.kLowDinoLevel);
		}
	}

	void LaunchLowEnergyWindow(){
		if(GameObject.FindWithTag("Window") == null){
			CreateWindow(Window.WindowType.kLessEnergy);
		}
	}

	/// <summary>
	/// Init runs before the window is parented under CenterAnchor and scaled to 1.3.
	/// </summary>
	void CreateWindow(Window.WindowType type){
		GameObject obj = (GameObject)Instantiate(Resources.Load("Window"));
		Window wind = obj.GetComponent<Window>();
		wind.Init(type);
		
		obj.transform.parent = GameObject.FindWithTag("CenterAnchor").transform;
		obj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		obj.transform.localPosition = Vector3.zero;
	}

	void CheckForMission(int missionNumber){
		
		// A locked mission does nothing on tap. The scene loaded comes from the envNumber set
		// earlier by CheckForGamePlay.
		if(Controller.SharedController().IsMissionUnlocked(missionNumber)){
			if(Controller.SharedController().DecreaseEnergy()){
				Controller.SharedController().missionNumber = missionNumber;
				Controller.SharedController().source.enabled = false;
				Controller.SharedController().listener.enabled = false;
				CreateLoadingGroup();
				Resources.UnloadUnusedAssets();
				Application.LoadLevelAsync("GamePlayScene" + Controller.SharedController().envNumber);
			}else{
				LaunchLowEnergyWindow();
			}
		}
	}

	void ShowLockAlert(){
		string[] strings = new string[]{"Purchase Pro Version"};
		KTAlertView.sharedInstance.ShowAlertViewCS("Unlock Map", "You will need to purchase pro version to unlock this map.", "Ok", strings, 10);
	}
}
