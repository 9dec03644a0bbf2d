/*
 * Plays one-shot sound effects and one shared background track, with volumes read from PlayerPrefs
 * in Awake and written back by the setters. A SOUND_ON value of 0 plays effects at zero volume and
 * creates no background track. The track lives on a static GameObject, so every SoundPack instance
 * controls the same one; bgmNow and bgmStart, also static, record what is playing and what was
 * last requested. Update drives the fade started by BgmFadeStart and slowly raises the pitch.
 */
using UnityEngine;

public class SoundPack : MonoBehaviour {
	/// <summary>
	/// Index of the looping track now playing, or -1 after a jingle, a stop or before any track has
	/// played.
	/// </summary>
	private static int bgmNow = -1;
	/// <summary>
	/// Last in-range index passed to BgmOut, kept even when sound is off, so BgmStart can request
	/// it again.
	/// </summary>
	private static int bgmStart = -1;

	public AudioClip[] BgmSource = new AudioClip[4];
	public AudioClip[] SeSource = new AudioClip[24];

	public float BgmVolume;
	public float SeVolume;
	private float nowPitch=1;

	private bool isMute = false;
	private static GameObject bgm;
	private static bool FadeFlag;
	private static float FadeValue;

	void Awake(){
		BgmVolume = PlayerPrefs.GetFloat("BGMVolume", 1);
		SeVolume = PlayerPrefs.GetFloat("SeVolume", 1);
	}
	
	public GameObject SeOut(int seNo){
		// An out-of-range index or an empty slot creates nothing and returns null.
		if (seNo >= 0 && seNo < SeSource.Length && SeSource[seNo] != null){
			GameObject sound = new GameObject("SE " + seNo);
			sound.transform.position = this.transform.position;
			
			AudioSource source = sound.AddComponent<AudioSource>();
			source.clip = SeSource[seNo];

			// With SOUND_ON at 0 the source is still created and played, at volume 0.
			if (PlayerPrefs.GetInt("SOUND_ON", 1) == 1) {
				source.volume = SeVolume;
				source.Play();
			} else {
				source.volume = 0f;	
			}
			source.Play();

			// The object is destroyed 0.1 s after the clip ends, so the returned reference becomes
			// null after that.
			Destroy(sound, source.clip.length + 0.1f);
			return sound;

		}
		return null;
	}

	/// <summary>
	/// BGMをミュート
	/// </summary>
	public void BgmMute (bool muteOnFlag) {
		// Muting only zeroes the current source; a later BgmOut builds its source at BgmVolume and
		// clears isMute.
		if (muteOnFlag) {
			print("MUTE ON");
			if (bgm != null && bgm.GetComponent<AudioSource>() != null) {
				print("VOLUME 0");
				bgm.GetComponent<AudioSource>().volume = 0;
			}
			isMute = true;
		}
		else {
			if (isMute) {
				print("MUTE OFF");
				if (bgm != null && bgm.GetComponent<AudioSource>() != null) {
					print("VOLUME 1");
					bgm.GetComponent<AudioSource>().volume = BgmVolume;
				}
				isMute = false;
			}	
		}
	}
	
	public void BgmOut(int bgmNo){
		BgmOut(bgmNo, true);
	}

	public void JingleOut(int jingleNo){
		BgmOut(jingleNo, false);
	}

	public void BgmOut(int bgmNo, bool loopFlag){
		// A repeated looping index returns without restarting; a jingle leaves bgmNow at -1, so it
		// can be replayed.
		if (bgmNo == bgmNow) {
			return;
		}
		if(bgmNo >= 0 && bgmNo < BgmSource.Length){
			bgmStart = bgmNo;
		}
		if (bgm != null) {
			BgmStop ();
		}
		
		// Cancels a running fade so Update does not stop the new track.
		FadeFlag = false;
		if (PlayerPrefs.GetInt("SOUND_ON", 1) == 1 && bgmNo >= 0 && bgmNo < BgmSource.Length && BgmSource[bgmNo] != null){
			bgm = new GameObject("Loop Sound " + bgmNo);
			bgm.transform.position = this.transform.position;
			
			AudioSource source = bgm.AddComponent<AudioSource>();
			source.clip = BgmSource[bgmNo];
			source.volume = BgmVolume;
			isMute = false;
			source.loop=loopFlag;

			source.Play();

			// Looping tracks survive scene loads; jingles destroy themselves after one play.
			if (loopFlag) {
				bgmNow = bgmNo;
				DontDestroyOnLoad(bgm);
			} else {
				Destroy(bgm, source.clip.length + 0.1f);
				bgmNow = -1;
			}
		}
		else{
			// Reached when sound is off, the index is out of range or the slot is empty, leaving
			// no track.
			bgm=null;
		}
	}
	
	public void BgmStart(){
		BgmOut (bgmStart);
	}
	
	public void BgmStop(){
		if (bgm != null && bgm.GetComponent<AudioSource> () != null) {
			bgmNow = -1;
			bgm.GetComponent<AudioSource> ().Stop ();
			Destroy (bgm);
		}
	}
	
	public void BgmPicth(float pitchValue){
		nowPitch = pitchValue;
		if (bgm != null && bgm.GetComponent<AudioSource> () != null) {
			bgm.GetComponent<AudioSource> ().pitch = pitchValue;
		}
	}
	
	public void BgmFade(float fade){
		if (bgm != null && bgm.GetComponent<AudioSource> () != null) {
			// For example, a fade of 0.5 with BgmVolume 0.8 gives volume 0.4.
			bgm.GetComponent<AudioSource> ().volume = fade*BgmVolume;
		}
	}
	
	public void BgmFadeStart(){
		// Update subtracts deltaTime from 1, so the track stops after about one second.
		FadeValue = 1;
		FadeFlag = true;
	}
	
	
	public void SetBgmVolume(float vol){
		BgmVolume = vol;
		if (bgm != null && bgm.GetComponent<AudioSource> () != null) {
			bgm.GetComponent<AudioSource> ().volume = BgmVolume;
		}
		PlayerPrefs.SetFloat("BGMVolume", BgmVolume);
	}
	
	public void SetSeVolume(float vol){
		SeVolume = vol;
		PlayerPrefs.SetFloat("SeVolume", SeVolume);
	}
	
	void Update () {
		if (FadeFlag) {
			FadeValue -= Time.deltaTime;
			if (FadeValue <= 0) {
				BgmStop ();
				FadeFlag = false;
			} else {
				BgmFade (FadeValue);
			}
		}

		// Pitch rises by 0.000001 each frame until it reaches 2.0, continuing from any value set
		// through BgmPicth.
		if(nowPitch<2.0f)
		{
			nowPitch+=0.000001f;
			BgmPicth(nowPitch);
		}
	}
}
