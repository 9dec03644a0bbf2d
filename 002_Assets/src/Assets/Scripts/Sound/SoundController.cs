/*
 * Plays clips by index on this object's AudioSource. The nested classes name the indices for each
 * vehicle type. Awake loads clips by name through ResourceManager unless every slot is already
 * assigned. When Status.isMute is set, playing, pausing and resuming are skipped, but PlaySound
 * still returns the clip length.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	// audioClips の番号: 乗り物（ノーマル・プロペラ）
	public static class DEFAULT {
		public const int JUMP = 0;
		public const int JUMP_SECOND = 1;
		public const int JUMP_THIRD = 2;
		public const int CRASH = 3;
		public const int SMASH = 4;
	}
	// audioClips の番号: 乗り物（ロケット・ライバル）
	public static class SOUND {
		public const int JUMP = 0;
		public const int JUMP_2ND = 1;
		public const int JUMP_3RD = 2;
		public const int MISS = 3;
		public const int STOMP = 4;
		public const int UP_RESULT = 5;
	}
	// audioClips の番号: スーパーターボ
	public static class ETYPE {
		/// <summary>
		/// Index 5 is shared with SOUND.UP_RESULT, so the clip played depends on how this object's
		/// arrays are filled.
		/// </summary>
		public const int SUPER_TURBO_CHARGE = 5;
		public const int SUPER_TURBO = 6;
	}

	public AudioClip[] audioClips;
	public string[] audioClipNames;
	public string extension = ".mp3";
	
	void Awake(){
		// Loading is skipped only when every slot is non-null; an empty audioClips array counts as
		// ready.
		bool isPrepared = true;
		foreach(AudioClip a in audioClips){
			isPrepared &= a != null;
		}
		if(isPrepared){
			return;
		}
		for(int i=0; i<audioClipNames.Length; i++) {
			// Loading stops at the first empty name, leaving the later slots as they were.
			if(audioClipNames[i].CompareTo(string.Empty) == 0)
				return;
			// audioClips must be at least as long as audioClipNames.
			audioClips[i] = ResourceManager.GetAudioResource(audioClipNames[i], extension);
		}
	}
	
	// Playing
	public float PlaySound (int index, bool loop = false) {
		// An empty slot returns 0 seconds; otherwise the clip length is returned, even when muted.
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
		// A time of 0 means nothing was paused part-way through, so resuming is skipped rather
		// than starting the clip from the beginning.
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
