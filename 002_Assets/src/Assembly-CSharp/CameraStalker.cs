using UnityEngine;

public class CameraStalker : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject Camera = GameObject.Find("Main Camera");
		transform.parent = Camera.transform;
		Destroy(this);
		float zCam = Camera.transform.localPosition.z;
		transform.localPosition = new Vector3(0,0,-zCam-0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
