/*
 * Ends the stage when the player enters this trigger, once only and never after game over. It
 * flags the goal and then shows the goal screen, or calls Gameover when no GameUI object exists.
 */
using UnityEngine;

public class GimmickGoal : MonoBehaviour {

	private GameManager gameManager;

	void Start() {
		this.gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		BoxCollider collider = (BoxCollider) this.collider;
		// Dividing by the local y scale makes the box 10000 units tall after scaling; a y scale of
		// 2 gives a size of 5000.
		if (collider != null) collider.size = new Vector3(collider.size.x, 10000 / this.transform.localScale.y, collider.size.z);
	}
	
	public void OnTriggerEnter(Collider col) {
		if (this.gameManager.IsGoal()) return;
		if (this.gameManager.IsGameover()) return;
		if (col.CompareTag("Player")) {
			Goal();
		}
	}
	
	public void Goal() {
		
		this.gameManager.SetGoal(true);
		this.gameManager.GetLiveManager().SetFlag(LIVE.POINT_GOAL, true);
		if (GameObject.Find("GameUI") == null) {
			this.gameManager.Gameover();
		} else {
			GameObject.Find("GameUI").GetComponent<GameUIManager>().ShowGoal();
		}
	}
}
