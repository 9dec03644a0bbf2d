/*
 * Mirrors the GameManager's medal bit flags by enabling the renderers of the objects named Medal1
 * to Medal3. It rechecks the flags every frame and redraws only when they change.
 */
using UnityEngine;

public class GameMedal : MonoBehaviour {
	public int gotMedal;

	private GameManager gameManager;

	void Start () {
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		gotMedal = gameManager.GetMedalFlag();
		updateMedal();
	}
	
	// Update is called once per frame
	void Update () {
		if(gotMedal != gameManager.GetMedalFlag()){
			gotMedal = gameManager.GetMedalFlag();
			updateMedal();
		}
	}
	
	private void updateMedal(){
		for(int i = 1; i <= 3; i ++){
			// Bit i-1 belongs to Medal i: flag 5 (binary 101) shows Medal1 and Medal3. Renderers
			// are only ever turned on here.
			if((gotMedal >> (i-1) & 1) == 1){
				GameObject.Find("Medal"+i).renderer.enabled = true;
			}
		}
	}
}
