/*
 * Runs the per-frame logic for the Princess Precure stage's id-2055 mechanics and answers position
 * and height queries about the stage's mechanics list. updateFramePrincessPrecure walks the list
 * from mechaPtr and drives each 2055 mechanic through a state machine kept in its parameters
 * array: state [0], intensity [1], countdown [2], power-up [3], and animation frame and counter
 * [4]/[5]. It keeps mMainGame.princessPrecure_DarknessTriggerFlag in step with that state, then
 * always ends with mMainGame.mechanicsResetPrincessPrecure. GetPrincessPrecureShowingDarkness
 * reads the same parameters to find a visible mechanic. GetHeightLayer_MILKY_BLACK starts from
 * GetHeightLayerZero and raises the result using the sloped segments stored in id-1 mechanics.
 */
using UnityEngine;

/// <summary>
/// ステージデータ
/// </summary>
public partial class StageData : MonoBehaviour
{
    /// <summary>
    /// These are public static and not readonly, so any code can change them at runtime.
    /// </summary>
    public static int MAX_RIVALS = 8;
    public static float BRIDGE_FACTOR = 1.4f;
    public static float BRIDGE_R = 1.49f;

    /// <summary>
    /// 處理
    /// updateFramePrincessPrecure
    /// </summary>
    /// <param name="startX">スタート地点X</param>
    /// <param name="endX">エンド地点X</param>
    /// <param name="vehicleX">自機のX座標</param>
    /// <param name="camera_x">camera_x</param>
    /// <param name="camera_y">camera_y</param>
    public void updateFramePrincessPrecure(float startX, float endX, float vehicleX, bool isFever, float camera_x, float camera_y)
    {
        if (mechanics.Count > 0)
        {
            // Mechanics before mechaPtr are never updated here.
            for (int i = mechaPtr; i < mechanics.Count; i++)
            {
                Mechanics mecha = mechanics[i];
                if ((mecha.topLeft.x <= endX) || (mecha.topRight.x >= startX))
                {
                    switch (mecha.mechanicsId)
                    {
                        case 2055:/// プリキュアタイフーン
                            // Any nonzero state runs this block, including state 4.
                            if (mecha.parameters[0] != 0)
                            {
                                // While the twinkle timer runs, the mechanic is powered up and the
                                // darkness flag is cleared; otherwise the flag is set.
                                if (mMainGame.GetMySeltabex().GetPrincessPrecureCureTwinkleTimer() > 0.0f)
                                {
                                    mecha.parameters[3] = 1;/// パワーアップ
                                    if (mMainGame.princessPrecure_DarknessTriggerFlag)
                                    {
                                        mMainGame.princessPrecure_DarknessTriggerFlag = false;
                                    }
                                }
                                else
                                {
                                    mecha.parameters[3] = 0;/// 闇のブレス
                                    if (!mMainGame.princessPrecure_DarknessTriggerFlag)
                                    {
                                        mMainGame.princessPrecure_DarknessTriggerFlag = true;
                                    }
                                }

                                // The breath follows the camera each frame and is always 100 units
                                // wide.
                                mecha.topLeft.x = camera_x;///ブレスのX座標
                                mecha.topLeft.y = camera_y;///ブレスのY座標
                                mecha.topRight.x = mecha.topLeft.x + 100;
                                mecha.topRight.y = mecha.topLeft.y;

                                // Counts down one per frame, and the state only moves to 3 on the
                                // frame after [2] reaches 0: from [2]=2 the values go 2→1, 1→0,
                                // and the third frame sets [0]=3.
                                if (mecha.parameters[2] > 0)
                                {
                                    mecha.parameters[2]--;
                                }
                                else
                                {
                                    mecha.parameters[0] = 3;/// 闇のブレス終了
                                }

                                // [4] alternates 0 and 1, changing once every 61 frames.
                                mecha.parameters[5]++;/// Animカウント
                                if (mecha.parameters[5] > 60)
                                {
                                    mecha.parameters[4]++;
                                    mecha.parameters[5] = 0;

                                    if (mecha.parameters[4] > 1)
                                    {
                                        mecha.parameters[4] = 0;
                                    }
                                }
                            }
                            /// 靄パワーアップ中
                            if (mecha.parameters[0] == 1)
                            {
                                // Fades in by 10 per frame up to 180, so from 0 it reaches the cap
                                // in 18 frames.
                                mecha.parameters[1] += 10;
                                if (mecha.parameters[1] > 180)
                                {
                                    mecha.parameters[1] = 180;
                                }
                            }
                            /// 靄パワーアップ終了
                            else if (mecha.parameters[0] == 2)
                            { }
                            /// 闇のブレスパワーアップ済み
                            else if (mecha.parameters[0] == 3)
                            {
                                // Fades out by 10 per frame; once it drops below 0 it is clamped,
                                // the state returns to 4 and the darkness flag is cleared.
                                mecha.parameters[1] -= 10;
                                if (mecha.parameters[1] < 0)
                                {
                                    mecha.parameters[1] = 0;
                                    mecha.parameters[0] = 4;/// 初期状態

                                    mMainGame.princessPrecure_DarknessTriggerFlag = false;
                                }
                            }
                            break;
                    }
                }
                // Once a skippable mechanic lies wholly right of endX, all later entries are left
                // unvisited this frame.
                if (mecha.skipOkay && mecha.topLeft.x > endX)
                {
                    break;
                }
            }
        }

        // This runs every frame, even when the list is empty.
        mMainGame.mechanicsResetPrincessPrecure();
    }

    /// <summary>
    /// キュアタイフーンの靄を取得
    /// </summary>
    public Mechanics GetPrincessPrecureShowingDarkness()
    {
        if (mechanics.Count > 0)
        {
            for (int i = mechaPtr; i < mechanics.Count; i++)
            {
                Mechanics workMechanics = mechanics[i];
                // Only states 1–3 with positive intensity and a positive countdown match, so a
                // mechanic whose countdown [2] is 0 is not returned; the first match from mechaPtr
                // wins.
                if (workMechanics.mechanicsId == 2055 && workMechanics.parameters[0] != 0 && workMechanics.parameters[0] != 4 && workMechanics.parameters[1] > 0 && workMechanics.parameters[2] > 0)
                {
                    return workMechanics;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// ドラミノクエストでのスタート位置があるかを返す.
    /// </summary>
    public bool HasDx1StartPosition()
    {
        // A negative index means the stage has no such start position.
        return dx1StartPositionIndex >= 0;
    }

    /// <summary>
    /// ドラミノクエストでのスタート位置を取得する
    /// </summary>
    public Vector2 GetDX1StartPosition()
    {
        if (dx1StartPositionIndex >= 0) {
            // Returns the mechanic's top-left corner. When there is none, Vector2.zero is
            // returned, which looks the same as a real start at the origin.
            Mechanics mech = GetCourceMechanics(dx1StartPositionIndex);
            return mech.topLeft;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// MILKYBLACKのX,Y座標の高さを返す(100番以上のメカニックは検索しない)
    /// </summary>
    public float GetHeightLayer_MILKY_BLACK(float x, float y)
    {
        // Reset on every call before the search.
        useLayer = 0;
        float y_zero = this.GetHeightLayerZero(x, y);
        // -100000 means no surface found at x.
        float y_layer = -100000;

        // For y at or below -30000, the layer search is skipped and the base height is returned.
        if (mechanics.Count > 0 && y > -30000)
        {
            float xx, yy;
            // Early exit is allowed only after every beam mechanic has been counted down. The loop
            // starts at 0, not mechaPtr.
            int count = mMainGame.beamMechaCount;
            for (int i = 0; i < this.mechanics.Count; i++)
            {
                Mechanics hh = this.mechanics[i];
                if (hh.topLeft.x <= x && hh.topRight.x >= x)
                {
                    // Ids at or above HANAMIZU_DEPTH are ignored unless isSameAsUnder100 is set.
                    if (hh.mechanicsId >= HANAMIZU_DEPTH && hh.isSameAsUnder100 == false)
                    {
                        //nop
                    }
                    else
                    {
                        if (hh.mechanicsId == 1)
                        {
                            y_layer = -100000;
                            // parameters[3] holds the segment count, and segment j runs from
                            // (paraf[4+3j], paraf[5+3j]) to (paraf[7+3j], paraf[8+3j]); the first
                            // segment containing x decides the height.
                            for (int j = 0; j < hh.parameters[3]; j++)
                            {
                                if (x >= hh.paraf[4 + j * 3] && x <= hh.paraf[7 + j * 3])
                                {
                                    // For the segment indexed by parameters[2] while parameters[1]
                                    // is 1, height is given only within 50 units of the point at
                                    // paraf[7+n*3]; elsewhere on that segment y_layer stays
                                    // -100000.
                                    if (j == hh.parameters[2] && hh.parameters[1] == 1)
                                    {
                                        // MILKYBALCK示中
                                        if (x >= hh.paraf[7 + hh.parameters[3] * 3] - 50 && x <= hh.paraf[7 + hh.parameters[3] * 3] + 50)
                                        {
                                            y_layer = hh.paraf[8 + hh.parameters[3] * 3];
                                        }
                                    }
                                    else
                                    {
                                        xx = hh.paraf[7 + j * 3] - hh.paraf[4 + j * 3];
                                        yy = hh.paraf[8 + j * 3] - hh.paraf[5 + j * 3];

                                        // A segment under 1 unit wide uses its start height
                                        // instead of dividing by a near-zero width.
                                        if (xx < 1)
                                        {
                                            y_layer = hh.paraf[5 + j * 3];
                                        }
                                        else
                                        {
                                            // Linear interpolation: for a segment from (100,50) to
                                            // (200,150) and x=150, xx=100 and yy=100, giving
                                            // 50+100*50/100=100.
                                            y_layer = (hh.paraf[5 + j * 3]) + ((yy * (x - hh.paraf[4 + j * 3])) / xx);
                                        }
                                    }

                                    break;
                                }
                            }
                            // A layer counts only if it is no more than 25 above y and higher than
                            // the best found so far.
                            if (y_layer <= y + 25 && y_layer > y_zero)
                            {
                                y_zero = y_layer;
                            }
                        }
                    }
                }

                if (hh.isBeam) count--;

                if (count <= 0)
                {
                    // The 110-unit margin past x is where scanning may stop for skippable
                    // mechanics.
                    if (hh.skipOkay && hh.topLeft.x > x + 110)
                    {
                        break;
                    }
                }
            }
        }
        return y_zero;
    }


    public Mechanics GetMechanicsX(float x)
    {
        if (this.mechanics != null && this.mechanics.Count > 0)
        {
            for (int i = this.mechaPtr; i < this.mechanics.Count; i++)
            {
                Mechanics hh = this.mechanics[i];
                switch (hh.mechanicsId)
                {
                    case 1:
                        // Returns the first id-1 mechanic from mechaPtr whose parameters[0] is 1
                        // and whose span includes x, or null if there is none.
                        if (hh.parameters[0] == 1 && (hh.topLeft.x <= x && (x <= hh.topRight.x)))
                        {
                            return hh;
                        }
                        break;
                }
            }
        }
        return null;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
