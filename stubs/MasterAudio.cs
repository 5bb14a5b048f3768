// Stand-in for the DarkTonic MasterAudio sound library: keeps which sounds play, and prints what starts,
// marked silent when it plays at volume 0 (sounds at MixerVolume, music at MusicVolume).
// PersistentAudioSettings keeps the music and sound volumes in PlayerPrefs (1 until set).
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		public static List<string> Playing = new List<string>();

		static Dictionary<string, int> lastFrame = new Dictionary<string, int>();

		/// <summary>Plays a sound; one played again on every frame goes on and is printed once.</summary>
		public static void PlaySound(string sound, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
		{
			bool goesOn = Playing.Contains(sound) && lastFrame[sound] >= Time.frameCount - 1;
			lastFrame[sound] = Time.frameCount;
			if (goesOn) return;
			Playing.Add(sound);
			Engine.Print("sound: " + sound + (PersistentAudioSettings.MixerVolume * volumePercentage == 0 ? " (silent)" : ""));
		}

		public static void StopAllOfSound(string sound) { Playing.RemoveAll(s => s == sound); }

		/// <summary>Nothing plays after a new start of the program.</summary>
		internal static void Reset() { Playing.Clear(); lastFrame.Clear(); }

		public static void StartPlaylist(string playlist)
		{
			Engine.Print("playlist: " + playlist + (PersistentAudioSettings.MusicVolume == 0 ? " (silent)" : ""));
		}
	}
}

/// <summary>The same MasterAudio for the scripts that name it without its namespace.</summary>
public class MasterAudio : DarkTonic.MasterAudio.MasterAudio { }

public static class PersistentAudioSettings
{
	public static float MusicVolume { get { return PlayerPrefs.GetFloat("MusicVolume", 1); } set { PlayerPrefs.SetFloat("MusicVolume", value); } }
	public static float MixerVolume { get { return PlayerPrefs.GetFloat("MixerVolume", 1); } set { PlayerPrefs.SetFloat("MixerVolume", value); } }
}
