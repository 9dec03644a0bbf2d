/*
 * Spins a medal pickup and, on the first touch by the player, records it with GameManager and its
 * live manager. It then fades the medal out with particles and a sound, and destroys it along with
 * its particle and sound children. Medals more than the camera width plus 5 units behind the
 * camera are removed.
 */
using UnityEngine;
using System.Collections;

public class GimmickMedal : MonoBehaviour {

	public enum KIND { NONE = 0, MEDAL1 = 1, MEDAL2 = 2, MEDAL3 = 3 };
	
	public KIND kind = KIND.MEDAL1;
	public float rpm = 30.0f;

	private GameManager gameManager;
	private GameCamera gameCamera;
	private ParticleController particleController;
	private SoundController soundController;

	private Transform thisTransform;
	private Renderer thisRenderer;

	private float rotation;
	private bool launched;
	
	void Start() {
		
		this.gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		this.gameCamera = this.gameManager.GetCamera();
		this.particleController = GetComponentInChildren<ParticleController>();
		this.particleController.SetParticleStatus(0, true);
		this.soundController = GetComponentInChildren<SoundController>();
		this.thisTransform = this.transform;
		this.thisRenderer = this.renderer;
	}

	void Update() {
		if (this.thisTransform.position.x < this.gameCamera.transform.position.x - this.gameCamera.GetWidth() - 5.0f) {
			Destroy(this.gameObject);
		}

		// rpm becomes degrees per second as rpm × 6, so 30 rpm gives 180° per second, kept within
		// 0–360.
		this.rotation = Mathf.Repeat(rotation + Time.deltaTime * this.rpm * 360.0f / 60.0f, 360.0f);
		this.thisTransform.localRotation = Quaternion.Euler(0, this.rotation, 0);
	}
	
	void OnTriggerEnter(Collider col) {

		// Collection is ignored during game over or super turbo, and counts only once.
		if (this.gameManager.IsGameover()) return;
		if (this.gameManager.IsSuperTurbo()) return;
		if (this.launched) return;
		if (!col.CompareTag("Player")) return;	// if player only...
		this.launched = true;

		switch (this.kind) {
		case KIND.MEDAL1:
			this.gameManager.GetLiveManager().SetFlag(LIVE.MEDAL_FIRST, true);
			break;
		case KIND.MEDAL2:
			this.gameManager.GetLiveManager().SetFlag(LIVE.MEDAL_SECOND, true);
			break;
		case KIND.MEDAL3:
			this.gameManager.GetLiveManager().SetFlag(LIVE.MEDAL_THIRD, true);
			break;
		}

		// MEDAL1, MEDAL2 and MEDAL3 map to indices 0, 1 and 2.
		this.gameManager.SetMedal((int)this.kind - 1);
		
		StartCoroutine(AfterEffect());
	}
	
	IEnumerator AfterEffect() {

		this.particleController.SetParticleStatus(0, false);
		this.particleController.SetParticleStatus(1, true);
		// Sound 1 plays when GetMedalFlag() returns 7, otherwise sound 0; the length it returns
		// sets the fade time.
		float wait = this.soundController.PlaySound((this.gameManager.GetMedalFlag() == 7) ? 1 : 0, false);
		Color mainColor = this.thisRenderer.material.GetColor("_Color");
		float timer;
		timer = Time.time + wait;
		while (Time.time < timer) {
			// Alpha falls by 0.1 each frame, so a fully opaque medal is invisible after ten frames
			// even if the sound lasts longer.
			mainColor.a -= 0.1f;
			if (mainColor.a < 0)
				mainColor.a = 0;
			this.thisRenderer.material.SetColor("_Color", mainColor);
			yield return null;
		}
		this.particleController.SetParticleStatus(1, false);
		Destroy(this.particleController.gameObject);
		Destroy(this.soundController.gameObject);
		Destroy(gameObject);
	}

}
