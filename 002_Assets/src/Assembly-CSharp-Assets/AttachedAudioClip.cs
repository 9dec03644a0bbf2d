/*
 * Gives the AudioSource, at wake-up, a clip loaded through ResourceManager from audioClipName and
 * extension, unless it already has one or the name is empty.
 */
using UnityEngine;

public class AttachedAudioClip : MonoBehaviour
{
	public string audioClipName;
	public string extension = ".mp3";
	
	private AudioSource thisAudioSource;
	
	void Awake () {
		thisAudioSource = audio;
		if (thisAudioSource == null) {
			return;
		}
		if (thisAudioSource.clip == null && audioClipName.CompareTo(string.Empty) != 0) {
			thisAudioSource.clip = ResourceManager.GetAudioResource(audioClipName, extension);
		}
	}
}
