// Stand-in for the Unity engine's small types, which can't be had here: math, time, logging, audio,
// animation and physics parts with only the members that the game's scripts call. Audio and
// animation print what they play, so a run shows what a player would hear and see.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime and time are plain writable fields in this stub, unlike Unity, where they are
		/// read-only properties that the engine sets each frame.
		/// </summary>
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;

		public void Play()
		{
			Debug.Log(name + " plays " + (clip == null ? "nothing" : clip.name) + " at volume " + volume);
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class Animation : Behaviour
	{
		public void Play(string animation)
		{
			Debug.Log(name + " plays animation " + animation);
		}

		/// <summary>
		/// Stop has an empty body here, so nothing stops, unlike Unity, which stops every animation
		/// playing on the component.
		/// </summary>
		public void Stop()
		{
		}
	}

	public sealed class Collider : Component
	{
		public bool isTrigger;
	}

	public sealed class Rigidbody : Component
	{
		public bool useGravity;
	}

	public sealed class Collision
	{
		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}

		public GameObject gameObject { get; private set; }
	}
}
