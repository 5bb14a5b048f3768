using UnityEngine;

/// <summary>
/// Plays sound effects. It sits on the AudioController prefab, and GameController.PlaySE hands it a
/// clip from Resources/SE.
/// </summary>
public class AudioManager : MonoBehaviour {

	public void Play(AudioClip clip, Vector3 position, float volume){
		AudioSource.PlayClipAtPoint(clip, position, volume);
	}
}
