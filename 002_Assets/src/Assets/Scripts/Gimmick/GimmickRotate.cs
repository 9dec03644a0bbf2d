using UnityEngine;

public class GimmickRotate : MonoBehaviour {
	public float rotate_speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0f, 0f, rotate_speed);
	}
}
