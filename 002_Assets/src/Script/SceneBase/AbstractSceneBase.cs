/*
 * Base contract for scenes: every scene implements OpenScene and CloseScene.
 */
using UnityEngine;

public abstract class AbstractSceneBase : MonoBehaviour 
{
    public abstract void OpenScene();
    public abstract void CloseScene();
}
