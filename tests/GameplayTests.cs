/*
 * Runs the sound manager, spider, train, car and truck scripts on simulated time. It checks what
 * they play, where they move and what they remove. Host.Run advances the time, while Host.Collide
 * and Host.Trigger deliver contacts between objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : World
{
	static AudioClip[] Clips(string name, int count)
	{
		// Clips("music", 6) gives music0 to music5, each 3 seconds long, so a clip's name shows
		// its index.
		return Enumerable.Range(0, count).Select(i => new AudioClip(name + i, 3)).ToArray();
	}

	static SoundManager Sound()
	{
		GameObject obj = Inactive("Sound");
		SoundManager sound = obj.AddComponent<SoundManager>();
		sound.backgroundSource = obj.AddComponent<AudioSource>();
		sound.hitSource = obj.AddComponent<AudioSource>();
		sound.effectsSource = obj.AddComponent<AudioSource>();
		sound.backgroundMusics = Clips("music", 6);
		sound.startingClips = Clips("opening", 5);
		sound.character1RandomSounds = Clips("call", 2);
		sound.character3RandomSounds = Clips("roar", 2);
		obj.SetActive(true);
		return sound;
	}

	[Fact]
	public void TheMapsMusicThenTheOpeningCallThenARandomCallEvery25Seconds()
	{
		Controller controller = StartController();
		controller.envNumber = 2;
		controller.dinoNumber = 1;
		Load("GamePlayScene2");
		SoundManager sound = Sound();

		// Map 2 picks music1 and saves 2 as the music key. The music starts at 0.4 and is back at
		// 1 by 5.1 seconds.
		Assert.Equal("music1", sound.backgroundSource.clip.name);
		Assert.Equal(0.4f, sound.backgroundSource.volume);
		Assert.Equal(2, PlayerPrefs.GetInt("MusicKey"));
		// Character 1 takes opening0 about two seconds in. Calls then follow every 25 seconds,
		// taking call0 and call1 in turn.
		Host.Run(2.1f);
		Assert.Equal("opening0", sound.effectsSource.clip.name);
		Host.Run(3);
		Assert.Equal(1, sound.backgroundSource.volume);
		Host.Run(25);
		Assert.Equal("call0", sound.effectsSource.clip.name);
		Host.Run(25);
		Assert.Equal("call1", sound.effectsSource.clip.name);

		sound.waterClip = new AudioClip("water", 1);
		// effects2Source points at the effects source, so the water clip's play line shows in
		// Output.
		sound.effects2Source = sound.effectsSource;
		sound.PlayWaterSound();
		Assert.Contains("plays water", Output);
	}

	[Fact]
	public void TheSavedMusicKeyWrapsAfterTheThirdMap()
	{
		Controller controller = StartController();
		controller.envNumber = 3;
		Sound();
		// Map 3 saves 0, so the key wraps back after the third map.
		Assert.Equal(0, PlayerPrefs.GetInt("MusicKey"));
	}

	[Fact]
	public void TheRandomCallsTurnIsKeptAndLaterCharactersAlwaysTakeTheSecond()
	{
		Controller controller = StartController();
		controller.envNumber = 1;
		controller.dinoNumber = 3;
		// A saved turn of 1 makes character 3's first call roar1 at 28 seconds and saves 0; the
		// next call is still roar1.
		PlayerPrefs.SetInt("RandomSoundKey", 1);
		SoundManager sound = Sound();

		Host.Run(28);
		Assert.Equal("roar1", sound.effectsSource.clip.name);
		Assert.Equal(1, sound.effectsSource.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("RandomSoundKey"));
		Host.Run(25);
		Assert.Equal("roar1", sound.effectsSource.clip.name);
	}

	[Fact]
	public void TheSpiderAttacksThePlayerAndWalksAgainThreeSecondsLater()
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<GoatController>();
		GameObject spider = new GameObject("Spider");
		spider.AddComponent<Animation>();
		spider.AddComponent<SpiderScript>();
		// Turned to face the world's x axis, it walks back along its own axis.
		spider.transform.eulerAngles = new Vector3(0, 90, 0);

		Host.Run(1);
		Assert.Equal(-4, spider.transform.position.x, 3);
		Assert.Equal(0, spider.transform.position.z, 3);
		// Hitting the player holds the spider at x = -4 through 2.9 seconds, plays attack and adds
		// 10 to the static totalScore. By 3.9 seconds it walks on past -4.
		Host.Collide(spider, player);
		Host.Run(2.9f);
		Assert.Equal(-4, spider.transform.position.x, 3);
		Assert.Contains("Spider plays animation attack", Output);
		Assert.Equal(10, Controller.totalScore);
		Host.Run(1);
		Assert.Contains("Spider plays animation walk", Output);
		Assert.True(spider.transform.position.x < -4);
	}

	[Fact]
	public void ATrainWithTheCheckedTagStopsAtItsEndAndMovesBack()
	{
		GameObject train = new GameObject("Train");
		train.tag = "Train";
		train.AddComponent<Collider>();
		train.AddComponent<VehicleScript>();
		GameObject end = new GameObject("TrainEnd");
		end.AddComponent<TrainEndScript>().checkTag = "Train";
		GameObject car = new GameObject("Car");
		car.tag = "Car";
		car.AddComponent<VehicleScript>();
		car.transform.eulerAngles = new Vector3(0, 90, 0);

		// Of the two vehicles touching the end, only the train with the checked tag stops. The
		// train holds its z for 0.9 seconds while the car's x keeps growing. By 1.1 seconds the
		// train moves back.
		Host.Run(1);
		Host.Collide(end, car);
		Host.Trigger(end, train);
		float stoppedAt = train.transform.position.z;
		Host.Run(0.9f);
		Assert.Equal(stoppedAt, train.transform.position.z);
		Assert.True(car.transform.position.x > stoppedAt);
		Host.Run(0.2f);
		Assert.True(train.transform.position.z < stoppedAt);

		// The train colliding with the end stops it again, and it stays put.
		Host.Collide(train, end);
		stoppedAt = train.transform.position.z;
		Host.Run(0.5f);
		Assert.Equal(stoppedAt, train.transform.position.z);
	}

	[Fact]
	public void ATruckAtItsEndFallsAndIsRemovedASecondLater()
	{
		GameObject truck = new GameObject("Truck");
		truck.AddComponent<hoMove>();
		truck.AddComponent<Collider>().isTrigger = true;
		truck.AddComponent<Rigidbody>();
		GameObject end = new GameObject("TruckEnd");
		end.AddComponent<VehicleEndScript>();

		// The end removes the mover, makes the collider solid and turns on gravity. The truck is
		// destroyed between 0.9 and 1.1 seconds later.
		Host.Trigger(truck, end);
		Assert.False(truck.GetComponent<hoMove>());
		Assert.False(truck.collider.isTrigger);
		Assert.True(truck.rigidbody.useGravity);
		Host.Run(0.9f);
		Assert.True(truck);
		Host.Run(0.2f);
		Assert.False(truck);
	}
}
