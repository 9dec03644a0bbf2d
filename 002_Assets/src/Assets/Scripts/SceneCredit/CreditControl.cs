/*
 * Forwards the credit scroll's finish to the SceneCredit set in the inspector.
 */
using UnityEngine;

public class CreditControl : MonoBehaviour {

	[SerializeField] private SceneCredit _sceneObject;

	public void OnScrollFinised() {
		_sceneObject.OnScrollFinished();
	}

}
