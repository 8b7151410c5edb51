// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource; there is no sound here, so Play prints which object plays which clip.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1f;
		public AudioRolloffMode rolloffMode;
		bool playing;
		double start;

		// From Play until the clip's length has passed (a loop until Stop or Pause).
		public bool isPlaying => playing && clip && (loop || Engine.now - start < clip.length - 1e-6);
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		void OnEnable() { if (playOnAwake && clip) Play(); }
		void OnDisable() => playing = false;

		public void Play() {
			if (!clip) return;
			if (!enabled || !go.activeInHierarchy) { Debug.Log("Can not play a disabled audio source"); return; }
			playing = true;
			start = Engine.now;
			Console.WriteLine("[sound] " + go.name + " plays " + clip.name);
		}
	}
}
