/*
 * An empty MonoBehaviour whose Awake, Start and Update do nothing.
 */
using UnityEngine;

public class DefaultScript : MonoBehaviour {
	private void Awake() {}

	private void Start() {}

	private void Update() {}
 }
