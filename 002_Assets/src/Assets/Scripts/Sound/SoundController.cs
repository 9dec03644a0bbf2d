using UnityEngine;

public class SoundController : MonoBehaviour {
	public AudioClip[] audioClips;
	public string[] audioClipNames;
	public string extension = ".mp3";
	
	void Awake(){
		bool isPrepared = true;
		foreach(AudioClip a in audioClips){
			isPrepared &= a != null;
		}
		if(isPrepared){
			return;
		}
		for(int i=0; i<audioClipNames.Length; i++) {
			if(audioClipNames[i].CompareTo(string.Empty) == 0)
				return;
			audioClips[i] = ResourceManager.GetAudioResource(audioClipNames[i], extension);
		}
	}
	
	// Playing
	public float PlaySound (int index, bool loop = false) {
		if(audioClips[index] == null) {
			return 0;
		}
		if(Status.isMute){
			return audioClips[index].length;
		}

		audio.clip = audioClips[index];
		audio.loop = loop;
		audio.Play();

		return audio.clip.length;
	}
	
	// Pausing
	public void PauseSound () {
		if(Status.isMute){
			return;
		}
		if(!audio.isPlaying) {
			return;
		}
		audio.Pause();
	}
	
	public void ResumeSound () {
		if(Status.isMute){
			return;
		}
		if(audio.time == 0) {
			return;
		}
		audio.Play();
	}
	
	// Stopping
	public void StopSound () {
		audio.loop = false;
		audio.Stop();
	}
}
