using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneHideTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
		if( Input.GetKeyDown(KeyCode.H))
		{
			// Hide
			AppManager.ShowScene("SceneHideTest", true, false);
		}
		else if( Input.GetKeyDown(KeyCode.S))
		{
			// Stack
			AppManager.ShowScene("SceneStackTest", true, false);
		}
		else if( Input.GetKeyDown(KeyCode.C))
		{
		}
    }
}
