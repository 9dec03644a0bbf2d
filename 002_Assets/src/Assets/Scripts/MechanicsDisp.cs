/*
 * Declares the shared state of the MechanicsDisp component: fixed tint colors, lookup tables and
 * size constants, plus references and a flag that start out null or false. Start has an empty
 * body, so nothing is set up when Unity calls it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class MechanicsDisp : MonoBehaviour
{
    //コマ画像テクスチャ
    public GameObject[] prefabPartsSets;

    //攻撃エフェクトパーツ（４種類）
    public GameObject[] prefabEffect;


    //アイテムの絵とMESHを区別するため、MESHの色を変えて判別する.
    UnityEngine.Color FadeColor = new Color(1, 1, 1, 1);
    Color SHADOW_COLOR = new Color(0.6f, 0.6f, 0.6f, 1);//シャドウスプライトの色
    Color FALCON_COLOR = new Color(0.3f, 0.3f, 1, 1);//ファルコンのガイドの色
    Color FALCON_BEAM_COLOR = new Color(1f, 0.3f, 0.3f, 1);//ファルコンのビームの色

    /// <summary>
    /// Same values as FALCON_BEAM_COLOR, but kept as a separate field, so either one can change
    /// without affecting the other.
    /// </summary>
    Color BROKEN_BRIDGE_COLOR = new Color(1f, 0.3f, 0.3f, 1);//破壊中のブリッジの色

    /// <summary>
    /// Static, so one table is built and shared by every MechanicsDisp instance; it stays null
    /// until ITEM_COLOR is first read.
    /// </summary>
    static UnityEngine.Color[] _ITEM_COLOR = null;
    private UnityEngine.Color[] ITEM_COLOR {
        get {
            // The null check builds the array only once; later reads return that same array, so
            // changing an element affects all instances.
            if (_ITEM_COLOR == null) {
                // Fifteen entries read by index; entries given three arguments get alpha 1 from
                // Unity's three-argument Color constructor.
                _ITEM_COLOR = new Color[] {
                    new Color(0,0,1,1) ,//停止範囲36
                    new Color(1, 0.3f, 0.8f, 1),//影48
                    new Color(0.4f, 0.4f, 0.4f, 1),//石3 96
                    new Color(1, 1, 0),//スピードアップ5//48
                    new Color(1, 0.5f, 0.0f),//分散,と誘惑4//36
                    new Color(0, 0.4f, 0.1f),//攻撃強化６//0
                    new Color(0.5f,1f,1f,1f)//トルネード8//72

                   ,new Color(0,0,1,1)//停止範囲12 <--- 36
                   ,new Color(0,0,1,1)//爆風24 <--- 24
                   ,new Color(0,1,0,1)//混乱36 <--- 60
                   ,new Color(1,0,0,1)//飛行36 <--- 36
                   ,new Color(0.5f,1f,1f,1f)//トルネード8 <--- 48
                   ,new Color(0,0,1,1)//逆戻し120 <--- 24
                   ,new Color(1,1,0,1)
                   ,new Color(1,0,0,1)

                };
            }
            return _ITEM_COLOR;
        }
    }

    //meshの色からURANAIMAP上のimg_byteを特定するイメージのバイト位置・・・
    static Dictionary<int, int> ITEM_IMAGE_ID = new Dictionary<int, int> {
         { 102,36}//停止範囲36
        ,{ 103,96}//影<--- 96
        ,{ 104,84}//石3<--- 84
        ,{ 105,48}//スピードアップ5<--- 48
        ,{ 106,0}//分散,と誘惑4<--- 0
        ,{ 107,72}//攻撃強化６<--- 72

        ,{ 111,12}//停止範囲12
        ,{ 112,24}//爆風24
        ,{ 113,60}//混乱36
        
        ,{ 114,36}//飛行36<--- 36
        ,{ 115,48}//トルネード8<--- 48
        ,{ 116,24}//逆戻し120
    };

    //マップ画像のビットサイズ
    const int BRIDGE_SIZE = 40;

    //エンピツＭＡＰのビットサイズ
    const int BRIDGE_SIZE3 = 100;

    Texture2D TEX_COMMON_DX2 = null;
    Texture2D TEX_COMMON_DX1 = null;

    TheEnd.Data.CapsuleData CDATA;


    /// <summary>
    /// Thirteen values between 0.2 and 1; any index into this table must stay below 13.
    /// </summary>
    float[] TRAMPOLINE_ANIME_TABLE = new float[] {0.5f,0.2f,0.6f,1,0.5f,1,0.5f,1,0.7f,0.5f,0.3f,0.4f,0.5f};

    // Use this for initialization
    void Start() {

    }



    MainGame mMainGame;

    public Mechanics thisMecha;

    GameObject[] mechaParts = null;

    bool initialized = false;
}
