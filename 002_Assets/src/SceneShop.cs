/*
 * Lays out the shop's item panes once the database is ready, using serialized portrait or
 * landscape settings for the list head, clip area, scroll direction and grid. Each pane's purchase
 * callback is set to OnUpdate, which calls Setup on every pane after a purchase. OnEnable and
 * OnDisable show and hide the "shop" ad slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SceneShop : SceneBase
{
    [SerializeField]
    private GameObject _listHead = null;
    [SerializeField]
    private UIPanel _scrollPanel = null;
    [SerializeField]
    private UIScrollView _scrollView = null;
    [SerializeField]
    private Vector3 _portraitListHead = new Vector3();
    [SerializeField]
    private Vector3 _landscapeListHead = new Vector3();
    [SerializeField]
    private Rect _portraitClippingArea = new Rect();
    [SerializeField]
    private Rect _landscapeClippingArea = new Rect();
    [SerializeField]
    private List<ShopItemPane> _paneList = new List<ShopItemPane>();
    [SerializeField]
    private int _portraitMaxColumns = 2;
    /// <summary>
    /// With 100 columns, the landscape layout keeps panes in one row unless there are more than
    /// 100.
    /// </summary>
    [SerializeField]
    private int _landscapeMaxColumns = 100;
    [SerializeField]
    private Vector2 _portraitListStart = new Vector2();
    [SerializeField]
    private Vector2 _landscapeListStart = new Vector2();
    [SerializeField]
    private Vector2 _portraitStep = new Vector2();
    [SerializeField]
    private Vector2 _landscapeStep = new Vector2();

	// Use this for initialization
	IEnumerator Start()
    {
        yield return StartCoroutine( DataManager.WaitForReadyDatabase() );

        bool isPortrait = AppManager.IsPortrait();

        Vector3 listHeadPos = isPortrait ? _portraitListHead : _landscapeListHead;
        Rect clipRect = isPortrait ? _portraitClippingArea : _landscapeClippingArea;
        Helper.SetPos( _listHead, listHeadPos );

        // Portrait scrolls vertically and landscape horizontally, to match each grid's shape.
        _scrollView.movement = isPortrait ? UIScrollView.Movement.Vertical : UIScrollView.Movement.Horizontal ;
        // The Rect is passed as a Vector4 of x, y, width and height.
        _scrollPanel.baseClipRegion = new Vector4( clipRect.x, clipRect.y, clipRect.width, clipRect.height );

        int maxColumns = isPortrait ? _portraitMaxColumns : _landscapeMaxColumns;
        Vector2 startPos = isPortrait ? _portraitListStart : _landscapeListStart;
        Vector2 step = isPortrait ? _portraitStep : _landscapeStep;
        
        int column = 0;
        int row = 0;

        foreach( ShopItemPane pane in _paneList ) {
            // A pane's position is start plus step times its column and row. With 2 columns, panes
            // 0 and 1 take row 0, pane 2 takes column 0 of row 1, and so on.
            float posX = startPos.x + step.x * column;
            float posY = startPos.y + step.y * row;
            Helper.SetPos( pane.gameObject, posX, posY );

            column++;
            if( column >= maxColumns )
            {
                column = 0;
                row++;
            }

            pane.PurchaseCallback = OnUpdate;
        }

        TransactionManager.Hide();
	}

    /// <summary>
    /// Every pane is set up again, not only the one bought.
    /// </summary>
    void OnUpdate()
    {
        foreach( ShopItemPane pane in _paneList )
        {
            pane.Setup();
        }
    }

    void OnEnable()
    {
        ADGController.show("shop");

        SeltabexGoogleAnalytics.SendScreen("/shop");
    }

    void OnDisable()
    {
        ADGController.hide("shop");
    }
}
