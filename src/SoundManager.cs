/*
 * Plays the game's sounds through six AudioSources set in the inspector. Awake registers the first
 * instance as the shared one, picks background music from the environment number and saves a
 * rotating music key. When a Controller exists, Start waits two seconds and then plays the
 * character's starting clip. It also schedules a character sound every 25 seconds and sets the
 * background volume once that clip ends. Most public Play methods set a clip on a shared source
 * and restart it, so a new sound on hitSource or effects2Source cuts off the one before.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public AudioSource backgroundSource;
	public AudioSource musicSource;
	public AudioSource effectsSource;
	/// <summary>
	/// Shared by most collision sounds; Awake sets its volume to 0.5.
	/// </summary>
	public AudioSource hitSource;
	public AudioSource countDownSource;
	public AudioSource effects2Source;

	public AudioClip[] character1RandomSounds;
	public AudioClip[] character2RandomSounds;
	public AudioClip[] character3RandomSounds;
	public AudioClip[] character4RandomSounds;
	public AudioClip[] character5RandomSounds;
	public AudioClip goatJumpClip;
	public AudioClip metalCollisionClip;
	public AudioClip treeSound;
	public AudioClip cheerSound;
	public AudioClip fallingLeavesClip;
	public AudioClip horseClip;
	public AudioClip[] startingClips;
	public AudioClip missionCompleteSound;
	public AudioClip[] explosionSounds;
	public AudioClip waterClip;
	public AudioClip boltClip;
	public AudioClip otherCollisionClip;
	public AudioClip barrelClip;
	public AudioClip barrel3Clip;
	public AudioClip benchClip;
	public AudioClip busStopClip;
	public AudioClip carClip;
	public AudioClip metalFenceClip;
	public AudioClip palletClip;
	public AudioClip roadBarrierClip;
	public AudioClip signboardClip;
	public AudioClip tireClip;
	public AudioClip trashClip;
	public AudioClip grillClip;
	public AudioClip pumpkinCarrotClip;
	public AudioClip containerClip;
	public AudioClip packClip;
	public AudioClip sheepClip;
	public AudioClip lightsOutClip;
	public AudioClip monsterClip;
	public AudioClip mailboxClip;
	public AudioClip powerboxClip;
	public AudioClip footballClip;
	public AudioClip evacClip;
	public AudioClip ladderClip;
	public AudioClip gasBottleClip;
	public AudioClip t72Clip;
	public AudioClip wallClip;
	public AudioClip woodenFenceClip;
	public AudioClip catBatClip;


	public AudioClip[] audienceSounds;
	public AudioClip[] femaleSounds;
	public AudioClip[] animalSounds;
	public AudioClip[] backgroundMusics;
	/// <summary>
	/// Set by the first SoundManager to wake; later instances leave it pointing at the first one,
	/// and SharedController returns it.
	/// </summary>
	private static SoundManager sharedInstance; 

	void Awake(){
		if(sharedInstance == null){
			sharedInstance = this;
		}
		hitSource.volume = 0.5f;
		
		int musicKey = PlayerPrefs.GetInt("MusicKey");
		musicKey = 0;
		
		// With a Controller, the music follows the environment: envNumber 3 picks
		// backgroundMusics[2], so the array needs an entry for each environment number in use;
		// without a Controller, entry 0 plays.
		if(Controller.SharedController()){
			musicKey = Controller.SharedController().envNumber-1;
		}
		backgroundSource.volume = .4f;
		backgroundSource.clip = backgroundMusics[musicKey];
		backgroundSource.Play();
		
		// The saved key advances by one and wraps after 2, staying in 0..2: key 2 becomes 3 and is
		// saved as 0.
		musicKey = musicKey + 1;
		if(musicKey == 3){
			musicKey = 0;
		}
		
		PlayerPrefs.SetInt("MusicKey", musicKey);
		PlayerPrefs.Save();

		
	}

	void Start(){
		// The starting clip needs Controller for the character number, so without one only the
		// background volume is set.
		if(Controller.SharedController()){
			StartCoroutine(PlayStartingClip());
		}else{
			backgroundSource.volume = .4f;
		}
		
	}

	IEnumerator PlayStartingClip(){
		yield return new WaitForSeconds(2);
		// dinoNumber counts from 1, so character 1 plays startingClips[0].
		int index = Controller.SharedController().dinoNumber - 1;
		effectsSource.clip = startingClips[index];
		effectsSource.Play();
		// Invoked by method name, so renaming PlayRandomSound breaks this call without a compile
		// error; the first call comes 25 seconds after this line and then repeats every 25
		// seconds.
		InvokeRepeating("PlayRandomSound", 25.0f, 25.0f) ;

		StartCoroutine(IncreaseVolume());
	}

	IEnumerator IncreaseVolume() {
		// StartCoroutine runs this up to the yield at once, so the wait is the length of the
		// starting clip just set in PlayStartingClip.
		yield return new WaitForSeconds(effectsSource.clip.length);
		backgroundSource.volume = .4f;
		// These three gameplay scenes play their background at full volume; every other scene
		// stays at 0.4.
		if(Application.loadedLevelName.Equals("GamePlayScene2") || Application.loadedLevelName.Equals("GamePlayScene5") || Application.loadedLevelName.Equals("GamePlayScene3")){
			backgroundSource.volume = 1;
		}
		
	}
	
	public void PlayGoatMove(){
	}

	public void PlayWaterSound(){
		effects2Source.clip = waterClip;
		effects2Source.Play();
	}
	
	/// <summary>
	/// Plays whatever clip effects2Source last held, set by another Play method or in the
	/// inspector.
	/// </summary>
	public void PlayBreathFireSound(){
		effects2Source.Play ();
	}
	
	/// <summary>
	/// Plays whatever clip hitSource last held; the same holds for PlayStrawSound.
	/// </summary>
	public void PlayBox1Sound(){
		hitSource.Play ();
	}
	
	public void PlayStrawSound(){
		hitSource.Play ();
	}
	
	public void PlayPackSound(){
		hitSource.clip = packClip;
		hitSource.Play ();
	}
	
	/// <summary>
	/// Like PlayBreathFireSound, this and PlayShroomSound replay the current effects2Source clip.
	/// </summary>
	public void PlayArrowRainSound(){
		effects2Source.Play ();
	}
	
	public void PlayFallingLeavesClip(){
		effects2Source.clip = fallingLeavesClip;
		effects2Source.Play ();
	}
	
	public void PlayShroomSound(){
		effects2Source.Play ();
	}
	
	public void PlayPumpkinCarrotSound(){
		hitSource.clip = pumpkinCarrotClip;
		hitSource.Play ();
	}
	
	public void PlayMetalSound(){
		hitSource.clip = metalCollisionClip;
		hitSource.Play ();
	}
	
	public void PlayWoodSound(){
		hitSource.clip = otherCollisionClip;
		hitSource.Play ();
	}

	public void PlayTreeSound(){
		hitSource.clip = treeSound;
		hitSource.Play ();
	}

	public void PlayCheerSound(){
		hitSource.clip = cheerSound;
		hitSource.Play ();
	}

	public void PlayExplosionSound(){
		// Random.Range with int arguments excludes the upper bound, so any index from 0 to
		// Length-1 can be picked; an empty array throws here.
		effects2Source.clip = explosionSounds[Random.Range(0, explosionSounds.Length)];
		effects2Source.Play ();
	}
	
	public void PlayAudienceSound(){
		hitSource.clip = audienceSounds[Random.Range(0, audienceSounds.Length)];
		hitSource.Play ();
	}
	
	public void PlayCountDownSound(){
		countDownSource.Play ();
	}
	
	public void PlayContainerSound(){
		hitSource.clip = containerClip;
		hitSource.Play ();
	}
	
	public void StopGoatMove(){
	}
	
	public void PlayBoltClip(){
	}
	
	public void PlayTimeIncrementSound(){
	}
	
	public void PlayGrillSound(){
		hitSource.clip = grillClip;
		hitSource.Play ();
	}
	
	/// <summary>
	/// Alternates between entries 0 and 1 of the character's sound array and keeps the next index
	/// in PlayerPrefs, so the alternation carries on across sessions. Example: character 1 with 0
	/// saved plays character1RandomSounds[0] and saves 1; the next call plays [1] and saves 0.
	/// </summary>
	private void PlayRandomSound(){
		int key = PlayerPrefs.GetInt("RandomSoundKey");
		// Characters 3 and above always use entry 1 at full volume; the saved key then becomes 0,
		// which they ignore on the next call.
		if(Controller.SharedController().dinoNumber > 2){
			key = 1;
			effectsSource.volume = 1;
		}
		
		AudioClip clip = null;
		int dinoNumber = Controller.SharedController().dinoNumber;
		switch(dinoNumber){
			case 1:
				clip = character1RandomSounds[key];
				break;
			case 2:
				clip = character2RandomSounds[key];
				break;
			case 3:
				clip = character3RandomSounds[key];
				break;
			case 4:
				clip = character4RandomSounds[key];
				break;
			case 5:
				clip = character5RandomSounds[key];
				break;
			// A dinoNumber outside 1..5 leaves clip null, and that null clip is still assigned and
			// played.
			default:
				break;
		}

		effectsSource.clip = clip;
		effectsSource.Play();
		
		
		if(key == 0){
			key = 1;
		}else{key = 0;}
		
		PlayerPrefs.SetInt("RandomSoundKey", key);
		PlayerPrefs.Save();
	}
	
	public void PlayCowSound(){
	}

	public void PlayHorseSound(){
		hitSource.clip = horseClip;
		hitSource.Play ();
	}
	
	public void PlayNeighSound(){
	}
	
	public void PlayBucketSound(){
	}
	
	public void PlayBrazierSound(){
	}
	
	public void PlayBarrel1Sound(){
	}
	
	public void PlayBarrel2Sound(){
	}
	
	public void PlayTableSound(){
	}
	
	public void PlayCrateSound(){
	}

	public void PlayCoinSound(){
	}

	public void PlayCartSound(){
	}

	public void PlayFlowerSound(){
	}

	public void PlayMissionCompleteSound(){
		effects2Source.clip = missionCompleteSound;
		effects2Source.Play ();
	}

	public void PlayFemaleSound(){
		hitSource.clip = femaleSounds[Random.Range(0, femaleSounds.Length)];
		hitSource.Play ();
	}

	public void PlayAnimalSound(){
		hitSource.clip = animalSounds[Random.Range(0, animalSounds.Length)];
		hitSource.Play ();
	}

	public void PlayCarHitClip(){
		hitSource.clip = carClip;
		hitSource.Play ();
	}

	public void PlaySheepSound(){
		hitSource.clip = sheepClip;
		hitSource.Play ();
	}

	public void PlaySharkSound(){
	}

	public void PlayAnimals20Sound(){
	}

	public void PlayAnimals60Sound(){
	}

	public void PlayGameOverSound(){
	}
	
	public void PlayHeartSound(){
	}
	
	public void PlayPoopSound(){
	}

	public void PlayBoltSound(){
		effects2Source.clip = boltClip;
		effects2Source.Play ();
	}

	public void PlayBarrelClip(){
		hitSource.clip = barrelClip;
		hitSource.Play ();
	}
	
	public void PlayBarrel3Sound(){
		hitSource.clip = barrel3Clip;
		hitSource.Play ();
	}
	
	public void PlayBenchClip(){
		hitSource.clip = benchClip;
		hitSource.Play ();
	}
	
	public void PlayBusStopClip(){
		hitSource.clip = busStopClip;
		hitSource.Play ();
	}
	
	public void PlayMetalFence(){
		hitSource.clip = metalFenceClip;
		hitSource.Play ();
	}
	
	public void PlayPalletClip(){
		hitSource.clip = palletClip;
		hitSource.Play ();
	}
	
	public void PlayRoadBarrierClip(){
		hitSource.clip = roadBarrierClip;
		hitSource.Play ();
	}
	
	public void PlaySignboardClip(){
		hitSource.clip = signboardClip;
		hitSource.Play ();
	}
	
	public void PlayTireClip(){
		hitSource.clip = tireClip;
		hitSource.Play ();
	}
	
	public void PlayTrashClip(){
		hitSource.clip = trashClip;
		hitSource.Play ();
	}

	public void PlayGoatJumpSound(){
		effects2Source.clip = goatJumpClip;
		effects2Source.Play ();
	}

	public void PlayMonsterSound(){
		hitSource.clip = monsterClip;
		hitSource.Play ();
	}

	public void PlayMailboxSound(){
		hitSource.clip = mailboxClip;
		hitSource.Play ();
	}

	public void PlayPowerBoxSound(){
		hitSource.clip = powerboxClip;
		hitSource.Play ();
	}

	public void PlayEvacSound(){
		hitSource.clip = evacClip;
		hitSource.Play ();
	}

	public void PlayFootballSound(){
		effects2Source.clip = footballClip;
		effects2Source.Play ();
	}

	public void PlayLadderSound(){
		hitSource.clip = ladderClip;
		hitSource.Play ();
	}

	public void PlayGasBottleSound(){
		hitSource.clip = gasBottleClip;
		hitSource.Play ();
	}

	public void PlayT72Sound(){
		hitSource.clip = t72Clip;
		hitSource.Play ();
	}

	public void PlayWallSound(){
		hitSource.clip = wallClip;
		hitSource.Play ();
	}

	public void PlayWoodenFenceSound(){
		hitSource.clip = woodenFenceClip;
		hitSource.Play ();
	}

	public void PlayCatBatSound(){
		hitSource.clip = catBatClip;
		hitSource.Play ();
	}

	/// <summary>
	/// Returns the instance registered in Awake, or null before any SoundManager has woken.
	/// </summary>
	public 	static SoundManager SharedController(){
		return sharedInstance;
	}
}
