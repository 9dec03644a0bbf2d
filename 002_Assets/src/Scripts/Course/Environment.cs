/*
 * Animates a GUITexture sky that alternates between two backgrounds. When texture[0] is taller
 * than the screen, scroll climbs to that overflow and back down, and each return to zero flips
 * day. The eased scroll offsets the background and lifts texture[2] by day or texture[3] by night,
 * while slide swings that body sideways. Near the end of each descent, the current background
 * fades against the other one. texture needs at least five entries, and index 4 seeds the first
 * star.
 */
using UnityEngine;

// ゲーム環境を設定するクラス
public class Environment : MonoBehaviour {
    // 背景のテクスチャ
    public GUITexture[] texture;

    public bool day = true;
    public bool up = true;
    // 太陽・地面の変動する速さ
    public float speed = 0.5f;

    // 太陽・地面の表現のためのクラス変数
    public float rotate;
    public float diff;

    private float scroll;
    private float slide;
    private int skyHeight;
    private float brightness;
    
    private GameManager game;
    
    // 星の表現のためのクラス変数
    public int star_num = 100;
    private GUITexture[] stars;
    private Color[] star_color;
    private Vector2[] star_pos;
    public float starVisibleBrightness = 0.42f;

    void Start() {
        // Stars get random screen positions and fully transparent colours. Only stars[0] is set,
        // reusing texture[4] with a random 1×1 pixel inset.
        game = FindObjectOfType(typeof(GameManager)) as GameManager;

        // 太陽・地面を表すclassの初期化
        slide = 0;
        scroll = 0;
        rotate = 0;
        diff = 0;

        // 星の表現のためのclass変数の初期化
        star_color = new Color[star_num];
        star_pos = new Vector2[star_num];
        for (int i = 0; i < star_num; i++) {
            star_pos[i] = new Vector2(Random.Range(0, Screen.width), Random.Range(0, Screen.height));
            star_color[i] = new Color(1f, 1f, 1f, 0f);
        }
        texture[4].color = new Color(1f, 1f, 1f, 1f);
        stars = new GUITexture[star_num];
        stars[0] = texture[4];
        stars[0].pixelInset = new Rect(Random.Range(0, Screen.width), Random.Range(0, Screen.height), 1f, 1f);
        stars[0].color = new Color(0.5f, 0.5f, 0.5f, 0f);
    }

    void Update() {
        // The Unity object check lets Update run unpaused when no GameManager exists.
        if (game && game.IsPaused()) {
            return;
        }

        slide += speed * Time.deltaTime;

        // Overflow of the background in pixels: a 1024-pixel texture on a 768-pixel screen gives
        // 256.
        skyHeight = texture[0].texture.height - Screen.height;

        if(skyHeight > 0) {

            #region Day or Night
            if (up) {
                // With speed 0.5 and an overflow of 256, the climb takes 512 seconds.
                scroll += speed * Time.deltaTime;
                // 時間の切り替わる瞬間

                if (scroll >= skyHeight) {
                    scroll = skyHeight;
                    up = false;
                }
            }
            else {
                scroll -= speed * Time.fixedDeltaTime;
                // 時間の切り替わる瞬間
                if (scroll <= 0) {
                    // Reaching zero completes a cycle: day flips and slide restarts, so the
                    // sideways swing restarts for the new sky.
                    up = true;
                    day = !day;
                    scroll = 0;
                    slide = 0;
                }
            }
            #endregion

            #region Brightness
            if (day) {
                brightness = 0.5f + scroll / skyHeight * 3f * 0.5f;
            }
            else {
                brightness = 0.5f - scroll / skyHeight * 3f * 0.5f;
            }
            brightness = Mathf.Clamp(brightness, 0.15f, 1.0f);
            #endregion

            // diff eases from 0 to skyHeight along a quarter sine: skyHeight 256 and scroll 128
            // give sin(π/4)·256 ≈ 181. rotate starts at half the screen width and reaches 0 when
            // slide equals skyHeight.
            diff = Mathf.Sin(scroll / skyHeight * 3.1415926535f / 2) * skyHeight;
            rotate = Mathf.Cos(slide / skyHeight * 3.1415926535f / 2) * Screen.width / 2;

            #region Sun and Moon
            if (day) {
                float a = 0.5f;
                // During the descent, the other background is shown at z -100 with alpha 0.5,
                // while this one at z -99 fades: a is 0.5 above scroll 50 and scroll·0.01 below
                // it, so 0.25 at scroll 25.
                if (up == false && scroll <= skyHeight) {
                    texture[1].transform.localPosition = new Vector3(0, 0, -100);
                    texture[1].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                    texture[1].pixelInset = new Rect(0, -(diff), Screen.width, texture[1].texture.height);
                    a = (scroll <= 50 ? scroll * 0.02f : 1) * 0.5f;
                }
                else {
                    texture[1].color = new Color(0.5f, 0.5f, 0.5f, 0f);
                }
                texture[0].transform.localPosition = new Vector3(0, 0, -99);
                texture[0].color = new Color(0.5f, 0.5f, 0.5f, a);
                texture[0].pixelInset = new Rect(0, -(diff), Screen.width, texture[0].texture.height);
                // The body is centred, shifted left by rotate, and raised with diff; at diff =
                // skyHeight its top reaches the top of the screen.
                texture[2].pixelInset = new Rect(Screen.width / 2 - texture[2].pixelInset.width / 2 - rotate, diff / skyHeight * Screen.height - texture[2].pixelInset.height, texture[2].pixelInset.width, texture[2].pixelInset.height);
                texture[2].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                texture[3].color = new Color(0.5f, 0.5f, 0.5f, 0f);
            }
            else {
                // Night mirrors day, with textures 0 and 1 and textures 2 and 3 swapped.
                float a = 0.5f;
                if (up == false && scroll <= skyHeight) {
                    texture[0].transform.localPosition = new Vector3(0, 0, -100);
                    texture[0].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                    texture[0].pixelInset = new Rect(0, -(diff), Screen.width, texture[0].texture.height);
                    a = (scroll <= 50 ? scroll * 0.02f : 1) * 0.5f;
                }
                else {
                    texture[0].color = new Color(0.5f, 0.5f, 0.5f, 0f);
                }
                texture[1].transform.localPosition = new Vector3(0, 0, -99);
                texture[1].color = new Color(0.5f, 0.5f, 0.5f, a);
                texture[1].pixelInset = new Rect(0, -(diff), Screen.width, texture[1].texture.height);
                texture[3].pixelInset = new Rect(Screen.width / 2 - texture[3].pixelInset.width / 2 - rotate, diff / skyHeight * Screen.height - texture[3].pixelInset.height, texture[3].pixelInset.width, texture[3].pixelInset.height);
                texture[3].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                texture[2].color = new Color(0.5f, 0.5f, 0.5f, 0f);
            }
            #endregion
        }
        else {
            // 画像が画面内に収まった時
            texture[0].pixelInset = new Rect(0, 0, Screen.width, Screen.height);
            texture[0].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            texture[1].color = new Color(0.5f, 0.5f, 0.5f, 0f);
        }
    }
}
