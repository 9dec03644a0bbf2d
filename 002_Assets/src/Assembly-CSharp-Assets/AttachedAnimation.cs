/*
 * Fills a clipless Animation component at wake-up with clips loaded by name through
 * ResourceManager, then sets defaultAnimationName's clip as the default.
 */
using UnityEngine;

public class AttachedAnimation : MonoBehaviour
{
	public string  defaultAnimationName;
	public string[]  animationNames;
	
	private Animation thisAnimation;
	
	void Awake () {
		thisAnimation = GetComponent<Animation>();
		if (thisAnimation == null) {
			return;
		}
		if (thisAnimation.GetClipCount() > 0) {
			return;
		}
		for (int num = 0; num < animationNames.Length; num++) {
			// An empty name stops loading at once, and the default clip is then never set.
			if (animationNames[num] == string.Empty) {
				return;
			}
			string name = animationNames[num];
			AnimationClip clip = ResourceManager.GetResource(name) as AnimationClip;
			thisAnimation.AddClip(clip, name);
		}
		thisAnimation.clip = thisAnimation[defaultAnimationName].clip;
	}
}
