/*
 * Camera path marker, active from Start; StandardCamera reads its height and verticalSpeed.
 */
using UnityEngine;

public class CameraPath : MonoBehaviour
{
	public float verticalSpeed = 2.0f;
	
	public bool isActive { get; set; }
	public float distance { get; set; }

	void Start () {
		isActive = true;
	}
}
