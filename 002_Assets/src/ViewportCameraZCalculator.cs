/*
 * In edit and play mode, each frame computes the camera Z at which a perspective camera's vertical
 * field of view spans a chosen height. The result is stored in _z and, if _syncTransform is set,
 * copied into the local position.
 */
using UnityEngine;

[RequireComponent( typeof( Camera ) )]
[ExecuteInEditMode]
public class ViewportCameraZCalculator : MonoBehaviour {
	
	// カメラのposition、localPositionを自動同期する？
	[SerializeField]
	private bool _syncTransform = false;
	
	// Heightを決定する値。0以下なら画面の高さの値になる。
	[SerializeField]
	private float _height = 0.0f;
	
	// 計算Z
	[SerializeField]
	private float _z = 0.0f;
	
	private Camera _camera;

	public float Height {
		get {
			return _height;
		}
		set {
			_height = value;
		}
	}

	void Start() {
		_camera = GetComponent<Camera>();
	}

	void Update() {
		
		UpdateSize();
	}
	
	
	public void UpdateSize() {
		
		// _camera stays null until Start runs, and orthographic cameras need no distance, so both
		// cases leave _z unchanged.
		if( _camera == null || _camera.orthographic ) {
			return;
		}
		
		// orthoがfalseの状態で環境fovに応じてZ値を計算する
		// 計算の為にheightを更新する
		float height = _height;
		if( height <= 0.0f ) {
				height = Screen.height;
		}
		
		// theta = π × 2 / 360 * angle
		float radian = 0.017453292f * ( 90.0f - ( _camera.fieldOfView / 2.0f ) );
		// 縦方向
		float value = ( height / 2.0f ) * Mathf.Tan( radian );
		
		// The angle is 90° minus half the FOV, so this is height/2 × cot(FOV/2). For example, FOV
		// 60 and height 600 give 300 × tan 60° ≈ 519.6, so _z ≈ -519.6.
		_z = -value;
		
		// transformの同期
		if( _syncTransform ) {
			
			Vector3 localPos = transform.localPosition;
			localPos.z = _z;
			transform.localPosition = localPos;
		}
	}
}
