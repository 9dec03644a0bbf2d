/*
 * Default scene: OpenScene calls TransactionManager.Hide and CloseScene does nothing.
 */
using UnityEngine;

public class SceneBase : AbstractSceneBase
{
    public override void OpenScene()
    {
        TransactionManager.Hide();
    }
    public override void CloseScene() 
    {
    }
}
