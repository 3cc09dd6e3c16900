// Stand-in for UnityEngine.AudioClip and AudioSource: silent; what is played is recorded (lastPlayed, lastMusic, recentSounds) for the Player's screen.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
		[SerializeField] private float m_Length = 1f;

		public AudioClip() {
		}

		// A silent clip, as the Player's placeholders for the game's sounds.
		public AudioClip(string name, float length = 1f) {
			this.name = name;
			m_Length = length;
		}

		public float length {
			get { return m_Length; }
		}
	}

	public class AudioSource : Behaviour {
		// Names of the clips last played with PlayOneShot by any source, oldest first.
		public static readonly List<string> recentSounds = new List<string>();
		// Name of the clip last started with Play() by any source.
		public static string lastMusic;
		private const int recentMax = 10;

		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		// Name of the clip this source played last.
		public string lastPlayed;

		private bool playing;
		private float playStart;

		static AudioSource() {
			Engine.AddResetHook(() => {
				recentSounds.Clear();
				lastMusic = null;
			});
		}

		public bool isPlaying {
			get {
				if (playing && !loop && (clip == null || Time.unscaledTime - playStart >= clip.length)) {
					playing = false;
				}
				return playing;
			}
		}

		private void OnEnable() {
			if (playOnAwake && clip != null) {
				Play();
			}
		}

		private void OnDisable() {
			playing = false;
		}

		public void Play() {
			if (clip == null) {
				return;
			}
			playing = true;
			playStart = Time.unscaledTime;
			lastPlayed = clip.name;
			lastMusic = clip.name;
		}

		public void Stop() {
			playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			if (clip == null) {
				return;
			}
			lastPlayed = clip.name;
			recentSounds.Add(clip.name);
			if (recentSounds.Count > recentMax) {
				recentSounds.RemoveAt(0);
			}
		}
	}
}
