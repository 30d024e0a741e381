// Stand-in for the Unity engine (not Unity): the components and small types that GALBENO's scripts
// use, with only the members they and the player call. No rendering, sound device or real physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		// No sound device here: the clip is printed.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("PlayClipAtPoint " + clip.name + " at " + position);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float time, speed = 1f;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		public AnimationClip GetClip(string name)
		{
			return states[name].clip;
		}

		public AnimationState this[string name] { get { return states[name]; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int vertexCount { get { return vertices.Length; } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	// A box of size around the object's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit { }

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
