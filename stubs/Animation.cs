// Stand-in for the Unity engine (UnityEngine): Animation with named states; nothing moves, a state just plays for its clip's length (Once) or on (Loop).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		public float length { get; private set; }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
		public float length;
		internal bool playing;
		internal double start;
		internal bool Playing => playing && (wrapMode != WrapMode.Once || Engine.now - start < length - 1e-6);
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	public sealed class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		WrapMode mode;

		public WrapMode wrapMode { get => mode; set { mode = value; states.ForEach(s => s.wrapMode = value); } }
		public AnimationState this[string name] => states.Find(s => s.name == name);
		public bool isPlaying => states.Exists(s => s.Playing);
		public void Stop() => states.ForEach(s => s.playing = false);

		public void AddClip(AnimationClip clip, string newName) {
			var s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName, wrapMode = mode });
			s.length = clip.length;
		}

		// Plays the state from its start, unless it is playing already.
		public void CrossFade(string animation) {
			// No fading in this stub: every other state stops at once, whereas Unity's CrossFade
			// blends over fadeLength, 0.3 seconds by default, and stops only states on the same
			// layer.
			var s = this[animation];
			if (s == null) Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
			else if (!s.Playing) { Stop(); s.playing = true; s.start = Engine.now; }
		}

		internal override Component Copy() { var a = (Animation)base.Copy(); a.states = states.ConvertAll(s => s.Copy()); return a; }
	}
}
