/*
 * Plays the configured sound effect on click. When auto-size is on, Start sizes the required box
 * collider to the sprite's local size, so the clickable area matches the graphic. The two-argument
 * Vector3 leaves depth at zero.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.BoxCollider))]
[RequireComponent(typeof(UIButton))]
public class SoundInteractionButton : MonoBehaviour {
	
	[SerializeField]
	private SeDataIndex	_sound;
	
	private UISprite	_sprite					= null;
	private UIButton	_button					= null;
	private BoxCollider	_collider				= null;
	
	[SerializeField]
	private bool		_colliderAutoSize		= true;
	
	// Use this for initialization
	void Awake (  ) {

		_sprite = gameObject.GetComponent<UISprite>();
		_button = gameObject.GetComponent<UIButton>();
		_collider = gameObject.GetComponent<BoxCollider>();
	}
	
	// Use this for initialization
	void Start (  ) {
		
		if ( _colliderAutoSize ) {
			_collider.size = new Vector3(_sprite.localSize.x, _sprite.localSize.y);
		}
	}
	
	// OnClick
	public void OnClick (  ) {
		
		AudioManager.SeOut( _sound );
	}
}
