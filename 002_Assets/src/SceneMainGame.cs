/// <summary>
/// Scene component for the main game that adds no members to SceneBase.
/// </summary>
public class SceneMainGame : SceneBase
{
    public SceneMainGame()
    {
    }
}
