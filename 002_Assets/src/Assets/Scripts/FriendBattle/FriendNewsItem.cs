/*
 * Shows one news row: the notice's message and, if PlaygieController already has it, the sender's
 * icon. Clicking opens the notice's URL through AppScheme.
 */
using UnityEngine;

public class FriendNewsItem : MonoBehaviour
{
	[SerializeField]
	private UITexture _tumbnail = null;

	[SerializeField]
	private UILabel _messageLabel = null;
	
	private string _url = string.Empty;

	public void Init(FriendUpdateNotice notice)
	{
		_messageLabel.text = notice.Message;
		_url = notice.Url;
		
		if(PlaygieController.checkIcon(notice.PlaygieID))
		{
			_tumbnail.mainTexture = PlaygieController.getIconTexture(notice.PlaygieID);
		}

	}
	
	public void OnClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		AppScheme.Open(_url);
	}
}
