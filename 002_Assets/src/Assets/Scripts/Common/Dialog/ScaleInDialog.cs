/*
 * Drives one TweenScale in both directions. InitDialog runs from Awake, guarded to run once; it
 * finds or adds the tween, hooks its finish event and plays it forward. Close plays the same tween
 * backward. OnScaleTweenFinished reads _isClosing to tell which end was reached, then runs the
 * open action, or the close action followed by destroying the object.
 */
using System;
using UnityEngine;

/// <summary>
/// 拡大しながら開き、縮小しながら閉じるダイアログの基底
/// (自身の TweenScale を開く時は順再生、閉じる時は逆再生し、閉じ終わったら破棄する)
/// </summary>
public class ScaleInDialog : MonoBehaviour
{
	#region Valiables
	/// <summary> 開き終わった時の処理 </summary>
	protected Action _openFinishAction;
	/// <summary> 閉じ終わった時の処理 </summary>
	protected Action _closeFinishAction;

	private TweenScale _scaleTweener;
	private bool _isInitialized = false;
	private bool _isClosing = false;
	#endregion // Valiables

	#region Base Methods
	private void Awake()
	{
		InitDialog();
	}
	#endregion // Base Methods

	#region Methods
	/// <summary>
	/// ダイアログの初期化 (拡大して開く)
	/// </summary>
	protected void InitDialog()
	{
		if (_isInitialized)
		{
			return;
		}
		_isInitialized = true;

		_scaleTweener = GetComponent<TweenScale>();
		if (_scaleTweener == null)
		{
			_scaleTweener = gameObject.AddComponent<TweenScale>();
			// These defaults apply only when the object has no TweenScale of its own.
			_scaleTweener.from = new Vector3(0.01f, 0.01f, 1f);
			_scaleTweener.to = Vector3.one;
			_scaleTweener.duration = 0.2f;
		}
		// Set replaces any existing handlers, so the callback is attached only once.
		EventDelegate.Set(_scaleTweener.onFinished, OnScaleTweenFinished);

		_isClosing = false;
		_scaleTweener.ResetToBeginning();
		_scaleTweener.PlayForward();
	}

	/// <summary>
	/// ダイアログを閉じる (縮小してから破棄する)
	/// </summary>
	public void Close()
	{
		// A second Close while the dialog is shrinking is ignored, so the close action and the
		// Destroy happen once.
		if (_isClosing)
		{
			return;
		}
		_isClosing = true;

		// Without a tween the close completes immediately.
		if (_scaleTweener == null)
		{
			OnScaleTweenFinished();
			return;
		}
		_scaleTweener.PlayReverse();
	}

	private void OnScaleTweenFinished()
	{
		if (!_isClosing)
		{
			if (_openFinishAction != null)
			{
				_openFinishAction();
			}
			return;
		}

		if (_closeFinishAction != null)
		{
			_closeFinishAction();
		}
		Destroy(gameObject);
	}
	#endregion // Methods
}
