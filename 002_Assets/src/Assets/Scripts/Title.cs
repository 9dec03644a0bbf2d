using UnityEngine;

public class Title : MonoBehaviour {

	public GameObject titleObject;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			print("START");
			Application.LoadLevel("MainGame");
		}
	}
}
