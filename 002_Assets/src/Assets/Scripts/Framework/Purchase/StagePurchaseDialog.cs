/*
 * Purchase confirmation dialog showing a price, title, distribution text and message.
 * CreateConfirm builds one through CreateDialog, which stacks it above the others by panel depth
 * and records it in the static _dialogList; SetConfirm then fills the labels and the positive
 * callback. Close removes the dialog from that list and destroys it. CloseForefront and
 * IsExistActiveDialog work over the same list, so only dialogs made through CreateDialog are
 * tracked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace dx2
{
	public class StagePurchaseDialog : MonoBehaviour
	{
		public delegate void DialogButtonCallback();

		#region Constant

		private const string OriginalPrefabPath = "Prefabs/Dialogs/StagePurchaseDialog";
		private const int DialogDefaultDepth = 10;

		/// <summary>
		/// Holds every dialog made by CreateDialog, in creation order, until its Close runs.
		/// </summary>
		private static List<StagePurchaseDialog> _dialogList = new List<StagePurchaseDialog>();

		#endregion



		#region Member Variables

		/* Components */
		private UILabel LabelPrice { get; set; }
		private UILabel LabelTitle { get; set; }
		private UILabel LabelDistribution { get; set; }
		private UILabel LabelMessage { get; set; }
		private UIButton ButtonPurchase { get; set; }
		private UIButton ButtonClose { get; set; }
		private WorkerManager WorkerMng { get; set; }

		/* Callback */
		public DialogButtonCallback OnCloseClick { private get; set; }
		/// <summary>
		/// When a positive callback is set, the OK button does not close the dialog; the callback
		/// has to, for example through Close or CloseForefront. With no callback, OK just closes
		/// it.
		/// </summary>
		public DialogButtonCallback OnPositiveClick { private get; set; }

		/* Fields */
		public bool IsCloseWithDestroy { get; set; }

		private string _priceText = "￥0";
		/// <summary>
		/// Like the other text properties, the value is kept only when Awake found the label;
		/// otherwise the assignment is dropped.
		/// </summary>
		public string PriceText
		{
			get { return _priceText; }
			set
			{
				if(LabelPrice == null)
				{
					return;
				}
				_priceText = value;
				LabelPrice.text = _priceText;
			}
		}

		private string _titleText = string.Empty;
		public string TitleText
		{
			get { return _titleText; }
			set
			{
				if(LabelTitle == null)
				{
					return;
				}
				_titleText = value;
				LabelTitle.text = _titleText;
			}
		}

		private string _distributionText = string.Empty;
		public string DistributionText
		{
			get { return _distributionText; }
			set
			{
				if(LabelDistribution == null)
				{
					return;
				}
				_distributionText = value;
				LabelDistribution.text = _distributionText;
			}
		}

		private string _messageText = string.Empty;
		public string MessageText
		{
			get { return _messageText; }
			set
			{
				if(LabelMessage == null)
				{
					return;
				}
				_messageText = value;
				LabelMessage.text = _messageText;
			}
		}

		private string _inputText = string.Empty;

		#endregion



		#region Static method

		/// <summary>
		/// Make confirm dialog and show.
		/// </summary>
		/// <param name="price">Price.</param>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		/// <param name="positiveCallback">Positive callback.</param>
		/// <param name="isExistClose">If set to <c>true</c> is exist close.</param>
		public static StagePurchaseDialog CreateConfirm(string price, string title, string distribution, string message, DialogButtonCallback positiveCallback, bool isExistClose = true)
		{
			var result = CreateDialog();
			result.SetConfirm(price, title, distribution, message, positiveCallback, isExistClose);

			return result;
		}

		/// <summary>
		/// Sets the confirm.
		/// </summary>
		/// <param name="message">Message.</param>
		public void SetConfirm(string price, string title, string distribution, string message, DialogButtonCallback positiveCallback, bool isExistClose = true)
		{
			PriceText = price;
			TitleText = title;
			DistributionText = distribution;
			MessageText = message;
			OnPositiveClick = positiveCallback;
			// Hides the close button when isExistClose is false. OnCloseClick is left as it was.
			ButtonClose.gameObject.SetActive(isExistClose);
		}

		/// <summary>
		/// Close this dialog.
		/// </summary>
		public void Close()
		{
			foreach(StagePurchaseDialog dialog in _dialogList)
			{
				if(dialog == this)
				{
					// Breaking straight after Remove is required, because continuing to enumerate
					// a List after changing it throws InvalidOperationException.
					_dialogList.Remove(dialog);
					break;
				}
			}
			Destroy(gameObject);
		}

		/// <summary>
		/// Close forefront dialog
		/// </summary>
		public static void CloseForefront()
		{
			StagePurchaseDialog forefront = null;
			UIPanel panel = null;
			foreach(StagePurchaseDialog dialog in _dialogList)
			{
				UIPanel others = dialog.gameObject.GetComponent<UIPanel>();
				// The first dialog seeds the search, and only a strictly deeper panel replaces it,
				// so on equal depth the earlier dialog is closed. An empty list closes nothing.
				if(forefront == null || others.depth > panel.depth)
				{
					forefront = dialog;
					panel = others;
				}
			}

			if(forefront != null)
			{
				forefront.Close();
			}
		}

		/// <summary>
		/// Check whether any dialog is active.
		/// </summary>
		/// <returns>Exist -> true</returns>
		public static bool IsExistActiveDialog()
		{
			foreach(StagePurchaseDialog dialog in _dialogList)
			{
				// A dialog that is still listed but inactive in the hierarchy does not count.
				if(dialog.gameObject.activeInHierarchy)
				{
					return true;
				}
			}
			return false;
		}
		#endregion



		#region MonoBehaviour Method

		private void Awake()
		{
			LabelPrice = Helper.FindChildComponent<UILabel>(gameObject, "PriceLabel");
			LabelTitle = Helper.FindChildComponent<UILabel>(gameObject, "TitleLabel");
			LabelDistribution = Helper.FindChildComponent<UILabel>(gameObject, "DistributionLabel");
			LabelMessage = Helper.FindChildComponent<UILabel>(gameObject, "MessageLabel");
			ButtonPurchase = Helper.FindChildComponent<UIButton>(gameObject, "ButtonPurchase");
			ButtonClose = Helper.FindChildComponent<UIButton>(gameObject, "ButtonClose");
			WorkerMng = new WorkerManager();
			// Defaults to closing on the close button; setting it to false keeps the dialog after
			// OnCloseClick runs.
			IsCloseWithDestroy = true;
		}

		#endregion



		#region Method Field (private)

		/// <summary>
		/// Instantiate a confirm dialog, and return it
		/// </summary>
		/// <returns>StagePurchaseDialog</returns>
		private static StagePurchaseDialog CreateDialog()
		{
			// FindObjectsOfType counts only active objects, and the count is taken before the new
			// dialog exists. With two open dialogs, the new panel gets depth 12, above both.
			int currentDialogCount = FindObjectsOfType<StagePurchaseDialog>().Length;

			GameObject dialogObject = Helper.InstantiateWithParent(OriginalPrefabPath, AppManager.CurrentSceneObject, false);
			StagePurchaseDialog dialog = dialogObject.GetComponent<StagePurchaseDialog>();
			UIPanel panel = dialog.gameObject.GetComponent<UIPanel>();
			panel.depth = currentDialogCount + DialogDefaultDepth;

			_dialogList.Add(dialog);

			return dialog;
		}

		#endregion



		#region Method Field (Public)

		/// <summary>
		/// Close buttin handler
		/// </summary>
		public void OnClickClose_FromNGUI()
		{
			AudioManager.SeOut(SeDataIndex.SE_CANCEL);

			if(OnCloseClick != null)
			{
				OnCloseClick();
			}

			// OnCloseClick has already run by this point, before the dialog is destroyed.
			if(IsCloseWithDestroy)
			{
				Close();
			}
		}

		/// <summary>
		/// OK button handler
		/// </summary>
		public void OnClickPositive_FromNGUI()
		{
			AudioManager.SeOut(SeDataIndex.SE_KETTEI);

			
			if(OnPositiveClick != null)
			{
				OnPositiveClick();
			}
			else
			{
				Close();
			}
		}

		#endregion
	}
}
