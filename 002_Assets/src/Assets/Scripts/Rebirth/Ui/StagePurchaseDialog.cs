/*
 * A purchase prompt for a stage. Create instantiates the prefab, parents it and hides the movie
 * button when no movie action is given. It then stores the buy action and fills the sprites and
 * labels from the shop info. The buy and movie buttons play a sound and invoke their actions.
 * Close plays the scale tween in reverse, and the tween-finish handler destroys the object only
 * after a close.
 */
using UnityEngine;

public class StagePurchaseDialog : MonoBehaviour {

	public delegate void ActionHandler ( );

	[SerializeField]
	private TweenScale Tweener;

	private UISprite _stageTitle;
	private UISprite _thumbnail;
	private UILabel _descriptionLabel;
	private UILabel _priceLabel;

	private ActionHandler _movieAction;
	private ActionHandler _buyAction;

	private ShopItemInfo _shopInfo;

	private bool _closeTrigger;

	void Awake () {
		_stageTitle = Helper.FindChildComponent<UISprite>( gameObject, "StageTitle" );
		_thumbnail = Helper.FindChildComponent<UISprite>( gameObject, "Thumbnail" );
		_descriptionLabel = Helper.FindChildComponent<UILabel>( gameObject, "DescriptionLabel" );
		_priceLabel = Helper.FindChildComponent<UILabel>( gameObject, "PriceLabel" );
	}
	
	/// <summary>
	/// 生成
	/// </summary>
	public static StagePurchaseDialog Create ( ShopItemInfo shopInfo, string thumbName, string titleName,
			ActionHandler buyAction = null, ActionHandler movieAction = null, GameObject parent = null ){
		
		// Init uses the child references that Awake looks up.
		StagePurchaseDialog dialog = Helper.Instantiate<StagePurchaseDialog>( "Prefabs/Common/StagePurchaseDialog" );
		Helper.SetParent( dialog.gameObject, parent ?? AppManager.CurrentSceneObject );
		
		// general
		if ( movieAction == null ) {
			Helper.FindChild( dialog.gameObject, "MovieButton" ).SetActive( false );
		}
		else {
			dialog._movieAction = movieAction;
		}
		
		dialog._buyAction = buyAction;
		dialog.Init( shopInfo, thumbName, titleName );
		
		return dialog;
	}

	private void Init ( ShopItemInfo shopInfo, string thumbName, string titleName ) {
		_shopInfo = shopInfo;
		_thumbnail.spriteName = thumbName;
		_stageTitle.spriteName = titleName;
		// The price is always shown as a number, with no free or sold-out text, and the
		// description is used as stored.
		_priceLabel.text = "￥" + _shopInfo.Price;
		_descriptionLabel.text = _shopInfo.Description;
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close () {
		// The flag separates the closing reverse tween from the opening one, since both end in
		// OnTweenFinish_FromNGUI.
		_closeTrigger = true;
		Tweener.PlayReverse();
	}
	
	public void OnCloseClick_FromNGUI () {
		AudioManager.SeOut( SeDataIndex.SE_CANCEL );
		Close();
	}

	public void OnMovieClick_FromNGUI () {
		AudioManager.SeOut( SeDataIndex.SE_KETTEI );
		if ( _movieAction != null ) {
			_movieAction();
		}
	}

	public void OnBuyClick_FromNGUI () {
		AudioManager.SeOut( SeDataIndex.SE_KETTEI );
		
		if ( _buyAction != null ) {
			_buyAction();
		}
	}

	public void OnTweenFinish_FromNGUI () {
		if ( _closeTrigger ) {
			// Rewinds the tween before the object is destroyed.
			Tweener.ResetToBeginning();
			
			// for shadow
			DestroyImmediate( gameObject );
		}
	}
}
