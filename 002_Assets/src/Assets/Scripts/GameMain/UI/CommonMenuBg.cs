/*
 * Gathers the background menu's named UIAnchor children into one list in Awake, so SyncUICamera
 * can point each of them at the scene's UI camera. SyncUICamera depends on that list, so it must
 * run only after Awake has succeeded on the singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonMenuBg : SingletonMonoBehaviour<CommonMenuBg> {

    UIAnchor AnchorTop { get; set; }
    UIAnchor AnchorTopLeft { get; set; }
    UIAnchor AnchorTopRight { get; set; }
    UIAnchor AnchorCenter { get; set; }
    UIAnchor AnchorBottom { get; set; }
    UIAnchor AnchorBottomLeft { get; set; }
    UIAnchor AnchorBottomRight { get; set; }

    UIAnchor AnchorStockButton { get; set; }    //画面右上配置のアンカー
    UIAnchor AnchorConfigButton { get; set; }

    UIAnchor AnchorRestoreButton { get; set; }    //画面右下配置のアンカー

    List<UIAnchor> AnchorList { get; set; }


    void Awake() {
        if (CheckInstance()) {
            AnchorTop = Helper.FindChildComponent<UIAnchor>(gameObject, "AnchorTop");
            AnchorTopLeft = Helper.FindChildComponent<UIAnchor>(gameObject, "AnchorTopLeft");
            AnchorTopRight = Helper.FindChildComponent<UIAnchor>(gameObject, "AnchorTopRight");
            AnchorCenter = Helper.FindChildComponent<UIAnchor>(gameObject, "AnchorCenter");
            AnchorBottom = Helper.FindChildComponent<UIAnchor>(gameObject, "AnchorBottom");
            AnchorBottomLeft = Helper.FindChildComponent<UIAnchor>(gameObject, "AnchorBottomLeft");
            AnchorBottomRight = Helper.FindChildComponent<UIAnchor>(gameObject, "AnchorBottomRight");
            AnchorStockButton = Helper.FindChildComponent<UIAnchor>(gameObject, "StockButtonAnchorTopRight");
            AnchorConfigButton = Helper.FindChildComponent<UIAnchor>(gameObject, "ConfigButtonAnchorTopLeft");

            // The list holds the nine anchors found above, in a fixed order; anchors not added
            // here are not touched by SyncUICamera.
            AnchorList = new List<UIAnchor>();
            AnchorList.Add(AnchorTop);
            AnchorList.Add(AnchorTopLeft);
            AnchorList.Add(AnchorTopRight);
            AnchorList.Add(AnchorCenter);
            AnchorList.Add(AnchorBottom);
            AnchorList.Add(AnchorBottomLeft);
            AnchorList.Add(AnchorBottomRight);
            AnchorList.Add(AnchorStockButton);
            AnchorList.Add(AnchorConfigButton);
        }
    }

    /// <summary>
    /// Returns without changes if the scene has no UICamera or it has no Camera; otherwise assigns
    /// that camera to every anchor in AnchorList.
    /// </summary>
    public static void SyncUICamera() {
        var target = GameObject.FindObjectOfType<UICamera>();
        if (target == null) return;
        var cam = target.GetComponent<Camera>();
        if (cam == null) return;

        foreach (var obj in Instance.AnchorList) {
            obj.uiCamera = cam;
        }
    }
}
