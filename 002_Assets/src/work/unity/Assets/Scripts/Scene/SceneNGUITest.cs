/*
 * Component with empty Start and Update hooks, which add no behaviour.
 */
using UnityEngine;

public class SceneNGUITest : MonoBehaviour
{
	void Start() {}

	void Update() {}
}
