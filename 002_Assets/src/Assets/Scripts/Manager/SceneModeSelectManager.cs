/*
 * Builds the horizontally flicked mode-select page from related-item data or from four built-in
 * entries, and keeps the page pointer in step with the flick position. OnEnable picks the data
 * source. Each path calls resetPanel, then SetupPanel for each item, then setFlick, which passes
 * the page count to Flick and PagePointer. SetupPanel builds on x, pageSize, isPanelTop and the
 * inherited panel list, so a layout must start with a reset. Banners that are not ready yet are
 * filled in later by the asynchronous banner callback, which finds the thumbnail by name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// シーン :【遷移先一覧】画面の管理
/// </summary>
public class SceneModeSelectManager : FlickPanelManager
{
	private PagePointer pagePointer;		//ページ移動器

	private Flick flick;					//制御対象であるFlickスクリプト

	private int pageSize;					//ページの総数

	/// <summary>
	/// Running x position for the next column, advanced by each column's panel width plus space.
	/// </summary>
	private float x = 0f;					//開始時の初期位置


	private float space = 0.015f;		// パネルの間隔

	/// <summary>
	/// For small panels, true means the next one goes in the top slot of a new column.
	/// </summary>
	private bool isPanelTop = true;

	/// <summary>
	/// Flick stays disabled with no pages until setFlick runs, so Update leaves the page pointer
	/// alone until OnEnable has found it.
	/// </summary>
	private void Awake(){
		flick = (Flick)this.GetComponent("Flick");
		flick.enabled = false;
		flick.pageXID = 0;
		flick.pageXMax = 0;
	}

	/// <summary>
	/// 関連サイトを表示する
	/// </summary>
	/// <param name="data"></param>
	private void SetupPanel (Binding.cRelatedItem data)
	{
		string panelName;
		string url = data.url;
		int sizeType = data.sizeType;

		// The Special entry is dropped entirely unless a special stage is active, so it adds no
		// column.
		if (url != null && data.url.Contains("charDX://Special") && !Status.isSpecialStage) {
			return;
		}
		if (url == null){
			return;
		}else if(url.IndexOf("charDX://") >= 0){
			panelName = url.Substring(9);
		}else if (sizeType != 3) {
			panelName = "LargePanelWithURL";
		}else{
			panelName = "SmallPanelWithURL";
		}
		
		GameObject obj = GameObject.Instantiate(Resources.Load ("Prefabs/ModeSelect/" + panelName)) as GameObject;
		obj.transform.parent = this.gameObject.transform;
		
		if (url.IndexOf("charDX://") == -1){
			obj.GetComponent<ActionController>().actionName = "OpenURL_"+url;

		}

		string bannerURL;
		if(sizeType != 3){
			obj.transform.position = new Vector3(x,0.02f,0);

			bannerURL = data.bannerUrlPortrait;
			

			panelXList.Add(x);
			x += obj.transform.Find("Panel").renderer.bounds.size.x + space;
			
			panelXDiff = obj.transform.Find("Panel").renderer.bounds.size.x + space;
			pageSize++;
		}else{
			bannerURL = data.bannerUrlLandscape;

			// Small panels stack two per column. The first sits in the top slot without moving x,
			// and the second goes below it and closes the column. With three small items, the
			// third takes a top slot and is not counted in pageSize.
			if(isPanelTop){
				obj.transform.position = new Vector3(x,0.189f,0);
				isPanelTop = false;
			}else{
				obj.transform.position = new Vector3(x,-0.148f,0);

				panelXList.Add(x);
				x += obj.transform.Find("Panel").renderer.bounds.size.x + space;

				panelXDiff = obj.transform.Find("Panel").renderer.bounds.size.x + space;
				pageSize++;

				isPanelTop = true;
			}
		}

		if(bannerURL == null){
			return;
		}


		//画像の取得が出来ない場合は、バナーの画像を表示しない
		if (!PlaygieController.checkBanner(bannerURL)){
			if(url.IndexOf("charDX://") != 0){
				obj.transform.FindChild("Thumbnail").renderer.enabled = false;
			}
			// Renaming the thumbnail to its banner URL lets getBannerImage find it with
			// GameObject.Find once the banner arrives asynchronously.
			obj.transform.FindChild ("Thumbnail").name = bannerURL;
			return;
		}
		Texture texture = PlaygieController.getBannerTexture (bannerURL);

		obj.transform.FindChild ("Thumbnail").renderer.material.mainTexture = texture;
		obj.transform.FindChild ("Thumbnail").renderer.enabled = true;
	}

	/// <summary>
	/// パネルの再設定
	/// </summary>
	private void resetPanel () {
		foreach (Transform child in this.gameObject.transform) {
			Destroy (child.gameObject);
		}
		panelXDiff = 0.0f;
		pageSize = 0;
		x = 0f;
		isPanelTop = true;
		panelXList.Clear();
	}



	/// <summary>
	/// フレンドバトルのダミーパネル用意
	/// </summary>
	private void createDummyPanel () {
		resetPanel ();
		for(int i = 0;i < 4;i++){
			Binding.cRelatedItem data;
			data = new Binding.cRelatedItem();
			switch (i) {
				case 0:
					data.url = "charDX://WorldTour";
					data.sizeType = 0;
					break;
				case 1:
					data.url = "charDX://GrandPrix";
					data.sizeType = 0;
					break;
				case 2:
					data.url = "charDX://FriendBattle";
					data.sizeType = 0;
					break;
				case 3:
					data.url = "charDX://Special";
					data.sizeType = 0;
					break;
			}

			SetupPanel(data);

		}
		setFlick (1);
	}

	/// <summary>
	/// バナーの画像を取得して表示
	/// </summary>
	/// <param name="bannerURL"></param>
	private void getBannerImage (string bannerURL) {
		GameObject nameObj = GameObject.Find (bannerURL);
		if (nameObj) {
			Texture texture = PlaygieController.getBannerTexture(bannerURL);
			nameObj.renderer.enabled = true;
			nameObj.renderer.material.mainTexture = texture;
		}
	}

	/// <summary>
	/// 関連サイトを取得して表示
	/// </summary>
	private void getRelatedItems () {
		resetPanel ();

		ArrayList array = PlaygieController.getRelatedItem ();
		int targetPos = 0;
		for (int i = 0; i < array.Count; ++i) {
			Binding.cRelatedItem item = (Binding.cRelatedItem)array [i];
			SetupPanel (item);
			// targetPos takes pageSize after this item's column is counted, so a first large item
			// at position 0 gives start page 1.
			if (item.position == 0) 
				targetPos = pageSize;
		}
		setFlick (targetPos);
	}

	/// <summary>
	/// Flickの設定
	/// </summary>
	/// <param name="targetPos">初期Pos.</param>
	private void setFlick (int targetPos) {
		flick.enabled = true;
		flick.pageXID = targetPos;
		// Pages are indexed from zero, so with no panels this is -1.
		flick.pageXMax = pageSize - 1;
		pagePointer.pageNum = pageSize;
		pagePointer.InitPointer ();
	}


	/// <summary>
	/// 有効
	/// </summary>
	private void OnEnable () {

		// Subscribing before the boot check keeps it paired with the unsubscribe in OnDisable,
		// which runs whether or not boot has finished.
		PlaygieController.asyncFetchRelatedItemsCallback += getRelatedItems;
		PlaygieController.asyncFetchBannerCallback += getBannerImage;

		//未起動状態でのsceneloadを拒否
		if (!Status.isBootFinished) {
			return;
		}

		Record.ClearCurrentStatus();


		pagePointer = GameObject.Find("ModeSelectPagePointer").GetComponent(typeof(PagePointer)) as PagePointer;
		pagePointer.pageNum = 0;
		pagePointer.nowPage = 0;
		pagePointer.pointedPage = 0;

		// Fetched related items are used only on iOS and Android, and only when the list is not
		// empty. Other platforms always show the built-in entries.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.Android) {
			
			if (!PlaygieController.checkRelatedItemListEmpty()) {
				getRelatedItems();
			}else{
				createDummyPanel ();
			}
		}else{
			createDummyPanel ();
		}

	}

	private void OnDisable () {

		PlaygieController.asyncFetchRelatedItemsCallback -= getRelatedItems;
		PlaygieController.asyncFetchBannerCallback -= getBannerImage;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update (){
		if (flick.enabled) {
			// Copies the flicked page into the indicator every frame.
			pagePointer.nowPage = flick.pageXID;
		}
	}
}
