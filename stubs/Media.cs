// Stand-in for the Unity engine (UnityEngine): cameras, lights, renderers, materials, animation,
// GUI elements, assets and audio. Nothing is drawn or heard: audio prints what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public sealed class TextAsset : Object
	{
		public string text;
	}

	public sealed class AudioClip : Object { }

	public sealed class GUISkin : Object { }

	public sealed class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public sealed class Renderer : Component
	{
		Material[] shared = new Material[0];
		internal bool instanced;

		/// <summary>Reading gives this renderer its own copies of its materials, as in Unity.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					// The copies keep the shared material's name, whereas Unity appends "
					// (Instance)" to each copied material's name.
					shared = Array.ConvertAll(shared, m => new Material { name = m.name, color = m.color, mainTexture = m.mainTexture });
					instanced = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				instanced = false;
			}
		}

		public Material material => materials[0];
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here; Unity reports the real screen or window size.
		/// </summary>
		public static int width => 640;
		public static int height => 960;
		public static int sleepTimeout;
	}

	public sealed class Camera : Behaviour
	{
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		public float fieldOfView = 60;
		public float orthographicSize = 5;

		/// <summary>A perspective ray from the camera through a screen point (bottom-left origin) inside pixelRect.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = (position.x - pixelRect.x) / pixelRect.width * 2 - 1;
			float ny = (position.y - pixelRect.y) / pixelRect.height * 2 - 1;
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			Vector3 local = new Vector3(nx * tan * pixelRect.width / pixelRect.height, ny * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public sealed class Light : Behaviour { }

	public sealed class AnimationClip : Object
	{
		public float length;
	}

	public sealed class AnimationState
	{
		public float time;
		public float length;
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationClip clip;

		public void AddClip(AnimationClip added, string newName) => states[newName] = new AnimationState { length = added.length };

		/// <summary>
		/// An unknown name throws KeyNotFoundException in this stub, unlike Unity, which returns
		/// null.
		/// </summary>
		public AnimationState this[string stateName] => states[stateName];

		public void Play(string animationName) => states[animationName].time = 0;

		/// <summary>Would pose the object at the states' times; there is no pose to show.</summary>
		public void Sample() { }
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public sealed class GUIText : Behaviour
	{
		public string text;
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1;
	}

	public sealed class AudioLowPassFilter : Behaviour { }

	public sealed class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;
		public float dopplerLevel = 1;

		public bool isPlaying => playing;

		public void Play()
		{
			if (clip == null) return;
			// Stays true until Stop or Pause is called; Unity clears isPlaying on its own when a
			// clip that does not loop ends.
			playing = true;
			Console.WriteLine("sound: " + clip.name);
		}

		public void Stop() => playing = false;

		public void Pause() => playing = false;

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) Console.WriteLine("sound: " + oneShot.name);
		}
	}
}
