/*
 * A news row: Init copies the date and headline and stores the link that a click opens, and if an
 * icon URL is present it starts a coroutine that downloads the image with WWW and sets it as the
 * thumbnail.
 */
using UnityEngine;
using System.Collections;

public class InfoNewsItem : MonoBehaviour
{
	[SerializeField]
	private UITexture _tumbnail;
	[SerializeField]
	private UILabel _dateLabel;
	[SerializeField]
	private UILabel _messageLabel;

	private string _url = string.Empty;
	private string _iconUrl = string.Empty;

	public void Init(InformationInfo info) {
		_dateLabel.text = info.Date;
		_messageLabel.text = info.Headline;
		
		_url = info.Url;
		if (info.IconUrl == null || info.IconUrl.Length == 0 || info.IconUrl == string.Empty) {
			return;
		}
		
		_iconUrl = info.IconUrl;
		StartCoroutine(GetIcon());
	}

	public void OnClick_FromNGUI() {
		AudioManager.SeOut(SeDataIndex.SE_KETTEI);
		AppScheme.Open(_url);
	}

	IEnumerator GetIcon() {
		var www = new WWW(_iconUrl);
		yield return www;
		
		_tumbnail.mainTexture = www.texture;
	}
}
