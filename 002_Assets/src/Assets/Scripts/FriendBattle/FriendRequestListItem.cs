/*
 * One selectable friend row in FriendRequestDialog, showing the name, icon and a request or life
 * message. Init marks the row unavailable and grays it out when PresentManager refuses the action
 * for that friend. Clicks toggle selection only on available rows.
 */
using UnityEngine;

public class FriendRequestListItem : MonoBehaviour
{

	#region Member Valriables
	
	/* Component */
	[SerializeField]
	private bool _isRequest;
	
	[SerializeField]
	private PlaygieUserIcon _thumbnail = null;
	
	[SerializeField]
	private UILabel _nameLabel = null;
	
	[SerializeField]
	private UILabel _messageLabel = null;

	[SerializeField]
	private GameObject _checkIcon = null;

	/* Field */
	private bool _isSelected = false;

	[SerializeField]
	private string _requestMessage = string.Empty;
	
	[SerializeField]
	private string _recieveMessage = string.Empty;

	private bool _isAvailable = true;

	private Binding.cFriend _friendData = new Binding.cFriend();
	#endregion


	
	#region Property
	
	/// <summary>
	/// Setting IsSelected updates the check icon but ignores availability, so callers such as the
	/// dialog's select-all must check Available first.
	/// </summary>
	public bool IsSelected
	{
		get{ return _isSelected; }
		set
		{
			_isSelected = value;
			_checkIcon.SetActive(_isSelected);
		}
	}

	public bool Available
	{
		get{ return _isAvailable; }
	}

	public Binding.cFriend FriendData
	{
		get{ return _friendData; }
	}


	#endregion


	#region MonoBehaviour Method
	
	private void Start()
	{
		_checkIcon.SetActive(_isSelected);
	}
	
	#endregion
	
	
	
	#region Method Field
	
	public void Init(bool isRequest, Binding.cFriend friendData )
	{
		_isRequest = isRequest;
		_friendData = friendData;
		_nameLabel.text = friendData.name + "さん";
		_messageLabel.text = _isRequest ? _requestMessage : _recieveMessage;
		// Life mode needs CheckEnableSendLife and request mode needs CheckEnableRequest; failing
		// either grays both labels.
		if((!_isRequest && !PresentManager.CheckEnableSendLife(_friendData.playgieId)) ||
		   (_isRequest && !PresentManager.CheckEnableRequest(_friendData.playgieId)))
		{
			_nameLabel.color = Color.gray;
			_messageLabel.color = Color.gray;
			_isAvailable = false;
		}
		_thumbnail.Initialize(friendData.playgieId);
	}
	
	#endregion


	#region response Method

	public void OnClick_FromNGUI()
	{
		if(!_isAvailable)
		{
			// Unavailable rows only play the cancel sound and stay unselected.
			AudioManager.SeOut(SeDataIndex.SE_CANCEL);
			return;
		}
		
		AudioManager.SeOut(SeDataIndex.SE_CURSOR);
		_isSelected = !_isSelected;
		_checkIcon.SetActive(_isSelected);
	}
	
	#endregion
}
