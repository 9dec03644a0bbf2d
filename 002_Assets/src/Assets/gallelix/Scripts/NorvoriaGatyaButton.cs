/*
 * Lets the player redeem a 16-character code for a special gacha. A click opens an input dialog,
 * and CheckID closes it and rejects offline devices or wrong lengths. Post then sends the code, a
 * fixed item key and the device identifier as JSON to a begin-transaction endpoint while a notice
 * dialog is shown. On a successful reply the NORVORIA gacha animation starts, and the returned
 * transaction object is posted to an end-transaction endpoint, whose result is only logged. A
 * network failure at either step shows the same error dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NorvoriaGatyaButton : MonoBehaviour {

    // Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

    }

	void OnClick()
	{
        if (GatyaWindow.isAnimation)
        {
            return;
        }

        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        CommonDialog dialog = CommonDialog.CreateInput(
        "送る",
        "16桁のコードを入力してください",
        (string str) => {
           // The entered text is passed on unchanged; CheckID closes this input dialog itself.
           CheckID(str);
        },
        true, false, 16, UIInput.KeyboardType.EmailAddress, UIInput.Validation.Alphanumeric, string.Empty
        );
	}

    void CheckID(string str)
    {
        // The input dialog is closed first, so any message shown below replaces it.
        CommonDialog.CloseForefront();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            CommonDialog.CreateConfirm("OK", "インターネットに接続されていません", null, false, false);
            return;
        }
        // Only an exact length of 16 passes; for example, a 15-character entry shows the
        // invalid-ID message and sends nothing.
        if (str.Length != 16)
        {
            CommonDialog.CreateConfirm("OK", "IDが不適切です", null, false, false);
            return;
        }
        ConnectServerForCheckNorvoriaID(str);
    }

    private void ConnectServerForCheckNorvoriaID(string itemCode)
    {
        CommonDialog.CreateNotice("通信中...", false, false);

        Debug.Log(itemCode);
        //通信開始
        StartCoroutine(Post(itemCode));
    }

    //itemCodeをサーバーに送信してトランザクションの発生を試み、
    //成功時にはガチャを引かせる
    IEnumerator Post(string itemCode)
    {
        // POSTデータ
        var data = new LitJson.JsonData();
        data["item_key"] = "ITEM_KEY_PLACEHOLDER";
        data["client_guid"] = SystemInfo.deviceUniqueIdentifier; ;
        data["itemcode"] = itemCode;
        Debug.Log(SystemInfo.deviceUniqueIdentifier);
        // POST送信のためbyte列に変換
        // エンコードはURLに応じて。これはUTF-8
        var postBytes = System.Text.Encoding.Default.GetBytes(data.ToJson());
        // HTTPヘッダ    (通常のPOST送信と同じように指定可能。Basic認証も可)
        var headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        // URLはhttpsでもOK
        string url = "https://transactions.example/api/begin_transaction/";

        // POST通信開始
        WWW www = new WWW(url, postBytes, headers);
        // 待機。以下はコルーチン内の処理
        yield return www;

        // Closes the in-progress notice opened by ConnectServerForCheckNorvoriaID before any
        // result dialog is created.
        CommonDialog.CloseForefront();
        // 結果確認
        Debug.Log(www.text);
        if (www.error == null)
        {
            SuccessPost(LitJson.JsonMapper.ToObject(www.text));
        }
        else
        {
            ErrorPost();
        }
    }

    void SuccessPost(LitJson.JsonData json)
    {
        // The reply's success flag decides the outcome. The transaction id and secret are read but
        // only the id is logged, and the whole transaction object is re-serialized as the body of
        // the closing request.
        if ((bool)json["success"])
        {
            int transaction_id = (int)json["transaction"]["transaction_id"];
            string transaction_secret = (string)json["transaction"]["transaction_secret"];
            Debug.Log(transaction_id);
            GatyaWindow.GatyaType type = GatyaWindow.GatyaType.NORVORIA;
            GameObject.Find("GatyaWindow").GetComponent<GatyaWindow>().StartGatyaAnimation(type);
            StartCoroutine(PostForCloseTransacton(LitJson.JsonMapper.ToJson(json ["transaction"])));
        }
        else
        {
            string message = "入力されたIDは使用できません";
            // Only the not-exists error gets its own message; any other error value keeps the
            // generic unusable-ID text.
            if ((string)json["error"] == "not-exists")
            {
                message = "入力されたIDは存在していません";
            }
            CommonDialog.CreateConfirm("OK", message, null, false, false);
        }
    }

    void ErrorPost()
    {
        CommonDialog.CreateConfirm("OK", "通信障害が発生しました。\n時間をおいてから再送してください。", null, false, false);
    }

    IEnumerator PostForCloseTransacton(string transaction)
    {
        // POST送信のためbyte列に変換
        // エンコードはURLに応じて。これはUTF-8
        var postBytes = System.Text.Encoding.Default.GetBytes(transaction);
        // HTTPヘッダ    (通常のPOST送信と同じように指定可能。Basic認証も可)
        var headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        // URLはhttpsでもOK
        string url = "https://transactions.example/api/end_transaction/";

        // POST通信開始
        WWW www = new WWW(url, postBytes, headers);
        // 待機。以下はコルーチン内の処理
        yield return www;

        CommonDialog.CloseForefront();
        // 結果確認
        Debug.Log(www.text);
        if (www.error == null)
        {
            EndTransaction(LitJson.JsonMapper.ToObject(www.text));
        }
        else
        {
            // A failed closing request shows the same retry message as a failed begin request.
            ErrorPost();
        }
    }

    public void EndTransaction(LitJson.JsonData json)
    {
        if ((bool)json["success"])
        {
            Debug.Log("end transaction");
        }
        else
        {
            Debug.Log("failed end transaction");
        }
    }
}
