/*
 * Loads the scene named by the _nextScene enum value as soon as Start runs, so the enum name must
 * match a scene name in the build.
 */
using UnityEngine;

public class ScenePreLoader : MonoBehaviour
{
    [SerializeField]
    private SceneName _nextScene = SceneName.SceneBoot;

    void Start()
    {
        Application.LoadLevel( _nextScene.ToString() );
    }
}
