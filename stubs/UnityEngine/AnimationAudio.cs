// Stand-in for the Unity engine: animation and audio state. Nothing is drawn or heard; clips play for
// their length (animations unless they loop or clamp) and sources keep what they played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	/// <summary>A clip; missing art, so a placeholder with a name and a length in seconds.</summary>
	public class AnimationClip : Object
	{
		public float length = 1f;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public WrapMode wrapMode;
		public int layer;
		public float time;
		internal bool playing;
		internal float fadeOutEnd = float.MaxValue;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The state of the clip of that name, or null where the object holds no such clip.</summary>
		public AnimationState this[string name]
		{
			get { return states.TryGetValue(name, out AnimationState s) ? s : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length };
		}

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState other in states.Values)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) other.playing = false;
			Start(s);
			return true;
		}

		static void Start(AnimationState s)
		{
			if (!s.playing) s.time = 0f;
			s.playing = true;
			s.fadeOutEnd = float.MaxValue;
		}

		/// <summary>Plays this clip at once; the others of its layer fade out over fadeLength, then stop.</summary>
		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			AnimationState s = this[animation];
			if (s == null) return;
			foreach (AnimationState other in states.Values)
				if (other != s && other.layer == s.layer && other.playing)
					other.fadeOutEnd = Math.Min(other.fadeOutEnd, Time.time + fadeLength);
			Start(s);
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.playing = false;
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) s.playing = false;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		/// <summary>Advances the playing clips; one that plays once stops at its end.</summary>
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += dt;
				if (Time.time >= s.fadeOutEnd || (s.time >= s.length && (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default)))
					s.playing = false;
			}
		}

		internal override Component CloneComponent()
		{
			var copy = (Animation)base.CloneComponent();
			copy.states = new Dictionary<string, AnimationState>();
			foreach (var pair in states)
				copy.states[pair.Key] = pair.Value.Copy();
			return copy;
		}
	}

	/// <summary>A sound; missing art, so a placeholder with a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float minDistance = 1f;
		public bool mute;
		/// <summary>Host side: every clip this source has played, in order.</summary>
		public List<AudioClip> played = new List<AudioClip>();
		float playingUntil = -1f;

		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void Play()
		{
			if (clip == null) return;
			played.Add(clip);
			playingUntil = Time.time + clip.length;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null) played.Add(clip);
		}

		/// <summary>Plays the clip from a new object at position, removed once the clip is over.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(go, clip.length);
		}

		internal override Component CloneComponent()
		{
			var copy = (AudioSource)base.CloneComponent();
			copy.played = new List<AudioClip>();
			return copy;
		}
	}
}
