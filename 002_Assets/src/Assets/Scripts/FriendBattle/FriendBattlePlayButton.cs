/*
 * Calls AppManager.StartGameScene with false when NGUI sends OnClick to this object.
 */
using UnityEngine;

public class FriendBattlePlayButton : MonoBehaviour
{
	private void OnClick()
	{
		AppManager.StartGameScene( false );
	}
}
