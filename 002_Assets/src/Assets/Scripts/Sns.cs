/*
 * Builds a Japanese share message from a type code (0 to 3) and a caller-supplied value, then
 * shares it to LINE or Twitter, and can also show a screen capture in a UI texture. LINE sharing
 * is immediate: the message is URL-escaped and opened as a LINE link. Twitter sharing stores the
 * message in the shared `message` field, and a coroutine waits for the end of the frame before
 * capturing the screen and posting through `TwitterUtils`. If that post reports false, the Twitter
 * web intent URL is opened instead.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using JsonFx.Json;
using LitJson;

// ===========================================================
// ソーシャルネットワークと同期を取るクラス
// ===========================================================
public class Sns : MonoBehaviour {

    // 暫定URL
    public const string SITE_URL = "";

    //メッセージ初期化
    public const string MESSAGE_GRANDPRIX = "（アプリ名）！グランプリに挑戦！！\n（走行距離）まで到達！！\n（アプリURL）\nこの記録超えられる？";

    public const string hash = " #チャリ走";
    private const string FACEBOOK_APP_ID = "";

    /// <summary>
    /// Set by the feed methods and read later by the `PostToTwitter` coroutine, so a second call
    /// before the coroutine runs replaces the text it posts.
    /// </summary>
    public string message;

    [SerializeField]
    private bool twitterOldType;

    private void Start() {
    }

    // LINEに共有
    public void OnFeedLINE(int type, string value) {
        //大文字だと … URLエンコードエラー
        string appname = "チャリ走";

        // A type outside 0 to 3 leaves `message` as it was, so the previous text is shared again.
        if (type == 0) {
            message = appname + "！" + value + "に挑戦！\n体力が無くなったくらいじゃ諦めない！\n\nみんなで遊ぼう！";
        }
        else if (type == 1) {
            message = appname + "！" + value + "を解放！\n\nこれより先に進めるかな？";
        }
        else if (type == 2) {
			message = appname + "！グランプリに挑戦！！\n今は" + value + "だけど…まだまだ走るぞ！\n";
		}
		else if (type == 3) {
			message = appname +"！グランプリに挑戦！！\n" + value + "まで到達！！\nこの記録超えられる？";
		}

        // Only the message is sent here; the hashtag is added only in the Twitter fallback.
        string url = "http://line.naver.jp/R/msg/text/?" +  WWW.EscapeURL(message, Encoding.UTF8);
        Application.OpenURL(url);
    }

    // Twitterに共有
    public void OnFeedTwitter(int type, string value) {

        //大文字だと … URLエンコードエラー
        string appname = ("チャリ走");

        if (type == 0) {
            message = appname + "！" + value + "に挑戦！\n体力が無くなったくらいじゃ諦めない！\n\nみんなで遊ぼう！";
        }
        else if (type == 1) {
            message = appname + "！" + value + "を解放！\n\nこれより先に進めるかな？";
        }
        else if (type == 2) {
			message = appname + "！グランプリに挑戦！！\n今は" + value + "だけど…まだまだ走るぞ！\n";
		}
		else if (type == 3) {
			message = appname + "！グランプリに挑戦！！\n" + value + "まで到達！！\nこの記録超えられる？";
		}

        // Started by name, so the coroutine reads `message` one frame later rather than receiving
        // it as an argument.
        StartCoroutine ("PostToTwitter");
    }

    private IEnumerator PostToTwitter () {
        // `ReadPixels` needs rendering of the frame to be complete, so the capture waits for the
        // end of the frame.
        yield return new WaitForEndOfFrame (); // wait for next frame to capture screen
        bool Available = PostToTwitterWithScreenCapture (message);

        if (!Available) {
            // Reached when the capture post returns false; the message gets two newlines and the
            // hashtag before escaping.
            string url = "https://twitter.com/intent/tweet?text=" +  WWW.EscapeURL(message + "\n\n" + hash);
            Application.OpenURL(url);
        }   
    }

    public static bool PostToTwitterWithScreenCapture(string msg) {
        int adHeight = 0;
        {
            UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (root != null) {
                // Integer math, for example a 1136 pixel screen with a `manualHeight` of 640 gives
                // 113600 / 640 = 177 pixels. A strip that tall is left out of the capture.
                adHeight = Screen.height * 100 / root.manualHeight;
            }
        }

        Texture2D texture = new Texture2D(Screen.width, Screen.height - adHeight, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height - adHeight), 0, 0);
        texture.Apply();
        return PostToTwitterWithScreenCapture(msg, texture);
    }
    
    public static bool PostToTwitterWithScreenCapture(string msg, Texture2D texture) {
        bool makereFlag = TwitterUtils.Post(msg, hash, texture);
        Destroy(texture); // 共有処理を終了したら破棄しないとダメ
        return makereFlag;
    }

    // スクリーンショットをテクスチャに表示
    public void OnDirectPrintTexture(UITexture target) {
        StartCoroutine("PostToPrintTexture", target);
    }

    private IEnumerator PostToPrintTexture(UITexture target) {
        yield return new WaitForEndOfFrame(); // wait for next frame to capture screen
        int adHeight = 0;
        {
            UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (root != null) {
                adHeight = Screen.height * 100 / root.manualHeight;
            }
        }
        Texture2D texture = new Texture2D(Screen.width, Screen.height - adHeight, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height - adHeight), 0, 0);
        texture.Apply();
        // The new texture is handed to `target` and is not destroyed here, unlike the Twitter
        // path.
        target.mainTexture = texture;
    }
}
