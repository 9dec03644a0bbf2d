/*
 * Base for game cameras: Start finds the GameManager, leaves this camera's AudioListener on only
 * when the scene has exactly one AudioListener, and caches the orthographic half-height and
 * half-width. The rest stores freeze flags and the current CameraPath for subclasses' Focus to
 * read, and strips particle emitters from the camera's children.
 */
using UnityEngine;

public abstract class GameCamera : MonoBehaviour
{
	protected GameManager gameManager;
	public CameraPath currentPath;
	private CameraPath[] paths;
	
	private bool freeze;
	private bool freezex;
	
	private float cameraWidth;
	private float cameraHeight;

	virtual public void Start () {
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		freeze = false;
		Object[] listeners = FindObjectsOfType(typeof(AudioListener));
		if( listeners.Length == 1 ) {
			AudioListener myLister = GetComponent<AudioListener>();
			myLister.enabled = true;
		}else{
			AudioListener myLister = GetComponent<AudioListener>();
			myLister.enabled = false;
		}
		
		// orthographicSize is half the view height, so cameraWidth is half the width too: size 5
		// at aspect 1.6 gives 8.
		cameraHeight = camera.orthographicSize;
		cameraWidth = cameraHeight * camera.aspect;
	}
	
	protected virtual Rigidbody thisRigidbody { get; set; }
	protected virtual Transform thisTransform { get; set;}
	
	protected virtual float width { get; set; }
	protected virtual float height { get; set; }

	void Update () {
	}
	
	public float GetWidth() {
		return cameraWidth;
	}
	
	public float GetHeight() {
		return cameraHeight;
	}
	
	public void SetFreeze(bool f) {
		freeze = f;
	}

	public void SetFreezeX(bool freeze) {
		freezex = freeze;
	}

	public bool IsFreeze() {
		return freeze;
	}
	
	public bool IsFreezeX() {
		return freezex;
	}
	
	public void SetCurrentPath(CameraPath path) {
		currentPath = path;
	}
	
	public CameraPath GetCurrentPath() {
		return currentPath;
	}
	
	virtual public void Focus() {
	}
	
	public void RemoveCameraStalker() {
		// Whole emitter objects are destroyed, and the search includes this camera's own object.
		ParticleEmitter[] emitters = gameObject.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter emitter in emitters) {
			Destroy(emitter.gameObject);
		}
	}
}
