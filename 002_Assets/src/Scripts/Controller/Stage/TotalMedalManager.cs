/*
 * Writes the total medal count from Status into this object's GONumber each time it is enabled.
 */
using UnityEngine;

public class TotalMedalManager : MonoBehaviour {
	
	void OnEnable () {
		this.GetComponent<GONumber>().str = Status.GetTotalMedals().ToString();
	}
}
