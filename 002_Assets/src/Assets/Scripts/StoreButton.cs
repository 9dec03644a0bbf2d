/*
 * Removes its own object at once during Awake when Status.informationMarketButton is false.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour {
	void Awake(){
		if(!Status.informationMarketButton){
			// 表示していたら消す
			DestroyImmediate(gameObject);
			return;
		}
	}
}
