/*
 * Builds and manages NGUI pop-up dialogs in four layouts (two buttons, one button, message only,
 * text input) from one of two prefabs. Each static Create method calls CreateDialog, which
 * instantiates the prefab, gives its panel a rising depth and records it in a shared static list.
 * A Set method then fills the labels, stores the callbacks and calls SetType to show, hide and
 * place the buttons, message and input box. The NGUI click handlers either call the stored
 * callbacks or fall back to closing the dialog. Close removes the dialog from the list, and
 * CloseForefront, GetForefront and IsExistActiveDialog search that list by panel depth or by
 * whether the dialog is active.
 */
using System.Text;
using UnityEngine;

using System.Collections.Generic;
using System.Globalization; 

/// <summary>
/// 共通ダイアログ
/// </summary>
public class CommonDialog : ScaleInDialog
{
	#region Constants
	private const string OriginalPrefabPath = "Prefabs/Dialogs/CommonDialog";				// 通常ダイアログプレハブのパス
	private const string OriginalLargePrefabPath = "Prefabs/Dialogs/CommonDialogLarge";		// 大型ダイアログプレハブのパス
	/// <summary>
	/// Added to the count of existing dialogs to give each new panel its depth; see CreateDialog.
	/// </summary>
	private const int DialogDefaultDepth = 15;			// ダイアログデフォルトの深さ
	#endregion // Constants

	#region Enums
	public enum DialogType
	{
		Selectable,			// 選択式ダイアログ
		Confirm,			// 確認式ダイアログ
		Notice,				// お知らせ
		Input,				// 入力式ダイアログ
	}
	#endregion // Enums

	#region Delegates
	/// <summary>
	/// ボタンのコールバック
	/// </summary>
	public delegate void DialogButtonCallback();			
	/// <summary>
	/// ダイアログ入力確認のコールバック
	/// </summary>
	public delegate void DialogInputConfirmCallback(string inputValue);	
	#endregion // Delegates

	#region Valiables
	/// <summary>
	/// Shared by every instance: CreateDialog adds to it and Close removes from it, so a dialog
	/// that was not made by CreateDialog is never found by the static lookups.
	/// </summary>
	private static List<CommonDialog> _dialogList = new List<CommonDialog>();

	/// <summary>
	/// Written only by SetType.
	/// </summary>
	private DialogType _dialogType = DialogType.Selectable;

	/// <summary>
	/// Local positions that SetType applies, set per prefab in the inspector. Confirm and Input
	/// share _confirmButtonPos for their single button.
	/// </summary>
	[SerializeField]
	private Vector3 _confirmButtonPos = Vector3.zero;
	[SerializeField]
	private Vector3 _positiveButtonPos = Vector3.zero;		
	[SerializeField]
	private Vector3 _negativeButtonPos = Vector3.zero;
	[SerializeField]
	private Vector3 _defaultMessagePos = Vector3.zero;
	[SerializeField]
	private Vector3 _noticeMessagePos = Vector3.zero;
	[SerializeField]
	private Vector3 _inputMessagePos = Vector3.zero;

	/// <summary>
	/// Defaults shown until a Set method overwrites them through the property setters.
	/// </summary>
	private string _positiveText = "ＯＫ";
	private string _negativeText = "いいえ";
	private string _messageText = string.Empty;
	private string _inputText = string.Empty;
	#endregion // Valiables

	#region Properties
	private UILabel LabelPositive
	{
		get;
		set;
	}
	
	private UILabel LabelNegative
	{
		get;
		set;
	}
	
	private UILabel LabelMessage
	{
		get;
		set;
	}
	
	private UIButton ButtonPositive
	{
		get;
		set;
	}
	
	private UIButton ButtonNegative
	{
		get;
		set;
	}
	
	private UIButton ButtonClose
	{
		get;
		set;
	}
	
	// ワーカー関連
	private WorkerManager  WorkerMng
	{
		get;
		set;
	}

	public bool IsCloseWithDestroy
	{
		get;
		set;
	}

	/// <summary>
	/// If Awake did not find the label, the setter drops the value without storing it, so the
	/// getter still returns the old text. NegativeText and MessageText follow the same rule.
	/// </summary>
	public string PositiveText
	{
		get { return _positiveText; }
		set 
		{ 
			if(LabelPositive == null)
			{
				return;
			}

			_positiveText = value;
			LabelPositive.text = _positiveText;
		}
	}

	public string NegativeText
	{
		get { return _negativeText; }
		set 
		{ 
			if (LabelNegative == null)
			{
				return;
			}

			_negativeText = value;
			LabelNegative.text = _negativeText;
		}
	}

	public string MessageText
	{
		get { return _messageText; }
		set 
		{ 
			if (LabelMessage == null)
			{
				return;
			}

			_messageText = value;
			LabelMessage.text = _messageText;
		}
	}

	public UIInput InputBox
	{
		get;
		private set;
	}

	/// <summary>
	/// Write-only from outside; the OnClick…_FromNGUI handlers read these callbacks.
	/// </summary>
	public DialogButtonCallback OnCloseClick
	{
		private get;
		set;
	}

	public DialogButtonCallback OnPositiveClick
	{
		private get;
		set;
	}

	public DialogButtonCallback OnNegativeClick
	{
		private get;
		set;
	}

	/// <summary>
	/// When set, this callback takes priority over OnPositiveClick in OnClickPositive_FromNGUI and
	/// receives InputBox.value.
	/// </summary>
	public DialogInputConfirmCallback OnConfirmClick
	{
		private get;
		set;
	}
	#endregion // Properties

	#region Static Methods
	/// <summary>
	/// The Set call relies on Awake having found the child labels and buttons; it dereferences
	/// ButtonClose directly.
	/// </summary>
	public static CommonDialog CreateSelectable(string positiveText, string negativeText, string message,
		DialogButtonCallback positiveCallback, DialogButtonCallback negativeCallback, 
		bool isExistClose = true , bool isLarge = false )
	{
		CommonDialog dialog = CreateDialog( isLarge );
		dialog.SetSelectable(positiveText, negativeText, message, positiveCallback, negativeCallback, isExistClose);
		return dialog;
	}

	public static CommonDialog CreateConfirm(string positiveText, string message,
		DialogButtonCallback positiveCallback, bool isExistClose = true, bool isLarge = false)
	{
		CommonDialog dialog = CreateDialog( isLarge );
		dialog.SetConfirm(positiveText, message, positiveCallback, isExistClose);
		return dialog;
	}

	public static CommonDialog CreateNotice(string message, bool isExistClose = true, bool isLarge = false )
	{
		CommonDialog dialog =CreateDialog( isLarge );
		dialog.SetNotice(message, isExistClose);
		return dialog;
	}

	public static CommonDialog CreateInput( string positiveText, string message, DialogInputConfirmCallback confirmCallback, 
		bool isExistClose = true, bool isLarge = false, int characterLimit = 0, UIInput.KeyboardType keyBoardType = UIInput.KeyboardType.Default, UIInput.Validation validation = UIInput.Validation.None, string placeHolder = "" )
	{
		CommonDialog dialog = CreateDialog( isLarge );
		dialog.SetInput(positiveText, message, confirmCallback, isExistClose);

		// Zero means "keep the prefab's limit", so this method can never set the limit to zero.
		if ( characterLimit != 0 )
		{
			dialog.InputBox.characterLimit = characterLimit;
		}

		// Unlike the other options, the keyboard type is always overwritten; it defaults to
		// Default.
		dialog.InputBox.keyboardType = keyBoardType;

		if ( validation != UIInput.Validation.None )
		{
			dialog.InputBox.validation = validation;
		}

		// A non-empty placeHolder is written into the box's actual value, so the box starts out
		// containing that text rather than showing it as a hint.
		if ( placeHolder != string.Empty )
		{
			dialog.InputBox.value = placeHolder;
		}

		return dialog;
	}
	#endregion // Static Methods

	#region Methods
	// 選択式に設定
	public void SetSelectable(string positiveText, string negativeText, string message,
		DialogButtonCallback positiveCallback, DialogButtonCallback negativeCallback, bool isExistClose = true)
	{
		PositiveText = positiveText;
		NegativeText = negativeText;
		MessageText = message;
		OnPositiveClick = positiveCallback;
		OnNegativeClick = negativeCallback;
		// Clearing OnConfirmClick matters because OnClickPositive_FromNGUI checks it first;
		// otherwise a dialog switched here from Input mode would still call the input callback.
		OnConfirmClick = null;
		SetType(DialogType.Selectable);
		ButtonClose.gameObject.SetActive(isExistClose);
	}


	// 確認式に設定
	public void SetConfirm(string positiveText, string message, DialogButtonCallback positiveCallback, bool isExistClose = true)
	{
		PositiveText = positiveText;
		// The negative text is blanked here; SetType hides the negative button itself.
		NegativeText = string.Empty;
		MessageText = message;
		OnPositiveClick = positiveCallback;
		OnNegativeClick = null;
		OnConfirmClick = null;
		SetType(DialogType.Confirm);
		ButtonClose.gameObject.SetActive(isExistClose);
	}

	// お知らせ
	public void SetNotice(string message, bool isExistClose = true)
	{
		// With all callbacks null and both buttons hidden, a notice can be dismissed only by its
		// close button (if isExistClose is true) or by Close or CloseForefront.
		PositiveText = string.Empty;
		NegativeText = string.Empty;
		MessageText = message;
		OnPositiveClick = null;
		OnNegativeClick = null;
		OnConfirmClick = null;
		SetType(DialogType.Notice);
		ButtonClose.gameObject.SetActive(isExistClose);
	}

	// 入力式に設定
	public void SetInput(string positiveText, string message, DialogInputConfirmCallback confirmCallback, bool isExistClose = true)
	{
		PositiveText = positiveText;
		NegativeText = string.Empty;
		MessageText = message;
		OnPositiveClick = null;
		OnNegativeClick = null;
		OnConfirmClick = confirmCallback;
		SetType(DialogType.Input);
		ButtonClose.gameObject.SetActive(isExistClose);
	}

	/// <summary>
	/// The loop breaks right after Remove because continuing a foreach over a List after removing
	/// from it would make the next MoveNext throw.
	/// </summary>
	public void Close()
	{
		foreach(CommonDialog d in _dialogList)
		{
			if(d == this)
			{
				_dialogList.Remove(d);
				break;
			}
		}
		base.Close();
	}

	/// <summary>
	/// 一番前面のダイアログを閉じる
	/// </summary>
	public static void CloseForefront()
	{
		// Ties go to the earlier-listed dialog because the comparison is strict: depths 15, 17, 17
		// select the first 17. An empty list leaves dialog null, and nothing is closed.
		CommonDialog dialog = null;
		UIPanel dialogPanel = null;
		foreach(CommonDialog obj in _dialogList)
		{
			UIPanel panel = obj.gameObject.GetComponent<UIPanel>();
			if(dialog == null || panel.depth > dialogPanel.depth)
			{
				dialog = obj;
				dialogPanel = panel;
			}
		}

		if(dialog != null)
		{
			dialog.Close();
		}
	}

	/// <summary>
	/// 一番前面のダイアログを取得
	/// </summary>
	public static CommonDialog GetForefront()
	{
		// Uses the same depth scan as CloseForefront and returns null when the list is empty.
		CommonDialog dialog = null;
		UIPanel dialogPanel = null;
		foreach(CommonDialog obj in _dialogList)
		{
			UIPanel panel = obj.gameObject.GetComponent<UIPanel>();
			if(dialog == null || panel.depth > dialogPanel.depth)
			{
				dialog = obj;
				dialogPanel = panel;
			}
		}

		return dialog;
	}

	/// <summary>
	/// 存在している有効なダイアログがあるかを取得する
	/// </summary>
	public static bool IsExistActiveDialog()
	{
		// Only dialogs active in the hierarchy count; a listed but deactivated dialog does not.
		foreach(CommonDialog d in _dialogList)
		{
			if(d.gameObject.activeInHierarchy)
			{
				return true;
			}
		}

		return false;
	}
	#endregion // Methods

	#region Base Methods
	/// <summary>
	/// The child names must match the prefab hierarchy. IsCloseWithDestroy defaults to true here,
	/// so a caller that wants the close button to leave the dialog open must set it to false after
	/// creating the dialog.
	/// </summary>
	private void Awake()
	{
		LabelPositive = Helper.FindChildComponent<UILabel>(gameObject, "PositiveLabel", true);
		LabelNegative = Helper.FindChildComponent<UILabel>(gameObject, "NegativeLabel", true);
		LabelMessage = Helper.FindChildComponent<UILabel>(gameObject, "MessageLabel", true);

		InputBox = Helper.FindChildComponent<UIInput>(gameObject, "InputLabel" , true);

		ButtonPositive = Helper.FindChildComponent<UIButton>(gameObject, "ButtonPositive", true);
		ButtonNegative = Helper.FindChildComponent<UIButton>(gameObject, "ButtonNegative", true);
		ButtonClose = Helper.FindChildComponent<UIButton>(gameObject, "ButtonClose", true);

		WorkerMng = new WorkerManager();
		
		IsCloseWithDestroy = true;

		InitDialog();
	}
	#endregion // Base Methods

	#region Create Methods
	/// <summary>
	/// ダイアログを生成する
	/// </summary>
	private static CommonDialog CreateDialog(bool isLarge = false )
	{
        // Depth is the number of CommonDialog objects found before instantiation plus 15. With two
        // found, the new panel gets depth 17 and sits above them. FindObjectsOfType returns only
        // active objects, so inactive dialogs do not raise the count.
        int count = FindObjectsOfType<CommonDialog>().Length;
        // プレハブ生成
		string prefabPath = isLarge ? OriginalLargePrefabPath : OriginalPrefabPath;
		GameObject dialogObj = Helper.InstantiateWithParent(prefabPath, AppManager.CurrentSceneObject , false);
        CommonDialog dialog = dialogObj.GetComponent<CommonDialog>();
		UIPanel panel = dialog.gameObject.GetComponent<UIPanel>();
		panel.depth = count + DialogDefaultDepth;
		_dialogList.Add(dialog);

		return dialog;
	}
	#endregion // Create Methods

	#region Demo Methods
	// タイプごとの表示設定
	private void SetType(DialogType type)
	{
		// Every branch sets the active state of both buttons and the input box, so switching an
		// existing dialog to another type fully replaces its layout. The Set methods handle the
		// close button separately.
		_dialogType = type;
		switch(type)
		{
			case DialogType.Selectable:
				ButtonPositive.gameObject.SetActive(true);
				ButtonNegative.gameObject.SetActive(true);
				InputBox.gameObject.SetActive(false);

				Helper.SetPos(ButtonPositive.gameObject, _positiveButtonPos);
				Helper.SetPos(ButtonNegative.gameObject, _negativeButtonPos);
				Helper.SetPos(LabelMessage.gameObject, _defaultMessagePos);

				break;
			case DialogType.Confirm:
				ButtonPositive.gameObject.SetActive(true);
				ButtonNegative.gameObject.SetActive(false);
				InputBox.gameObject.SetActive(false);

				Helper.SetPos(ButtonPositive.gameObject, _confirmButtonPos);
				Helper.SetPos(LabelMessage.gameObject, _defaultMessagePos);

				break;
			case DialogType.Notice:
				ButtonPositive.gameObject.SetActive(false);
				ButtonNegative.gameObject.SetActive(false);
				InputBox.gameObject.SetActive(false);

				Helper.SetPos(LabelMessage.gameObject, _noticeMessagePos);

				break;
					
			case DialogType.Input:
				ButtonPositive.gameObject.SetActive(true);
				ButtonNegative.gameObject.SetActive(false);
				InputBox.gameObject.SetActive(true);
				// Hooks OnChangeText to the box's change event so that each edit is filtered.
				EventDelegate.Add(InputBox.onChange, OnChangeText); 

				Helper.SetPos(ButtonPositive.gameObject, _confirmButtonPos);
				Helper.SetPos(LabelMessage.gameObject, _inputMessagePos);

				break;

		}
	}

    /// <summary>
	/// Unicode対策
	/// </summary>
	public void OnChangeText()
	{
		// Keeps only text elements that are one UTF-16 char long, which drops surrogate pairs such
		// as most emoji and combining sequences. For example, "a" followed by 'e' plus a combining
		// accent forms one element of length 2, which is dropped, leaving "a".
		string tStr = InputBox.value;

		// Empty input is left alone, with no rebuild.
		if ( tStr.Length != 0 )
		{
			StringBuilder tSb = new StringBuilder();

			TextElementEnumerator tElem = StringInfo.GetTextElementEnumerator( tStr );

			// Reset places the enumerator before the first element, so the first MoveNext yields
			// element 0.
			tElem.Reset();

			while ( tElem.MoveNext() )
			{
				string tTextElem = tElem.GetTextElement();

				if ( 1 < tTextElem.Length )
				{
					continue;
				}

				tSb.Append( tTextElem );
			}

			InputBox.value = tSb.ToString();
		}
	}

	public void OnClickClose_FromNGUI()
	{
		// The cancel sound plays before the callback, whether or not the dialog then closes.
		AudioManager.SeOut(SeDataIndex.SE_CANCEL);

		if (OnCloseClick != null)
		{
			OnCloseClick();
		}

		if ( IsCloseWithDestroy )
		{
			Close();
		}
	}

	public void OnClickPositive_FromNGUI()
	{
		// Precedence is the input callback, then the positive callback, then a default of the
		// cancel sound plus Close. When a callback runs, the dialog stays open, so the callback
		// must close it.
		if (OnConfirmClick != null)
		{
			OnConfirmClick(InputBox.value);
		}
		else if (OnPositiveClick != null)
		{
			OnPositiveClick();
		}
		else
		{
			AudioManager.SeOut(SeDataIndex.SE_CANCEL);
			Close();
		}
	}

	public void OnClickNegative_FromNGUI()
	{
		// With no callback, the negative button plays SE_KETTEI and closes. This is the opposite
		// sound pairing from the positive button's default.
		if (OnNegativeClick != null)
		{
			OnNegativeClick();
		}
		else
		{
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);
			Close();
		}
	}
	#endregion // Demo Methods
}
