/*
 * On first access, finds or adds an AudioSource and applies clip and loop to it only then, before
 * it is played, paused or stopped. PlayBGM does nothing while either mute flag in Status is set.
 */
using UnityEngine;

/// <summary>
/// BGM（オブジェクトの AudioSource）の再生・一時停止・停止。消音設定中は鳴らさない
/// </summary>
public class BGMPlayer : MonoBehaviour {
	public AudioClip clip;
	public bool loop = true;
	
	private AudioSource source;
	
	private AudioSource Source() {
		if (source == null) {
			source = GetComponent<AudioSource>();
			if (source == null) {
				source = gameObject.AddComponent<AudioSource>();
			}
			if (clip != null) {
				source.clip = clip;
			}
			source.loop = loop;
		}
		return source;
	}
	
	public void PlayBGM() {
		if (Status.isMute || Status.bgmMute) {
			return;
		}
		Source().Play();
	}
	
	public void PauseBGM() {
		Source().Pause();
	}
	
	public void StopBGM() {
		Source().Stop();
	}
	
	public bool IsPlaying() {
		return Source().isPlaying;
	}
}
