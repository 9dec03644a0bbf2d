/*
 * Shows one row of a friend ranking: the rank with an English ordinal suffix, the name, the score
 * and the player's icon. Awake finds the child widgets and creates a WorkerManager, which Update
 * ticks every frame. InitWithData uses both, so it must run after Awake. It adds decoration
 * prefabs case by case (friend row, first place, own row) and then queues WorkerInitialize, which
 * fills the labels and waits for the icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingListItem : MonoBehaviour
{
	#region Constant

	private const string TopAttachmentPrefabPath = "Prefabs/FriendBattle/RankingListAttachmentTop";
	private const string FriendAttachmentPrefabPath = "Prefabs/FriendBattle/RankingListAttachmentFriend";
	private const string SelfAttachmentPrefabPath = "Prefabs/FriendBattle/RankingListAttachmentSelf";

	#endregion



	#region Member Variables

	/* Componemt */
	private UILabel LabelRank { get; set; }
	private UITexture TexThumb { get; set; }
	private UILabel LabelName { get; set; }
	private UILabel LabelScore { get; set; }
	private UILabel LabelScoreUnit { get; set; }
	private LifePresentButton LifeButton { get; set; }
	private UISprite TopRankSprite { get; set; }
	private WorkerManager WorkerMng { get; set; }

	/* Field */
	private Texture2D _thumbnail = null;
	/// <summary>
	/// Each display property here stores its value only when Awake found its widget. Otherwise the
	/// assignment is dropped and the getter keeps returning the old value.
	/// </summary>
	public Texture2D Thumbnail
	{
		get { return _thumbnail; }
		set
		{
			if(TexThumb == null)
			{
				return;
			}
			this._thumbnail = value;
			TexThumb.mainTexture = this._thumbnail;
		}
	}


	private int _score = 0;
	/// <summary>
	/// The label text comes from CreateRankString, so setting 2 shows "2nd".
	/// </summary>
	public int Rank
	{
		get { return _rank; }
		set
		{
			if(LabelRank == null)
			{
				return;
			}
			this._rank = value;
			LabelRank.text = CreateRankString(_rank);
		}
	}
	private int _rank = 1;

	private string _userName = string.Empty;
	public string UserName
	{
		get { return _userName; }
		set
		{
			if(LabelName == null)
			{
				return;
			}
			this._userName = value;
			LabelName.text = this._userName;
		}
	}

	public int Score
	{
		get { return this._score; }
		set
		{
			if(LabelScore == null)
			{
				return;
			}
			this._score = value;
			LabelScore.text = this._score.ToString();
		}
	}

	public Binding.cRanking Data { get; set; }
	#endregion



	#region MonoBehaviour Method

	/// <summary>
	/// Init
	/// </summary>
	private void Awake()
	{
		LabelRank = Helper.FindChildComponent<UILabel>(gameObject, "RankLabel");
		TexThumb = Helper.FindChildComponent<UITexture>(gameObject, "Thumbnail");
		LabelName = Helper.FindChildComponent<UILabel>(gameObject, "NameLabel");
		LabelScore = Helper.FindChildComponent<UILabel>(gameObject, "ValueLabel");
		LabelScoreUnit = Helper.FindChildComponent<UILabel>(gameObject, "UnitLabel");
		WorkerMng = new WorkerManager();
	}

	/// <summary>
	/// Called once per frame.
	/// </summary>
	void Update ()
	{
		WorkerMng.Update();
	}

	#endregion



	#region Method Field (priovate)

	/// <summary>
	/// Save user data to member variables.
	/// </summary>
	/// <param name="data"><see cref="Binding.cRanking"/></param>
	public void InitWithData(Binding.cRanking data)
	{
		var d = data;
		this.Data = d;

		// isMyData decides two things: whether the friend attachment is skipped and whether the
		// row gets the yellow self styling below.
		bool isMyData = PlaygieController.checkPlaygieIdIsMine(d.friend.playgieId);

		/* Set Friend Attachment */
		if(this.Data.isFriend != 0 && !isMyData)
		{
			GameObject attachment = Helper.InstantiateWithParent(FriendAttachmentPrefabPath, gameObject);
			// LifeButton is only assigned here, which is why later code null-checks it before use.
			LifeButton = Helper.FindChildComponent<LifePresentButton>(attachment, "LifeButtonSprite", true);
		}

		/* Set Top Attachment */
		if(this.Data.rank == 1)
		{
			// First place shows a sprite badge instead of the text rank.
			GameObject attachment = Helper.InstantiateWithParent(TopAttachmentPrefabPath, gameObject);
			TopRankSprite = Helper.FindChildComponent<UISprite>(attachment, "RankTextSprite", true);
			LabelRank.gameObject.SetActive(false); // Hide original rank text
		}

		/* Set Color */
		if(isMyData)
		{
			GameObject attachment = Helper.InstantiateWithParent(SelfAttachmentPrefabPath, gameObject);

			// Text
			LabelName.color = Color.yellow;
			LabelScore.color = Color.yellow;
			LabelScoreUnit.color = Color.yellow;
			LabelRank.color = Color.yellow;

			// Top rank
			if(this.Data.rank == 1)
			{
				// This relies on the first-place block above having run for the same rank, since
				// that block assigns TopRankSprite. Moving this block before it would leave
				// TopRankSprite null here.
				TopRankSprite.color = Color.yellow;
				// On an own first-place row, the self frame from the attachment is turned off,
				// leaving the yellow badge and text.
				Helper.FindChild(attachment, "SelfFrameSprite").SetActive(false);
			}
		}

		/* Get texture */
		WorkerMng.AddWorker(WorkerInitialize());
	}

	/// <summary>
	/// Initialize
	/// </summary>
	/// <returns>IEnumerator</returns>
	private IEnumerator WorkerInitialize()
	{
		/* Set basic data */
		Rank = this.Data.rank;
		UserName = this.Data.friend.name;
		Score = this.Data.score;
		if(LifeButton != null)
		{
			LifeButton.Initialize(this.Data.friend.playgieId);
		}

		// Find icon
		Texture2D icon = null;
		// Keeps yielding and re-checking each time the worker is resumed, until checkIcon reports
		// the icon for this player.
		while(icon == null)
		{
			if(PlaygieController.checkIcon(this.Data.friend.playgieId))
			{
				icon = PlaygieController.getIconTexture(this.Data.friend.playgieId);
				break;
			}
			yield return null;
		}

		// Apply icon
		if(icon != null)
		{
			Thumbnail = icon;
		}

		yield break;
	}

	/// <summary>
	/// Update Present button status
	/// </summary>
	public void UpdatePresentStatus()
	{
		if(LifeButton != null)
		{
			bool isEnable = LifeButton.CheckEnableSend();
		}
	}


	/// <summary>
	/// Make rank string like 1st, 2nd.
	/// </summary>
	/// <param name="rank">Rank</param>
	/// <returns>Rank string</returns>
	private string CreateRankString(int rank)
	{
		// The suffix comes from the last two digits. A tens digit of 1 gives "th" (11th, 12th,
		// 113th); otherwise a ones digit of 1, 2 or 3 gives "st", "nd" or "rd". For example, 23
		// has digit_one 3 and digit_ten 2, giving "23rd"; 112 has digit_ten 1, giving "112th".
		int digit_one = rank % 10;
		int digit_ten = rank / 10 % 10;

		string suf = "th";
		if(digit_ten == 1)
		{
			suf = "th";
		}
		else
		{
			if(digit_one == 1)
			{
				suf = "st";
			}
			else if(digit_one == 2)
			{
				suf = "nd";
			}
			else if(digit_one == 3)
			{
				suf = "rd";
			}
		}

		return rank.ToString() + string.Empty + suf;
	}

	#endregion
}
