/*
 * A persistent singleton MonoBehaviour that holds the game's settings and its saved progress in
 * PlayerPrefs. Awake picks the free or pro set of store and leaderboard ids into static fields,
 * and Start later sets up the in-app purchase from those ids. Most counters (energy, scores,
 * kills, stars, missions, videos, play counts) go through SaveValue and GetValue, which store each
 * integer under a derived key with hash fields around it. Energy regenerates one unit per
 * refillTime seconds up to 8, measured against a saved Unix-seconds timestamp. Mission text,
 * targets and stars read the instance's envNumber and missionNumber, so callers set those first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Text;

using Prime31;

/// <summary>
/// Reached through SharedController; only the first instance created is kept, and it survives scene
/// loads.
/// </summary>
public class Controller : MonoBehaviour
{
	
	/// <summary>
	/// Set by the first Awake and returned by SharedController; later copies are destroyed.
	/// </summary>
	static Controller sharedInstance;

	/// <summary>
	/// Chooses the pro id set, the pro in-app ids and the shorter refill interval in Awake.
	/// </summary>
	public bool isProVersion;
	/// <summary>
	/// When true, Awake forces isProVersion on before the id set is chosen.
	/// </summary>
	public bool isAmazon;
	
	public AudioSource source;
	public AudioListener listener;

	
	#region Cloud Storage Keys

	/// <summary>
	/// Each string here is used only as a PlayerPrefs key name, either directly or through
	/// SaveValue and GetValue, which add the key's hash to the name.
	/// </summary>
	string gasTankKey = "2eldaskdas";
	string horsesKey = "Hhalsdk";
	string sheepKey = "Soqwekdlask";
	string heartsKey = "Clawkdals";
	string strawKey = "Stlkslkd";
	string pumpkinsKey = "sadpop";
	string cabbageKey = "aspdsaldaslk";
	string hydrantKey = "zcxlk";
	string streelightKey = "sa231op";
	string cowsKey = "Ccklsadka";
	string mailboxesKey = "Maskdas";

	string coinsKey = "aslkdwqoeqlk";

	string riderKey = "Rider"; // The ability to play as rider 

	//level locker
	string level2Key = "Lalsdkas2";
	string level3Key = "213lkasldaskd";
	string level4Key = "dxasldksaldsak";
	string level5Key = "asdaskasldklklk";

	// Mission key
	string missionKey = "Mlksal!";

	/// <summary>
	/// These two keys, like the high score, energy, video and count keys, are only read and written
	/// through GetValue and SaveValue.
	/// </summary>
	string totalKillsKey = "lkasldklkkl";
	string totalScoreKey = "ssaldsdkalkd";

	/// <summary>
	/// These statics are filled in Awake from the pro or free inspector fields below, so they are
	/// empty until the first Controller has woken.
	/// </summary>
	public static string highScoreId;
	public static string totalScoreId;
	public static string totalKillingsId;
	public static string energyRefillId;
	public static string iosAppId;
	public static string androidPackageName;
	public static int swarmLeaderboardId;
	
	
	/// <summary>
	/// Inspector values that Awake copies into iosAppId and androidPackageName according to
	/// isProVersion.
	/// </summary>
	public string androidProPackageName;
	public string iosProAppleId;
	public string androidFreePackageName;
	public string iosFreeAppId;
	
	string highScoreKey = "hksakdaslk";
	// for amazon
	public static string androidHighScoreKey = string.Empty;
	public static string androidTotalScoreKey = string.Empty;
	public static string androidTotalKillsKey = string.Empty;
	
	/// <summary>
	/// Copied by Awake into the static androidHighScoreKey, androidTotalKillsKey and
	/// androidTotalScoreKey.
	/// </summary>
	public string androidHighScore;
	public string androidTotalScore;
	public string androidTotalKills;
	
	string[] achIds;
	
	/// <summary>
	/// The timestamp key holds the Unix seconds when energy was last refilled or reset, and the
	/// energy key holds the stored unit count from 0 to 8.
	/// </summary>
	string lastTimeKey = "lTklqwkedaslklk";
	string energyKey = "Eaksdsahdjhjh";

	// achievement count keys
	string rainMakerKey = "aksdjaskjdaskjwioeq";
	string snowManKey = "sadlsaldsk";
	
	/// <summary>
	/// Keys for videos 2 to 5; SetVideoWatched writes a nonzero value and isVideoWatched checks for
	/// it.
	/// </summary>
	string video2Key = "V1ekdwldaksalk";
	string video3Key = "V2kdkllkwldaksalk";
	string video4Key = "V3e;lljkjdwldaksalk";
	string video5Key = "V5las;e;lljkjdwldaksalk";
	
	/// <summary>
	/// Counters that only grow by one through UpdateGamePlayCount and UpdateRestartCount.
	/// </summary>
	string gamePlayCountKey = "GPKaldlwl;llk";
	string restartCountKey = "RSdkasldlPKaldlwl;llk";
	
	#endregion
	
	#region flags
	
	[HideInInspector]
	public bool isMissions;
	[HideInInspector]
	public bool isDayMission;
	
	[HideInInspector]
	public int missionNumber;
	
	[HideInInspector]
	public int envNumber;

    /// <summary>
    /// Starts at -1 and nothing here changes it.
    /// </summary>
    [HideInInspector]
	public int videoNumber = -1; // video number
	
	/// <summary>
	/// Seconds needed to regain one energy unit: 360 for pro, 480 for free, set in Awake before any
	/// energy method runs.
	/// </summary>
	[HideInInspector]
	public int refillTime; 
	
	#endregion
	
	[HideInInspector]
	public int dinoNumber; // this is the number of the dino players selects from the main menu
	
	[HideInInspector]
	public static bool shouldAdd = false;
	
	[HideInInspector]
	public static int killingsScore = 0;
	
	[HideInInspector]
	public static int totalScore = 0;
	
	[HideInInspector]
	public static string currentLeaderboardId = "";
	
	// ios flag
	static bool isChecked = false;
	
	
	#region game center ids
	/// <summary>
	/// Editor-set ids in free and pro pairs; Awake copies one member of each pair into the statics
	/// above.
	/// </summary>
	public string freeHighScoreGCId = string.Empty;
	public string proHighScoreGCId = string.Empty;

	public string freeTotalScoreGCId = string.Empty;
	public string proTotalScoreGCId = string.Empty;
	
	public string freeTotalKillsGCId = string.Empty;
	public string proTotalKillsGCId = string.Empty;
	
	public string freeEnergyRefillId = string.Empty;
	public string proEnergyRefillId = string.Empty;
	
	public string androidFreeEnergyRefillId = string.Empty;
	public string androidProEnergyRefillId = string.Empty;

    #endregion
	
    /// <summary>
    /// A second Controller destroys its own GameObject here, but the rest of Awake still runs on
    /// it, including the assignments to the static ids.
    /// </summary>
    private void Awake() 
	{
		if(sharedInstance == null)
		{
			sharedInstance = this;
			DontDestroyOnLoad (gameObject);
		}
		else
		{
			Destroy (gameObject);
		}
		
		isMissions = false;
		isDayMission = false;
		missionNumber = -1; // no mission is selected
		isChecked = false;
		
		// Has to run before the isProVersion check so that an Amazon build always gets the pro ids
		// and the 360-second refill.
		if(isAmazon)
		{
			isProVersion = true;
		}
		
		if(isProVersion)
		{
			highScoreId = proHighScoreGCId;
			totalScoreId = proTotalScoreGCId;
			totalKillingsId = proTotalKillsGCId;
			energyRefillId = proEnergyRefillId;
			// Pro version: 360 seconds per unit, so eight units refill fully in 48 minutes,
			// compared with 64 minutes at the free 480.
			refillTime = 360; // 6 mins

			iosAppId = iosProAppleId;
			
			androidPackageName = androidProPackageName;
		}
		else
		{
			refillTime = 480; // 8 mins for free version
			highScoreId = freeHighScoreGCId;
			totalScoreId = freeTotalScoreGCId;
			totalKillingsId = freeTotalKillsGCId;
			energyRefillId = freeEnergyRefillId;
			iosAppId = iosFreeAppId;
			androidPackageName = androidFreePackageName;
		}
		
		// The Android keys are copied whatever the version, since they come from single fields and
		// not from free/pro pairs.
		androidHighScoreKey = androidHighScore;
		androidTotalKillsKey = androidTotalKills;
		androidTotalScoreKey = androidTotalScore;
		
		print ("awake app");
		
        // Authenticate waits 0.2 seconds and then only logs on platforms other than iOS.
        StartCoroutine(Authenticate());
		
		Reset();
	}
	
    /// <summary>
    /// Runs after Awake, so energyRefillId is already set when SetupInAppIds reads it.
    /// </summary>
    void Start() 
	{
		StartCoroutine(SetupInAppIds());
	}
	
	
	void OnEnable()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			print ("onenable app");
		}
	}
	
	
	void OnDisable()
	{
		print ("ondisable app");
	}

	#region GameCenter Events

    /// <summary>
    /// Clears shouldAdd and points currentLeaderboardId at the Android high score key.
    /// </summary>
    void authenticationSucceededEvent( string param )
    {
        Debug.Log( "authenticationSucceededEvent: " + param );
		shouldAdd = false;
			
		currentLeaderboardId = androidHighScoreKey;
    }


    void authenticationFailedEvent( string error )
    {
        Debug.Log( "authenticationFailedEvent: " + error );
		
		// isChecked is cleared in every Awake, so this message is printed at most once for each
		// Awake that runs.
		if(error.Equals("Unknown error") && !isChecked)
		{
			isChecked = true;
			print ("authenticate after unknown error");
		}
    }


    void licenseCheckFailedEvent()
    {
        Debug.Log( "licenseCheckFailedEvent" );
    }


    void profileImageLoadedAtPathEvent( string path )
    {
        Debug.Log( "profileImageLoadedAtPathEvent: " + path );
    }
	

    void finishedSharingEvent( string errorOrNull )
    {
        Debug.Log( "finishedSharingEvent. errorOrNull param: " + errorOrNull );
    }


    void userSignedOutEvent()
    {
        Debug.Log( "userSignedOutEvent" );
    }
	

    void reloadDataForKeyFailedEvent( string error )
    {
        Debug.Log( "reloadDataForKeyFailedEvent: " + error );
    }


    void reloadDataForKeySucceededEvent( string param )
    {
        Debug.Log( "reloadDataForKeySucceededEvent: " + param );
    }


    void loadCloudDataForKeyFailedEvent( string error )
    {
        Debug.Log( "loadCloudDataForKeyFailedEvent: " + error );
    }
	
    void loadCloudDataForKeySucceededEvent( int key, string data )
    {
        Debug.Log( "loadCloudDataForKeySucceededEvent:" + data );
    }


    void updateCloudDataForKeyFailedEvent( string error )
    {
        Debug.Log( "updateCloudDataForKeyFailedEvent: " + error );
    }


    void updateCloudDataForKeySucceededEvent( int key, string data )
    {
        Debug.Log( "updateCloudDataForKeySucceededEvent: " + data );
    }


    void clearCloudDataForKeyFailedEvent( string error )
    {
        Debug.Log( "clearCloudDataForKeyFailedEvent: " + error );
    }


    void clearCloudDataForKeySucceededEvent( string param )
    {
        Debug.Log( "clearCloudDataForKeySucceededEvent: " + param );
    }


    void deleteCloudDataForKeyFailedEvent( string error )
    {
        Debug.Log( "deleteCloudDataForKeyFailedEvent: " + error );
    }


    void deleteCloudDataForKeySucceededEvent( string param )
    {
        Debug.Log( "deleteCloudDataForKeySucceededEvent: " + param );
    }
	

    void unlockAchievementFailedEvent( string achievementId, string error )
    {
        Debug.Log( "unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
    }


    void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
    {
        Debug.Log( "unlockAchievementSucceededEvent. achievementId: " + achievementId +
            ", newlyUnlocked: " + newlyUnlocked );
    }


    void incrementAchievementFailedEvent( string achievementId, string error )
    {
        Debug.Log( "incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
    }


    void incrementAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
    {
        Debug.Log( "incrementAchievementSucceededEvent. achievementId: " + achievementId +
            ", newlyUnlocked: " + newlyUnlocked );
    }


    void revealAchievementFailedEvent( string achievementId, string error )
    {
        Debug.Log( "revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
    }


    void revealAchievementSucceededEvent( string achievementId )
    {
        Debug.Log( "revealAchievementSucceededEvent: " + achievementId );
    }


    void submitScoreFailedEvent( string leaderboardId, string error )
    {
        Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
    }
	

    void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
    {
        Debug.Log( "submitScoreSucceededEvent for leaderboard= " + leaderboardId );
		
		Utils.logObject(scoreReport);
    }
	

    void loadScoresFailedEvent( string leaderboardId, string error )
    {
        Debug.Log( "loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
    }
	#endregion
	
	/// <summary>
	/// Looks up the scene's menu object by name and asks it to refresh its ranks; any other scene,
	/// or a missing object or component, does nothing.
	/// </summary>
	void UpdateRanksInScene()
	{	
		if(Application.loadedLevelName.Equals("MainMenuScene"))
		{
			if(GameObject.Find("MainMenu") && GameObject.Find("MainMenu").GetComponent<MainMenuScript>())
			{
				GameObject.Find("MainMenu").GetComponent<MainMenuScript>().UpdateRank();
			}
		}
		else if(Application.loadedLevelName.Equals("ProfileScene"))
		{
			if(GameObject.Find("Profile") && GameObject.Find("Profile").GetComponent<ProfileScript>())
			{
				GameObject.Find("Profile").GetComponent<ProfileScript>().UpdateRanks();
			}
		}
	}
	
	/// <summary>
	/// Waits one second and then registers the single energy refill product with KTInApp under the
	/// name "Energy Refill".
	/// </summary>
	IEnumerator SetupInAppIds()
	{
		yield return new WaitForSeconds(1);
		string[] inappIds = new string[] { energyRefillId };
		string[] names = new string[] { "Energy Refill" };
		KTInApp.SharedController().InitializeInApps(inappIds, names, false, false);
	}
	
	IEnumerator Authenticate()
	{
		yield return new WaitForSeconds(0.2f);
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			print ("authenticate play services");
		}
	}
	
	
	public void Reset()
	{
	}

	
	/// <summary>
	/// Returns null until some Controller's Awake has run.
	/// </summary>
	public static Controller SharedController()
	{
		return sharedInstance;
	}
	
	// Energy purchase
	public void PurchaseEnergy()
	{
		// Only iOS goes through KTInApp; on other platforms the id is only printed.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			KTInApp.SharedController().Purchase(energyRefillId);
		}
		else
		{
			print ("purchase id= " + energyRefillId);
		}
	}
	
	// to openup a level
	public void UnlockLevel(int level)
	{
		// Stores a marker string for levels 2 to 5; any other level number writes nothing, though
		// PlayerPrefs.Save still runs.
		if(level == 2)
		{
			PlayerPrefs.SetString(level2Key, "sadsadas");
		}
		else if(level == 3)
		{
			PlayerPrefs.SetString(level3Key, "opopo");
		}
		else if(level == 4)
		{
			PlayerPrefs.SetString(level4Key, "0-0klk");
		}
		else if(level == 5)
		{
			PlayerPrefs.SetString(level5Key, ",cxzlklkk");
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// A level counts as unlocked once its key exists in PlayerPrefs; the marker string written by
	/// UnlockLevel is never read.
	/// </summary>
	public bool IsLevelUnlocked(int level)
	{
		string key = string.Empty;
		
		if(level == 2)
		{
			key = level2Key;
		}
		else if(level == 3)
		{
			key = level3Key;
		}
		else if(level == 4)
		{
			key = level4Key;
		}
		else if(level == 5)
		{
			key = level5Key;
		}
		
		bool exists = PlayerPrefs.HasKey (key);
		
		return exists;
	}
	
	/// <summary>
	/// Reads the plain int key "HighestScore", which is 0 when missing. This store is separate from
	/// the hashed one that GetHighScore and SetHighScore use.
	/// </summary>
	public int GetScore()
	{
		return PlayerPrefs.GetInt("HighestScore");
	}
	
	/// <summary>
	/// Writes and returns true only for a strictly higher score, so an equal score leaves the
	/// stored value alone.
	/// </summary>
	public bool SetScore(int score)
	{
		if(score > GetScore())
		{
			PlayerPrefs.SetInt("HighestScore", score);	
			PlayerPrefs.Save();
			return true;
		}
		
		return false;
	}
	

	/// <summary>
	/// Loads the scene named "GamePlayScene" plus the level, so level 3 loads "GamePlayScene3".
	/// </summary>
	public void StartGamePlay(int level)
	{		
		// Frees assets no longer referenced before the next scene loads.
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("GamePlayScene" + level);
	}
	
	
	/// <summary>
	/// Index 1 marks the "DM" purchase and index 2 the "TM" one; IsUnlimitedDynamitePurchased and
	/// IsUnlimitedTimePurchased check only that the key exists.
	/// </summary>
	void CompletePurchase(int index)
	{
		if(index == 1)
		{
			PlayerPrefs.SetString("DM", "true");
		}
		else if(index == 2)
		{
			PlayerPrefs.SetString("TM", "true");
		}
		
		PlayerPrefs.Save();
		
		// Reloading the main menu makes it rebuild with the new purchase in place; other scenes
		// are left as they are.
		if(Application.loadedLevelName == "MainMenuScene")
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	public bool IsUnlimitedTimePurchased()
	{
		if(PlayerPrefs.HasKey("TM"))
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsUnlimitedDynamitePurchased()
	{
		if(PlayerPrefs.HasKey("DM"))
		{
			return true;
		}
		
		return false;
	}
	
	
	void IncrementAchievementCount(string key, int maxValue, string achId)
	{
		int count = PlayerPrefs.GetInt(key);
		count++;
		PlayerPrefs.SetInt(key, count);
		PlayerPrefs.Save();
	}
	
	#region MISSION
	
	/// <summary>
	/// Only a stored 1 means true, so a missing key, which reads as 0, gives false.
	/// </summary>
	public bool GetRiderValue()
	{
		int val = PlayerPrefs.GetInt(riderKey);
		if(val == 1)
		{
			return true;
		}
		return false;
	}
	
	public void SetRiderValue(bool val)
	{
		if(val == true)
		{
			PlayerPrefs.SetInt(riderKey, 1);
		}
		else
		{
			PlayerPrefs.SetInt(riderKey, 0);
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Mission 1 is always open. For another mission, envNumber 3 and mission 4 give the key
	/// missionKey + "34", and it is unlocked only when that key stores 3 + 4 = 7, since
	/// int.GetHashCode returns the int itself.
	/// </summary>
	public bool IsMissionUnlocked(int missionNumber)
	{
		bool isUnlocked = false;
		
		if(missionNumber == 1)
		{
			return true;
		}
		
		// Uses the instance's envNumber together with the parameter, so the caller sets envNumber
		// first.
		string addString = missionKey + envNumber.GetHashCode() + missionNumber.GetHashCode();
		int num = (missionNumber.GetHashCode() + envNumber.GetHashCode());
		
		if(GetValue(addString) == num)
		{
			isUnlocked = true;
		}
		
		return isUnlocked;
	}
	
	
	public void UnlockMission(int missionNumber)
	{
		string addString = missionKey + envNumber.GetHashCode() + missionNumber.GetHashCode();
		
		int num = (missionNumber.GetHashCode() + envNumber.GetHashCode());
		
		SaveValue(addString, num);
	}
	
	
	/// <summary>
	/// Stars are stored as env + mission + stars, and this subtracts env and mission again. For env
	/// 1, mission 2 with 3 stars the stored value is 6, and 6 - 1 - 2 = 3.
	/// </summary>
	public int GetStars(int mission)
	{
		// The key is the digits of env and mission followed by the hash of "stars", for example
		// "12" plus that hash for env 1, mission 2.
		string str = string.Empty + envNumber.GetHashCode() + mission.GetHashCode()  + "stars".GetHashCode();
		
		int storedValue = GetValue(str);
		
		// A missing entry reads as 0, which gives a negative starVal for positive env and mission
		// numbers and so falls through to 0 stars.
		int starVal = storedValue - envNumber.GetHashCode() - mission.GetHashCode();
		
		// int.GetHashCode returns the int itself, so these four compare values are plainly 3, 2, 1
		// and 0.
		int value = 3;
		value = value.GetHashCode();
		int value2 = 2;
		value2 = value2.GetHashCode();
		int value3 = 1;
		value3 = value3.GetHashCode();
		int value4 = 0;
		value4 = value4.GetHashCode();
		
		int stars = 0;
		
		if(starVal == value)
		{
			stars = 3;
		}
		else if(starVal == value2)
		{
			stars = 2;
		}
		else if(starVal == value3)
		{
			stars = 1;
		}
		else
		{
			stars = 0;
		}
		
		return stars;
	}
	
	/// <summary>
	/// Stores stars for the current envNumber and missionNumber in the same format GetStars reads.
	/// </summary>
	public void SetStars(int stars)
	{
		int prevStars = GetStars (missionNumber);
		
		// Never lowers a record; an equal count is written again.
		if(stars < prevStars)
			return;
		
		string str = string.Empty + envNumber.GetHashCode() + missionNumber.GetHashCode()  + "stars".GetHashCode();
		
		int num = (envNumber.GetHashCode() + missionNumber.GetHashCode() + stars.GetHashCode());
		
		SaveValue(str, num);
	}
	
	
	/// <summary>
	/// Goal amounts for missions 1 to 12 of environments 1, 3, 4 and 5; any other pair returns 0.
	/// </summary>
	public int GetMissionCount()
	{
		int count = 0;
		
		if(envNumber == 1)
		{
			switch(missionNumber)
			{
			case 1:
				count = 10;
				break;
			case 2:
				count = 20;
				break;
			case 3:
				count = 2;
				break;
			case 4:
				count = 4;
				break;
			case 5:
				count = 4;
				break;
			case 6:
				count = 3;
				break;
			case 7:
				count = 1000;
				break;
			case 8:
				count = 20;
				break;
			case 9:
				count = 5;
				break;
			case 10:
				count = 1500;
				break;
			case 11:
				count = 30;
				break;
			case 12:
				count = 2000;
				break;
			}	
		}
		else if(envNumber == 3)
		{
			switch(missionNumber)
			{
			case 1:
				count = 5;
				break;
			case 2:
				count = 10;
				break;
			case 3:
				count = 10;
				break;
			case 4:
				count = 5;
				break;
			case 5:
				count = 20;
				break;
			case 6:
				count = 8;
				break;
			case 7:
				count = 10;
				break;
			case 8:
				count = 10;
				break;
			case 9:
				count = 1200;
				break;
			case 10:
				count = 8;
				break;
			case 11:
				count = 10;
				break;
			case 12:
				count = 1500;
				break;
			}	
		}
		else if(envNumber == 4)
		{
			switch(missionNumber)
			{
			case 1:
				count = 5;
				break;
			case 2:
				count = 1;
				break;
			case 3:
				count = 20;
				break;
			case 4:
				count = 3;
				break;
			case 5:
				count = 8;
				break;
			case 6:
				count = 5;
				break;
			case 7:
				count = 10;
				break;
			case 8:
				count = 1000;
				break;
			case 9:
				count = 30;
				break;
			case 10:
				count = 20;
				break;
			case 11:
				count = 3;
				break;
			case 12:
				count = 1500;
				break;
			}	
		}
		else if(envNumber == 5)
		{
			switch(missionNumber)
			{
			case 1:
				count = 10;
				break;
			case 2:
				count = 20;
				break;
			case 3:
				count = 20;
				break;
			case 4:
				count = 8;
				break;
			case 5:
				count = 5;
				break;
			case 6:
				count = 6;
				break;
			case 7:
				count = 20;
				break;
			case 8:
				count = 10;
				break;
			case 9:
				count = 1000;
				break;
			case 10:
				count = 10;
				break;
			case 11:
				count = 12;
				break;
			case 12:
				count = 1500;
				break;
			}	
		}
		
		return count;
	}
	
	
	/// <summary>
	/// Returns the title and goal text for the current envNumber and missionNumber, with "\n"
	/// between title and goal in most entries; an unknown pair returns an empty string.
	/// </summary>
	public string GetMissionInfo()
	{
		string str = string.Empty;
		
		if(envNumber == 1)
		{
			switch(missionNumber)
			{
			case 1:
				str = "Don't Fence Me In\nSmash 10 Wood Fences";
				break;
			case 2:
				str = "Tree Chopper\nSmash 20 Trees";
				break;
			case 3:
				str = "Rocket Launch\nSmash 2 Rockets";
				break;
			case 4:
				str = "Sheep Counting\nHit 4 Sheep";
				break;
			case 5:
				str = "Horses\nHit 4 Horses";
				break;
			case 6:
				str = "Chopper Down\nSmash 3 Helicopters";
				break;
			case 7:
				str = "Big Score\nScore 1000 Points";
				break;
			case 8:
				str = "Smash the Fences\nSmash 20 Wood Fences";
				break;
			case 9:
				str = "Rat Catcher\nHit 5 Rodents";
				break;
			case 10:
				str = "Bigger Score\nScore 1500 Points";
				break;
			case 11:
				str = "Chase the Trees\nSmash 30 Trees";
				break;
			case 12:
				str = "Final Mission\nScore 2000 Points";
				break;
			}	
		}
		else if(envNumber == 3)
		{
			switch(missionNumber)
			{
			case 1:
				str = "Smash 5 Cats Bats";
				break;
			case 2:
				str = "Smash 10 Hydrants";
				break;
			case 3:
				str = "Smash 10 Streetlights";
				break;
			case 4:
				str = "Smash 5 Gas Tanks";
				break;
			case 5:
				str =  "Smash 20 Hydrants";
				break;
			case 6:
				str = "Smash 8 Gas Tanks";
				break;
			case 7:
				str = "Smash 10 Signboards";
				break;
			case 8:
				str = "Smash 10 Cats Bats";
				break;
			case 9:
				str = "Score 1200 Points";
				break;
			case 10:
				str = "Smash 8 Cars";
				break;
			case 11:
				str = "Smash 10 Bus Stops";
				break;
			case 12:
				str = "Score 1500 Points";
				break;
			}
		}
		else if(envNumber == 4)
		{
			switch(missionNumber)
			{
			case 1:
				str = "Takeoff\nSmash 5 Planes";
				break;
			case 2:
				str = "Easy Rider\nFind 1 Train";
				break;
			case 3:
				str = "Big Box\nSmash 20 Containers";
				break;
			case 4:
				str = "Catch Those Guys\nHit 3 People";
				break;
			case 5:
				str = "Airport Central\nSmash 8 Planes";
				break;
			case 6:
				str = "Find the Gas\nSmash 6 Gas Tanks";
				break;
			case 7:
				str = "Round Thing\nSmash 10 Barrels";
				break;
			case 8:
				str = "Rank It\nScore 1000 Points";
				break;
			case 9:
				str = "Woodman\nSmash 30 Trees";
				break;
			case 10:
				str = "De Fence\nSmash 20 Fences";
				break;
			case 11:
				str = "Whirly Bird\nSmash 30 Helicopters";
				break;
			case 12:
				str = "Run it Up!\nScore 1500 Points";
				break;
			}	
		}
		else if(envNumber == 5)
		{
			switch(missionNumber)
			{
			case 1:
				str = "Smash n Dash\nSmash 10 Signboards";
				break;
			case 2:
				str = "Waterpark\nSmash 20 Hydrants";
				break;
			case 3:
				str = "Fire Rain\nSmash 20 Streetlights";
				break;
			case 4:
				str = "Boom Boom\nSmash 8 Gas Tanks";
				break;
			case 5:
				str = "Small Snack\nHit 5 People";
				break;
			case 6:
				str = "I Love Steak\nSmash 6 Grills";
				break;
			case 7:
				str = "Cling Clang\nSmash 20 Signboards";
				break;
			case 8:
				str = "Car Smash\nSmash 10 Cars";
				break;
			case 9:
				str = "Run up the Score\nScore 1000 Points";
				break;
			case 10:
				str = "Chase em Down\nHit 10 People";
				break;
			case 11:
				str = "Mega Blast\nSmash 10 Gas Tanks";
				break;
			case 12:
				str = "Final Mission\nScore 1500 Points";
				break;
			}
		}
		
		return str;
	}
	
	
	/// <summary>
	/// Every mission gets the same 120 seconds.
	/// </summary>
	public int GetMissionTime()
	{
		int time = 120;
		
		return time;
	}
	
	#endregion
	
/// <summary>
/// Parses the major version, up to the first dot of the OS string; a failed parse returns 0.
/// </summary>
public float iOSVersion
{
    get
    {
        float version = -1;
        // For an OS string like "iPhone OS 7.1.2" the prefix is removed and "7" is parsed, giving
        // 7.
        string strversion = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
        float.TryParse( strversion.Split( '.' )[0], out version );
        return version;
    }
}

	/// <summary>
	/// Hashed high score: reads as 0 until SetHighScore first stores something.
	/// </summary>
	public int GetHighScore()
	{
		return GetValue(highScoreKey);
	}
	
	/// <summary>
	/// Stores only positive scores that beat the saved one and returns whether it did.
	/// </summary>
	public bool SetHighScore(int score)
	{
		if(score > 0 && score > GetHighScore())
		{
			SaveValue(highScoreKey, score);
			return true;
		}
				
		return false;
	}
	
	
	// This shows the level at which the player is
	public int GetLevel()
	{
		int level = 0;
		
		int totalScore = GetTotalScore();
		
		// Zero total is level 1 before any division.
		if(totalScore == 0)
		{
			return 1;
		}
		
		// Integer division gives one level per 1000 points, so 2500 points is level 3 and 999 is
		// level 1.
		level = totalScore / 1000  + 1;
		
		if(level <= 1)
		{
			level = 1;
		}
		
		return level;
	}
	
	public int GetTotalScore()
	{
		return GetValue(totalScoreKey);
	}
	
	/// <summary>
	/// Adds the score to the saved total before checking achievements, so the caller passes the
	/// points gained and not a new total.
	/// </summary>
	public void SetTotalScore(int score)
	{
		int previous = GetTotalScore();
		// Passing 3000 with 48000 already saved stores 51000, which crosses 50000 and submits that
		// achievement.
		score = score + previous;
		SaveValue(totalScoreKey, score);
		
		// The score achievements fire when the new total reaches the threshold from below it.
		if(score >= 100000 && previous < 100000)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.dinosaur.simulator.unlimited.100000points",true);
		}
		else if(score >= 50000 && previous < 50000)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.dinosaur.simulator.unlimited.50000points",true);
		}
		
		// Level achievements are submitted on every call while the level equals exactly 10, 20, 50
		// or 100, not only when it first gets there.
		int val = GetLevel();
		if(val == 10)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.dinosaur.simulator.unlimited.level10",true);
		}
		else if(val == 20)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.dinosaur.simulator.unlimited.level20", true);
		}
		else if(val == 50)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.dinosaur.simulator.unlimited.level50",true);
		}
		else if(val == 100)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.dinosaur.simulator.unlimited.level100",true);
		}
	}
	
	void IncrementAndroidAchievmentCount(string key, int kills)
	{
	}
	
	#region VIDEO
	
	/// <summary>
	/// Numbers outside 2 to 5 leave the key empty; for 2 to 5 the stored value only has to be
	/// nonzero for isVideoWatched.
	/// </summary>
	public void SetVideoWatched(int num)
	{
		string str = string.Empty;
		switch(num)
		{
			case 2:
				str = video2Key;
				break;
			case 3:
				str = video3Key;
				break;
			case 4:
				str = video4Key;
				break;
			case 5:
				str = video5Key;
				break;
		}
		
		SaveValue(str, 12312);
		
	}
	
	/// <summary>
	/// A video counts as watched when its stored value is nonzero; missing entries read as 0 and so
	/// as not watched.
	/// </summary>
	public bool isVideoWatched(int num)
	{
		
		string str = string.Empty;
		switch(num)
		{
			case 2:
				str = video2Key;
				break;
			case 3:
				str = video3Key;
				break;
			case 4:
				str = video4Key;
				break;
			case 5:
				str = video5Key;
				break;
		}
		
		int number = GetValue(str);
		
		if(number == 0)
		{
			return false;
		}
		
		return true;
	}
	
	#endregion
	
	
	public int GetTotalKills()
	{
		return GetValue(totalKillsKey);
	}
	
	/// <summary>
	/// Adds kills to the saved total. While the new total is 1000 or more, one kill achievement is
	/// submitted on every call, the 2000 one taking priority.
	/// </summary>
	public void SetTotalKills(int kills)
	{
		kills = kills + GetTotalKills();
		if(kills >= 2000)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100,"grp.com.dinosaur.simulator.unlimited.2000kills",true);
		}
		else if(kills >= 1000)
		{
			KTGameCenter.SharedCenter().SubmitAchievement(100,"grp.com.dinosaur.simulator.unlimited.1000kills",true);
		}
		SaveValue(totalKillsKey,kills);
		
		IncrementAndroidAchievmentCount("ACHIEVEMENT_ID_1",kills);
		IncrementAndroidAchievmentCount("ACHIEVEMENT_ID_2",kills);
		IncrementAndroidAchievmentCount("ACHIEVEMENT_ID_1",kills);
	}
	
	
	public int GetTotalRainmaker()
	{
		return GetValue(rainMakerKey);
	}
	
	/// <summary>
	/// Stores the passed count plus one, so the caller passes the current total, for example from
	/// GetTotalRainmaker.
	/// </summary>
	public void SetTotalRainmaker(int rains)
	{
		rains++;
		print ("rains= " + rains);
			
		SaveValue(rainMakerKey,rains);
	}
	
	public int GetTotalSnowman()
	{
		return GetValue(snowManKey);
	}
	
	/// <summary>
	/// Like SetTotalRainmaker: the stored value is the argument plus one.
	/// </summary>
	public void SetTotalSnowman(int snowMan)
	{
		snowMan++;
		
		SaveValue(snowManKey,snowMan);
	}
	
	
	/// <summary>
	/// For key K with hash h and value 5, this stores the string "h$5$5" under the name K followed
	/// by h, since int.GetHashCode returns 5.
	/// </summary>
	void SaveValue(string key, int value)
	{
		string addKey = key + key.GetHashCode();
		string addVal = key.GetHashCode() + "$" + value + "$" + value.GetHashCode();
		
		PlayerPrefs.SetString(addKey, addVal);	
		PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Reads the middle field written by SaveValue; the hash fields around it are not checked.
	/// </summary>
	int GetValue(string key)
	{
		string addKey = key + key.GetHashCode();
		
		string val = PlayerPrefs.GetString(addKey);
		
		string[] fields = val.Split('$');
		
		int value = 0;
		
		// A missing key gives an empty string, which splits into one field, so an absent value
		// reads as 0, the same as a stored 0.
		if(fields.Length <= 1)
		{
			value = 0;
		}
		else
		{
			// If the middle field fails to parse, TryParse leaves value at 0, so a damaged entry
			// reads as 0.
			int.TryParse(fields[1], out value);
		}

		return value;
	}
	
	

	
	/// <summary>
	/// Returns the current energy and saves any regeneration. With refillTime 480, stored energy 3
	/// and 1000 seconds elapsed, 1000 / 480 = 2 units are added to make 5; the 40 leftover seconds
	/// are not carried over, because the timestamp is reset to now.
	/// </summary>
	public int GetEnergyCount()
	{
		int energy = 0;
		
		// Seconds since the Unix epoch in UTC, cast to int; the same calculation is repeated in
		// each energy method.
		TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970,1,1,0,0,0));
		
		int currentTime = (int) span.TotalSeconds;
		
		int lastTime = GetValue(lastTimeKey);
		
		// A zero timestamp, as on a fresh install, starts the player with a full 8 and starts the
		// clock.
		if(lastTime == 0)
		{
			energy = 8;
			SaveValue(energyKey,8);
			SaveValue(lastTimeKey,currentTime);
		}
		else
		{
			int timeDiff = currentTime  - lastTime;
			
			energy = GetValue(energyKey);
			
			// Exactly refillTime seconds is not enough; more must have passed before anything is
			// added or the timestamp moves.
			if(timeDiff > refillTime)
			{
				int num = timeDiff / refillTime;
				
				energy = energy + num;
				
				if(energy > 8)
				{
					energy = 8;
				}
				
				SaveValue(energyKey, energy);
				SaveValue(lastTimeKey,currentTime);
			}
		}
		
		return energy;
	}
	
	/// <summary>
	/// Fills energy, restarts the refill clock and tells the menu or gameplay scene to redraw its
	/// energy display.
	/// </summary>
	void SetFullEnergy()
	{
		TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970,1,1,0,0,0));
		
		int currentTime = (int) span.TotalSeconds;
		
		SaveValue(energyKey,8);
		SaveValue(lastTimeKey,currentTime);
		
		// This branch assumes the "MainMenu" object and its MainMenuScript exist in that scene.
		if(Application.loadedLevelName.Equals("MainMenuScene"))
		{
			GameObject.Find("MainMenu").GetComponent<MainMenuScript>().UpdateEnergy();
		}
		else if(Application.loadedLevelName.Contains("GamePlay"))
		{
			GameController.SharedController().UpdateEnergy();
		}
	}
	
	
	/// <summary>
	/// Caps the value at 8, restarts the refill clock and refreshes the display the same way
	/// SetFullEnergy does.
	/// </summary>
	public void SetCustomEnergy(int energy)
	{
		if(energy > 8)
		{
			energy = 8; 
		}
		
		TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970,1,1,0,0,0));
		
		int currentTime = (int) span.TotalSeconds;
		
		SaveValue(energyKey,energy);
		SaveValue(lastTimeKey,currentTime);
		
		if(Application.loadedLevelName.Equals("MainMenuScene"))
		{
			GameObject.Find("MainMenu").GetComponent<MainMenuScript>().UpdateEnergy();
		}
		else if(Application.loadedLevelName.Contains("GamePlay"))
		{
			GameController.SharedController().UpdateEnergy();
		}
	}
	
	
	/// <summary>
	/// Regenerates like GetEnergyCount's else branch, but does not return the energy and does not
	/// treat a zero timestamp as a first run.
	/// </summary>
	public void UpdateEnergy()
	{
		TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970,1,1,0,0,0));
		
		int currentTime = (int) span.TotalSeconds;
		
		// last time this was calculated to replenish energy 

		int lastTime = GetValue(lastTimeKey);
		
		int timeDiff = currentTime  - lastTime;
		
		// Both the raw SetInt below and SaveValue write under lastTimeKey's name, but GetValue
		// reads only the hashed name SaveValue uses.
		if(timeDiff > refillTime)
		{
			PlayerPrefs.SetInt(lastTimeKey, currentTime);
			PlayerPrefs.Save();
			
			int num = timeDiff / refillTime;
			
			int energy = GetValue(energyKey) + num;
			if(energy > 8)
			{
				energy = 8;
			}
			
			SaveValue(energyKey, energy);
			SaveValue(lastTimeKey,currentTime);
		}
	}
	
	/// <summary>
	/// Spends one unit and returns false when none was left. The energy is read through
	/// GetEnergyCount, so any pending regeneration is saved first.
	/// </summary>
	public bool DecreaseEnergy()
	{
		int energy = GetEnergyCount();
		
		// Spending from full starts the refill clock now; otherwise the time spent at 8 would
		// count toward a refill at once.
		if(energy == 8)
		{
			TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970,1,1,0,0,0));
			
			int currentTime = (int) span.TotalSeconds;
			
			SaveValue(lastTimeKey,currentTime);
		}
		
		// With 0 energy this gives -1, which is stored as 0 and returns false.
		energy--;
		bool canPlay = true;
		if(energy < 0)
		{
			energy = 0;
			canPlay = false;
		}
		
		SaveValue(energyKey,energy);
		
		// Runs after the new energy is saved, so the notification delay is based on the reduced
		// count.
		ScheduleLocalNotification();
		return canPlay;
	}
	
	/// <summary>
	/// Seconds since the stored refill timestamp, which becomes a very large value when none is
	/// saved.
	/// </summary>
	public int GetTimeDiff()
	{
		TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970,1,1,0,0,0));
		
		int currentTime = (int) span.TotalSeconds;
		
		// last time this was calculated to replenish energy 
		int lastTime = GetValue(lastTimeKey);
		
		int timeDiff = currentTime  - lastTime;
		
		return timeDiff;
	}
	
	/// <summary>
	/// Works out the seconds until energy reaches 8 again and passes them to AddNotification with
	/// the reminder text.
	/// </summary>
	void ScheduleLocalNotification()
	{
		int currentEnergy = GetEnergyCount();
		// Units still missing; GetEnergyCount may also save regeneration before this is computed.
		int energyToBeRefilled = 8 - currentEnergy;
		
		float seconds = 0; 
		
		if(energyToBeRefilled == 1)
		{
			seconds = refillTime - GetTimeDiff();
		}
		else
		{
			// With refillTime 360, energy 5 and 100 seconds elapsed, 3 units are missing: 2 * 360
			// + (360 - 100) = 980 seconds.
			seconds = (energyToBeRefilled - 1) * refillTime;
			seconds += refillTime - GetTimeDiff();
		}
		
		print ("add notification for energyRefill= " + energyToBeRefilled + " after time in seconds= " + seconds);
		AddNotification(seconds, "Get in the game! Your energy is full. Play now to improve your world ranking");
	}

	void AddNotification(float time, string message)
	{
	}
	
	/// <summary>
	/// Instantiates the Resources prefab named "Window" plus num, so num 2 loads "Window2", and
	/// initialises its Window component with the given type.
	/// </summary>
	public void CreateWindow(Window.WindowType type, int num)
	{
		GameObject prefab = Instantiate(Resources.Load ("Window" + num)) as GameObject;
        Window window = prefab.GetComponent<Window>();
        window.Init(type);
		
		// Parenting comes before the scale and position are set, so the 1.3 scale and zero
		// position are local to the object tagged "CenterAnchor".
		prefab.transform.parent = GameObject.FindWithTag("CenterAnchor").transform;
		prefab.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
		prefab.transform.localPosition = Vector3.zero;
	}
	
	public void CheckForChartboostVideo()
	{
		StartCoroutine(CheckVideo());
	}
	
	/// <summary>
	/// After half a second, shows the video window when the counter is 0, then moves the counter
	/// around 0, 1, 2.
	/// </summary>
	IEnumerator CheckVideo()
	{
		yield return new WaitForSeconds(0.5f);
		
		int val = PlayerPrefs.GetInt("CBVideo");
		
		print ("check video val= " + val);
		
		// The counter cycles 0, 1, 2, 0, so the video window opens on one call in every three.
		if(val == 0)
		{
			CreateWindow(Window.WindowType.kVideoAd, 2);
		}
		
		val++;
		
		if(val == 3)
		{
			val = 0;
		}
		
		PlayerPrefs.SetInt("CBVideo", val);
		PlayerPrefs.Save();
		
		int gamePlayCount = GetGamePlayCount();
		
		// Even play counts from 2 upward (2, 4, 6) show a Chartboost ad; counts 0 and 1 never do.
		if(gamePlayCount % 2 == 0 && gamePlayCount > 1)
		{
			AdManager.SharedController().ShowChartboost(false);
		}
	}
	
	/// <summary>
	/// Read through GetValue, so this is 0 until UpdateGamePlayCount first stores a count.
	/// </summary>
	public int GetGamePlayCount()
	{
		return GetValue(gamePlayCountKey);
	}
	
	/// <summary>
	/// Read, add one and save, through the same hashed store as the other counters.
	/// </summary>
	public void UpdateGamePlayCount()
	{
		SaveValue(gamePlayCountKey, (GetGamePlayCount() + 1));
	}
	
	public int GetRestartCount()
	{
		return GetValue(restartCountKey);
	}
	
	public void UpdateRestartCount()
	{
		SaveValue(restartCountKey, (GetRestartCount() + 1));
	}
}
