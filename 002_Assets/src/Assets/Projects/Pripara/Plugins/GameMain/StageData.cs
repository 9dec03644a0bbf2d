using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using GUI = UnityEngine.GUI;

public partial class StageData : MonoBehaviour
{
    public Mechanics IsMechanics(float x, float y, float wx, float wy, bool isRival, bool isJump)
    {
        if(mechanics.Count > 0)
        {
            float n;
            float n2;
            float num;
            float num2;
            for(int i = mechaPtr; i < mechanics.Count; i++)
            {
                Mechanics mechanics = this.mechanics[i];
                if(mechanics.mechanicsId >= 20 && mechanics.mechanicsId <= 22 && mechanics.topLeft.x <= x && mechanics.topRight.x >= x && mechanics.parameters[0] != 1)
                {
                    bool flag = mechanics.mechanicsId == 20;
                    if(flag)
                    {
                        n = mechanics.topLeft.y;
                        bool flag2 = n <= y + 25f && n >= y - 25f;
                        if(flag2)
                        {
                            bool flag3 = mechanics.parameters[0] == 0;
                            if(flag3)
                            {
                                bool flag4 = !isRival;
                                if(flag4)
                                {
                                    this.mMainGame.PlayingData.NumberOfControlSwitch++;
                                }
                                AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
                                mechanics.parameters[0] = 1;
                                for(int j = 0; j < 8; j++)
                                {
                                    int num3 = mechanics.parameters[j + 1];
                                    bool flag5 = num3 < 0;
                                    if(flag5)
                                    {
                                        break;
                                    }
                                    this.ResetSwitchTarget(num3);
                                }
                            }
                            else
                            {
                                bool flag6 = mechanics.parameters[0] == -1;
                                if(flag6)
                                {
                                    bool flag7 = !isRival;
                                    if(flag7)
                                    {
                                        this.mMainGame.PlayingData.NumberOfControlSwitch++;
                                    }
                                    AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
                                    mechanics.parameters[0] = 3;
                                    for(int k = 0; k < 8; k++)
                                    {
                                        int id = mechanics.parameters[k + 1];
                                        bool flag8 = id < 0;
                                        if(flag8)
                                        {
                                            break;
                                        }
                                        this.SetSwitchTarget(id);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        bool flag9 = !isRival;
                        if(flag9)
                        {
                            bool flag10 = mechanics.mechanicsId == 21;
                            if(flag10)
                            {
                                n = mechanics.topLeft.y;
                                bool flag11 = n <= y + 100f && n >= y;
                                if(flag11)
                                {
                                    bool flag12 = mechanics.parameters[0] == 0;
                                    if(flag12)
                                    {
                                        mechanics.parameters[0] = 1;
                                        for(int l = 0; l < 8; l++)
                                        {
                                            int num4 = mechanics.parameters[l + 1];
                                            bool flag13 = num4 < 0;
                                            if(flag13)
                                            {
                                                break;
                                            }
                                            this.ResetSwitchTarget(num4);
                                        }
                                    }
                                    else
                                    {
                                        bool flag14 = mechanics.parameters[0] == -1;
                                        if(flag14)
                                        {
                                            mechanics.parameters[0] = 1;
                                            for(int m = 0; m < 8; m++)
                                            {
                                                int id2 = mechanics.parameters[m + 1];
                                                bool flag15 = id2 < 0;
                                                if(flag15)
                                                {
                                                    break;
                                                }
                                                this.SetSwitchTarget(id2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                bool flag16 = mechanics.mechanicsId == 22;
                                if(flag16)
                                {
                                    bool flag17 = mechanics.parameters[0] == 0;
                                    if(flag17)
                                    {
                                        mechanics.parameters[0] = 1;
                                        bool flag18 = mechanics.parameters[1] == -20000;
                                        if(flag18)
                                        {
                                            this.mMainGame.ChangeCamera(mechanics.parameters[2], mechanics.parameters[3]);
                                        }
                                        else
                                        {
                                            bool flag19 = mechanics.parameters[1] == -20001;
                                            if(flag19)
                                            {
                                                this.mMainGame.SetCameraPath(mechanics.topLeft.y, mechanics.parameters[2]);
                                            }
                                            else
                                            {
                                                for(int n3 = 0; n3 < 8; n3++)
                                                {
                                                    int num5 = mechanics.parameters[n3 + 1];
                                                    bool flag20 = num5 < 0;
                                                    if(flag20)
                                                    {
                                                        break;
                                                    }
                                                    this.ResetSwitchTarget(num5);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        bool flag21 = mechanics.parameters[0] == -1;
                                        if(flag21)
                                        {
                                            mechanics.parameters[0] = 1;
                                            for(int n4 = 0; n4 < 8; n4++)
                                            {
                                                int id3 = mechanics.parameters[n4 + 1];
                                                bool flag22 = id3 < 0;
                                                if(flag22)
                                                {
                                                    break;
                                                }
                                                this.SetSwitchTarget(id3);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                bool flag23 = mechanics.skipOkay && mechanics.topLeft.x > x + 110f;
                if(flag23)
                {
                    break;
                }
            }
            int num6 = -1;
            int num7 = this.mMainGame.beamMechaCount;
            for(int n5 = mechaPtr; n5 < mechanics.Count; n5++)
            {
                Mechanics mechanics2 = this.mechanics[n5];
                bool flag24 = mechanics2.mechanicsId == 32 || mechanics2.mechanicsId == 132;
                if(flag24)
                {
                    for(int n6 = 0; n6 < 4; n6++)
                    {
                        bool flag25 = mechanics2.parameters[4 + n6] != 0 && mechanics2.paraf[n6 * 3] <= x && mechanics2.paraf[n6 * 3] + mechanics2.paraf[n6 * 3 + 2] >= x && mechanics2.paraf[n6 * 3 + 1] - 10f < y + 100f && mechanics2.paraf[n6 * 3 + 1] + 10f > y;
                        if(flag25)
                        {
                            return mechanics2;
                        }
                    }
                    bool flag26 = mechanics2.mechanicsId == 32 && mechanics2.topLeft.x <= x + 30f && mechanics2.topRight.x >= x - 30f && mechanics2.topLeft.y <= y + 100f && mechanics2.topLeft.y >= y;
                    if(flag26)
                    {
                        return mechanics2;
                    }
                }
                else
                {
                    bool flag27 = mechanics2.mechanicsId == 11;
                    if(flag27)
                    {
                        bool flag28 = mechanics2.parameters[5] != 0;
                        if(flag28)
                        {
                            bool flag29 = mechanics2.topLeft.x <= x && mechanics2.topRight.x >= x && mechanics2.topLeft.y - 125f < y + 100f && mechanics2.topLeft.y + 25f > y;
                            if(flag29)
                            {
                                return mechanics2;
                            }
                        }
                        else
                        {
                            bool flag30 = mechanics2.topLeft.x - 15f <= x && mechanics2.topRight.x + 15f >= x && mechanics2.topLeft.y - 90f < y + 90f && mechanics2.topLeft.y - 10f > y + 10f;
                            if(flag30)
                            {
                                return mechanics2;
                            }
                        }
                    }
                    else
                    {
                        bool flag31 = mechanics2.mechanicsId == 9 || mechanics2.mechanicsId == 37 || mechanics2.mechanicsId == 38 || mechanics2.mechanicsId == 39 || mechanics2.mechanicsId == 60;
                        if(flag31)
                        {
                            num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                            num = num2;
                            n = mechanics2.topLeft.y;
                            bool flag32 = mechanics2.mechanicsId == 60;
                            if(flag32)
                            {
                                n += num2 * 0.5f;
                                num *= 2f;
                            }
                            bool flag33 = mechanics2.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f;
                            if(flag33)
                            {
                                n2 = x - mechanics2.topLeft.x;
                                bool flag34 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                if(flag34)
                                {
                                    MonoBehaviour.print(string.Concat(new object[]
                                    {
                                        "HIT BIRDS: ",
                                        n5,
                                        " ",
                                        num2,
                                        " ",
                                        (int)mechanics2.topLeft.x,
                                        " ",
                                        (int)mechanics2.topLeft.y
                                    }));
                                    mechanics2.parameters[7] = 0;
                                    return mechanics2;
                                }
                            }
                            bool flag35 = mechanics2.mechanicsId != 39;
                            if(flag35)
                            {
                                bool flag36 = mechanics2.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n;
                                if(flag36)
                                {
                                    n2 = x + wx - mechanics2.topLeft.x;
                                    bool flag37 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                    if(flag37)
                                    {
                                        MonoBehaviour.print(string.Concat(new object[]
                                        {
                                            "HIT BIRDS前: ",
                                            n5,
                                            " ",
                                            num2,
                                            " ",
                                            (int)mechanics2.topLeft.x,
                                            " ",
                                            (int)mechanics2.topLeft.y
                                        }));
                                        mechanics2.parameters[7] = 1;
                                        return mechanics2;
                                    }
                                }
                                bool flag38 = mechanics2.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n;
                                if(flag38)
                                {
                                    n2 = x - wx - mechanics2.topLeft.x;
                                    bool flag39 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                    if(flag39)
                                    {
                                        MonoBehaviour.print(string.Concat(new object[]
                                        {
                                            "HIT BIRDS後: ",
                                            n5,
                                            " ",
                                            num2,
                                            " ",
                                            (int)mechanics2.topLeft.x,
                                            " ",
                                            (int)mechanics2.topLeft.y
                                        }));
                                        mechanics2.parameters[7] = 2;
                                        return mechanics2;
                                    }
                                }
                            }
                            else
                            {
                                bool flag40 = mechanics2.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n - num * 0.25f - 50f;
                                if(flag40)
                                {
                                    n2 = x + wx - mechanics2.topLeft.x;
                                    bool flag41 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                    if(flag41)
                                    {
                                        mechanics2.parameters[7] = 1;
                                        return mechanics2;
                                    }
                                }
                                bool flag42 = mechanics2.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n - num * 0.25f - 50f;
                                if(flag42)
                                {
                                    n2 = x - wx - mechanics2.topLeft.x;
                                    bool flag43 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                    if(flag43)
                                    {
                                        mechanics2.parameters[7] = 1;
                                        return mechanics2;
                                    }
                                }
                            }
                        }
                        else
                        {
                            bool flag44 = mechanics2.mechanicsId == 0 || mechanics2.mechanicsId == 70;
                            if(flag44)
                            {
                                n = mechanics2.topLeft.y;
                                bool flag45 = mechanics2.topLeft.x <= x && mechanics2.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f;
                                if(flag45)
                                {
                                    return mechanics2;
                                }
                                bool flag46 = mechanics2.topLeft.x <= x - wx && mechanics2.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f;
                                if(flag46)
                                {
                                    return mechanics2;
                                }
                            }
                            else
                            {
                                bool flag47 = mechanics2.mechanicsId == 1512;
                                if(flag47)
                                {
                                    bool flag48 = mechanics2.parameters[1] >= 0;
                                    if(flag48)
                                    {
                                        n = mechanics2.topLeft.y;
                                        bool flag49 = mechanics2.topLeft.x <= x && mechanics2.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f;
                                        if(flag49)
                                        {
                                            return mechanics2;
                                        }
                                        bool flag50 = mechanics2.topLeft.x <= x - wx && mechanics2.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f;
                                        if(flag50)
                                        {
                                            return mechanics2;
                                        }
                                    }
                                }
                                else
                                {
                                    bool flag51 = (mechanics2.mechanicsId < HANAMIZU_DEPTH || mechanics2.isSameAsUnder100) && mechanics2.topLeft.x <= x && mechanics2.topRight.x >= x;
                                    if(flag51)
                                    {
                                        n = -100000f;
                                        bool flag53 = mechanics2.mechanicsId == 1;
                                        if(flag53)
                                        {
                                            for(int n7 = 0; n7 < mechanics2.parameters[3]; n7++)
                                            {
                                                bool flag54 = x >= mechanics2.paraf[4 + n7 * 3] && x <= mechanics2.paraf[7 + n7 * 3];
                                                if(flag54)
                                                {
                                                    bool flag55 = n7 == mechanics2.parameters[2] && mechanics2.parameters[1] == 1;
                                                    if(flag55)
                                                    {
                                                        bool flag56 = x >= mechanics2.paraf[7 + mechanics2.parameters[3] * 3] - 50f && x <= mechanics2.paraf[7 + mechanics2.parameters[3] * 3] + 50f;
                                                        if(flag56)
                                                        {
                                                            n = mechanics2.paraf[8 + mechanics2.parameters[3] * 3];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        num2 = mechanics2.paraf[7 + n7 * 3] - mechanics2.paraf[4 + n7 * 3];
                                                        num = mechanics2.paraf[8 + n7 * 3] - mechanics2.paraf[5 + n7 * 3];
                                                        bool flag57 = num2 < 1f;
                                                        if(flag57)
                                                        {
                                                            n = mechanics2.paraf[5 + n7 * 3];
                                                        }
                                                        else
                                                        {
                                                            n = mechanics2.paraf[5 + n7 * 3] + num * (x - mechanics2.paraf[4 + n7 * 3]) / num2;
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                            bool flag58 = !isJump && n <= y + 25f && n >= y - 25f;
                                            if(flag58)
                                            {
                                                num6 = n5;
                                            }
                                        }
                                        else
                                        {
                                            bool flag59 = mechanics2.mechanicsId == StageData.PRINCESS_PRECURE_MERMAID || mechanics2.mechanicsId == 71;
                                            if(flag59)
                                            {
                                                num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                num = mechanics2.topRight.y - mechanics2.topLeft.y;
                                                n = mechanics2.topLeft.y + num * (x - mechanics2.topLeft.x) / num2;
                                                bool flag60 = !isJump && n <= y + 5f && n >= y - 5f;
                                                if(flag60)
                                                {
                                                    num6 = n5;
                                                }
                                            }
                                            else
                                            {
                                                bool flag61 = mechanics2.mechanicsId == 34 || mechanics2.mechanicsId == 36 || mechanics2.mechanicsId == 47;
                                                if(flag61)
                                                {
                                                    n = -100000f;
                                                }
                                                else
                                                {
                                                    n = mechanics2.topLeft.y;
                                                }
                                            }
                                        }
                                        bool flag62 = mechanics2.mechanicsId == 6;
                                        if(flag62)
                                        {
                                            bool flag63 = y <= n && y >= n - 100f;
                                            if(flag63)
                                            {
                                                return mechanics2;
                                            }
                                        }
                                        else
                                        {
                                            bool flag64 = mechanics2.mechanicsId == 7;
                                            if(flag64)
                                            {
                                                bool flag65 = y + 2f > n && y <= n + 160f;
                                                if(flag65)
                                                {
                                                    return mechanics2;
                                                }
                                            }
                                            else
                                            {
                                                bool flag66 = mechanics2.mechanicsId == 8 || mechanics2.mechanicsId == 60 || (mechanics2.mechanicsId == 1508 && mechanics2.parameters[0] == 1);
                                                if(flag66)
                                                {
                                                    num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                    bool flag67 = y < n && y >= n - num2 * 0.5f - 4f;
                                                    if(flag67)
                                                    {
                                                        num = y + 50f - mechanics2.topLeft.y;
                                                        n2 = x - mechanics2.topLeft.x - num2 * 0.5f;
                                                        num2 = num2 * 0.5f + 20f;
                                                        bool flag68 = n2 * n2 + num * num < num2 * num2;
                                                        if(flag68)
                                                        {
                                                            return mechanics2;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    bool flag69 = mechanics2.mechanicsId == 72;
                                                    if(flag69)
                                                    {
                                                        num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                        MonoBehaviour.print(string.Concat(new object[]
                                                        {
                                                            x,
                                                            " ",
                                                            y,
                                                            " ",
                                                            mechanics2.topLeft.x + num2 * 0.5f,
                                                            " ",
                                                            n,
                                                            " ",
                                                            num2
                                                        }));
                                                        bool flag70 = y <= n + num2 * 0.5f + 4f && y >= n - num2 * 0.5f - 4f;
                                                        if(flag70)
                                                        {
                                                            num = y + 30f - mechanics2.topLeft.y;
                                                            n2 = x - mechanics2.topLeft.x - num2 * 0.5f;
                                                            num2 = num2 * 0.5f + 30f;
                                                            MonoBehaviour.print(string.Concat(new object[]
                                                            {
                                                                n2,
                                                                " ",
                                                                num,
                                                                " ",
                                                                num2,
                                                                " ",
                                                                n2 * n2 + num * num < num2 * num2
                                                            }));
                                                            bool flag71 = n2 * n2 + num * num < num2 * num2;
                                                            if(flag71)
                                                            {
                                                                return mechanics2;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        bool flag72 = mechanics2.mechanicsId == 14;
                                                        if(flag72)
                                                        {
                                                            bool flag73 = !isRival && mechanics2.parameters[4] == 1;
                                                            if(flag73)
                                                            {
                                                                num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                                num = num2 * 0.45f;
                                                                n2 = x - mechanics2.topLeft.x - num2 * 0.5f;
                                                                n = y + 50f - (mechanics2.topLeft.y - num2 * 0.5f);
                                                                bool flag74 = n2 * n2 + n * n <= num * num;
                                                                if(flag74)
                                                                {
                                                                    return mechanics2;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            bool flag75 = mechanics2.mechanicsId == 32;
                                                            if(flag75)
                                                            {
                                                                bool flag76 = y < n + 30f && y + 100f > n - 30f;
                                                                if(flag76)
                                                                {
                                                                    return mechanics2;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                bool flag77 = mechanics2.mechanicsId == 36;
                                                                if(flag77)
                                                                {
                                                                    bool flag78 = y < n;
                                                                    if(flag78)
                                                                    {
                                                                        return mechanics2;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    bool flag79 = mechanics2.mechanicsId == 46;
                                                                    if(flag79)
                                                                    {
                                                                        bool flag80 = y < n + 80f;
                                                                        if(flag80)
                                                                        {
                                                                            return mechanics2;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        bool flag81 = mechanics2.mechanicsId == 47;
                                                                        if(flag81)
                                                                        {
                                                                            bool flag82 = y <= n;
                                                                            if(flag82)
                                                                            {
                                                                                return mechanics2;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            bool flag83 = mechanics2.mechanicsId == 48;
                                                                            if(flag83)
                                                                            {
                                                                                bool flag84 = y + 80f >= n;
                                                                                if(flag84)
                                                                                {
                                                                                    return mechanics2;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                bool flag85 = mechanics2.mechanicsId == 50;
                                                                                if(flag85)
                                                                                {
                                                                                    num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                                                    bool flag86 = (y <= n && y >= n - num2 * 0.5f) || (y <= n && y + 140f >= n - num2 * 0.5f);
                                                                                    if(flag86)
                                                                                    {
                                                                                        return mechanics2;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    bool flag87 = !isJump && n <= y + 5f && n >= y - 5f;
                                                                                    if(flag87)
                                                                                    {
                                                                                        bool flag88 = mechanics2.mechanicsId == 2 || mechanics2.mechanicsId == 3 || mechanics2.mechanicsId == 19;
                                                                                        if(flag88)
                                                                                        {
                                                                                            bool flag89 = mechanics2.parameters[0] == 0;
                                                                                            if(flag89)
                                                                                            {
                                                                                                mechanics2.parameters[0] = 1;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            bool flag90 = mechanics2.mechanicsId == 1502 || mechanics2.mechanicsId == 1503;
                                                                                            if(flag90)
                                                                                            {
                                                                                                bool flag91 = mechanics2.parameters[1] >= 0;
                                                                                                if(flag91)
                                                                                                {
                                                                                                    bool flag92 = !isRival || mechanics2.parameters[1] == 1;
                                                                                                    if(flag92)
                                                                                                    {
                                                                                                        mechanics2.parameters[1] = -1;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        bool flag93 = mechanics2.mechanicsId == 2000;
                                        if(flag93)
                                        {
                                            bool flag94 = x > mechanics2.topLeft.x && x < mechanics2.topRight.x && y > mechanics2.topLeft.y - 100f && y < mechanics2.topLeft.y + mechanics2.parameters[7] - 30f;
                                            if(flag94)
                                            {
                                                return mechanics2;
                                            }
                                        }
                                        else
                                        {
                                            bool flag97 = mechanics2.mechanicsId == 2003;
                                            if(flag97)
                                            {
                                                num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                num = num2 * 5f;
                                                n = mechanics2.topLeft.y;
                                                n += num2 * 0.5f;
                                                bool flag98 = mechanics2.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f;
                                                if(flag98)
                                                {
                                                    n2 = x - mechanics2.topLeft.x;
                                                    bool flag99 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                    if(flag99)
                                                    {
                                                        mechanics2.parameters[7] = 0;
                                                        return mechanics2;
                                                    }
                                                }
                                                bool flag100 = mechanics2.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n;
                                                if(flag100)
                                                {
                                                    n2 = x + wx - mechanics2.topLeft.x;
                                                    bool flag101 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                    if(flag101)
                                                    {
                                                        mechanics2.parameters[7] = 1;
                                                        return mechanics2;
                                                    }
                                                }
                                                bool flag102 = mechanics2.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n;
                                                if(flag102)
                                                {
                                                    n2 = x - wx - mechanics2.topLeft.x;
                                                    bool flag103 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                    if(flag103)
                                                    {
                                                        mechanics2.parameters[7] = 2;
                                                        return mechanics2;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                bool flag104 = mechanics2.mechanicsId == 2004;
                                                if(flag104)
                                                {
                                                    num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                    num = num2 * 4f;
                                                    n = mechanics2.topLeft.y;
                                                    n += num2 * 0.5f;
                                                    bool flag105 = mechanics2.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f;
                                                    if(flag105)
                                                    {
                                                        n2 = x - mechanics2.topLeft.x;
                                                        bool flag106 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                        if(flag106)
                                                        {
                                                            mechanics2.parameters[7] = 0;
                                                            return mechanics2;
                                                        }
                                                    }
                                                    bool flag107 = mechanics2.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n;
                                                    if(flag107)
                                                    {
                                                        n2 = x + wx - mechanics2.topLeft.x;
                                                        bool flag108 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                        if(flag108)
                                                        {
                                                            mechanics2.parameters[7] = 1;
                                                            return mechanics2;
                                                        }
                                                    }
                                                    bool flag109 = mechanics2.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n;
                                                    if(flag109)
                                                    {
                                                        n2 = x - wx - mechanics2.topLeft.x;
                                                        bool flag110 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                        if(flag110)
                                                        {
                                                            mechanics2.parameters[7] = 2;
                                                            return mechanics2;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    bool flag111 = mechanics2.mechanicsId == 2006;
                                                    if(flag111)
                                                    {
                                                        bool flag112 = mechanics2.parameters[7] == 0 && mechanics2.topLeft.x < x && x < mechanics2.topRight.x && mechanics2.topLeft.y - 30f < y && y < mechanics2.topLeft.y + 96f;
                                                        if(flag112)
                                                        {
                                                            mechanics2.parameters[7] = 1;
                                                            return mechanics2;
                                                        }
                                                        bool flag113 = mechanics2.parameters[7] == 0 && mechanics2.topLeft.x < x && x < mechanics2.topRight.x && mechanics2.topLeft.y + 134.4f < y && y < mechanics2.topLeft.y + 192f;
                                                        if(flag113)
                                                        {
                                                            mechanics2.parameters[7] = 2;
                                                            return mechanics2;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        bool flag114 = mechanics2.mechanicsId == 2007;
                                                        if(flag114)
                                                        {
                                                            float x2 = mechanics2.topLeft.x;
                                                            float x3 = mechanics2.topRight.x;
                                                            float y2 = mechanics2.topLeft.y;
                                                            float y3 = mechanics2.topRight.y;
                                                            bool flag115 = x2 < x3;
                                                            if(flag115)
                                                            {
                                                                float num8 = x2;
                                                                x2 = x3;
                                                                x3 = num8;
                                                            }
                                                            bool flag116 = y2 < y3;
                                                            if(flag116)
                                                            {
                                                                float num9 = y2;
                                                                y2 = y3;
                                                                y3 = num9;
                                                            }
                                                            float num10 = x2 - x3;
                                                            float num11 = y2 - y3;
                                                            float num12 = x3 + num10 * 0.5f;
                                                            float num13 = y3 + num11 * 0.5f;
                                                            float num14 = (num12 - x) * (num12 - x) + (num13 - (y + 20f)) * (num13 - (y + 20f));
                                                            bool flag117 = num14 >= 0f && Mathf.Sqrt(num14) < 100f && mechanics2.parameters[7] == 1;
                                                            if(flag117)
                                                            {
                                                                return mechanics2;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            bool flag119 = mechanics2.mechanicsId == 2009;
                                                            if(flag119)
                                                            {
                                                                bool flag120 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x;
                                                                if(flag120)
                                                                {
                                                                    return mechanics2;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                bool flag121 = mechanics2.mechanicsId == 2010;
                                                                if(flag121)
                                                                {
                                                                    n = mechanics2.topLeft.y;
                                                                    num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                                    bool flag122 = y < n && y >= n - num2 * 0.5f - 4f;
                                                                    if(flag122)
                                                                    {
                                                                        num = y + 50f - mechanics2.topLeft.y;
                                                                        n2 = x - mechanics2.topLeft.x - num2 * 0.5f;
                                                                        num2 = num2 * 0.5f + 20f;
                                                                        bool flag123 = n2 * n2 + num * num < num2 * num2;
                                                                        if(flag123)
                                                                        {
                                                                            return mechanics2;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    bool flag126 = mechanics2.mechanicsId == 2013;
                                                                    if(flag126)
                                                                    {
                                                                        for(int n8 = 0; n8 < 10; n8++)
                                                                        {
                                                                            float num15 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 180f)) * (720f - n8 * 50f);
                                                                            float num16 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 180f)) * (720f - n8 * 50f);
                                                                            bool flag127 = Mathf.Sqrt((x - num15) * (x - num15) + (y - num16) * (y - num16)) < 50f;
                                                                            if(flag127)
                                                                            {
                                                                                return mechanics2;
                                                                            }
                                                                        }
                                                                        float num17 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 90f)) * 370f + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 180f)) * 230f;
                                                                        float num18 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 90f)) * 370f + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 180f)) * 230f;
                                                                        bool flag128 = Mathf.Sqrt((x - num17) * (x - num17) + (y - num18) * (y - num18)) < 50f;
                                                                        if(flag128)
                                                                        {
                                                                            return mechanics2;
                                                                        }
                                                                        num17 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 90f)) * 320f + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 180f)) * 120f;
                                                                        num18 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 90f)) * 320f + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 180f)) * 120f;
                                                                        bool flag129 = Mathf.Sqrt((x - num17) * (x - num17) + (y - num18) * (y - num18)) < 100f;
                                                                        if(flag129)
                                                                        {
                                                                            return mechanics2;
                                                                        }
                                                                        num17 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 90f)) * 370f + Mathf.Cos(0.017453292f * mechanics2.paraf[2]) * 380f;
                                                                        num18 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 90f)) * 370f + Mathf.Sin(0.017453292f * mechanics2.paraf[2]) * 380f;
                                                                        bool flag130 = Mathf.Sqrt((x - num17) * (x - num17) + (y - num18) * (y - num18)) < 50f;
                                                                        if(flag130)
                                                                        {
                                                                            return mechanics2;
                                                                        }
                                                                        num17 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 90f)) * 330f;
                                                                        num18 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 90f)) * 330f;
                                                                        n2 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 90f)) * 330f + Mathf.Cos(0.017453292f * mechanics2.paraf[2]) * 540f;
                                                                        float num19 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 90f)) * 330f + Mathf.Sin(0.017453292f * mechanics2.paraf[2]) * 540f;
                                                                        num2 = n2 - num17;
                                                                        num = num19 - num18;
                                                                        float num20 = x - num17;
                                                                        float num21 = num20 / num2;
                                                                        float num22 = num18 + num * num21;
                                                                        bool flag131 = num17 < x && x < n2 && num22 - 30f < y && y < num22 + 30f;
                                                                        if(flag131)
                                                                        {
                                                                            return mechanics2;
                                                                        }
                                                                        for(int n9 = 0; n9 < 8; n9++)
                                                                        {
                                                                            num17 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * mechanics2.paraf[2]) * 530f + Mathf.Cos(0.017453292f * (mechanics2.paraf[2] + 90f)) * (n9 * 50f);
                                                                            num18 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * mechanics2.paraf[2]) * 530f + Mathf.Sin(0.017453292f * (mechanics2.paraf[2] + 90f)) * (n9 * 50f);
                                                                            bool flag132 = Mathf.Sqrt((x - num17) * (x - num17) + (y - num18) * (y - num18)) < 50f;
                                                                            if(flag132)
                                                                            {
                                                                                return mechanics2;
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        bool flag133 = mechanics2.mechanicsId == 2014;
                                                                        if(flag133)
                                                                        {
                                                                            for(int n10 = 0; n10 < 10; n10++)
                                                                            {
                                                                                float num23 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[1] + 180f)) * (720f - n10 * 50f);
                                                                                float num24 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[1] + 180f)) * (720f - n10 * 50f);
                                                                                bool flag134 = Mathf.Sqrt((x - num23) * (x - num23) + (y - num24) * (y - num24)) < 50f;
                                                                                if(flag134)
                                                                                {
                                                                                    return mechanics2;
                                                                                }
                                                                            }
                                                                            float num25 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * (mechanics2.paraf[1] + 90f)) * 400f + Mathf.Cos(0.017453292f * (mechanics2.paraf[1] + 180f)) * 680f;
                                                                            float num26 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * (mechanics2.paraf[1] + 90f)) * 400f + Mathf.Sin(0.017453292f * (mechanics2.paraf[1] + 180f)) * 680f;
                                                                            bool flag135 = Mathf.Sqrt((x - num25) * (x - num25) + (y - num26) * (y - num26)) < 30f;
                                                                            if(flag135)
                                                                            {
                                                                                return mechanics2;
                                                                            }
                                                                            float num27 = mechanics2.topLeft.x + Mathf.Cos(0.017453292f * mechanics2.paraf[1]) * 720f;
                                                                            float num28 = mechanics2.topLeft.y + Mathf.Sin(0.017453292f * mechanics2.paraf[1]) * 720f;
                                                                            bool flag136 = Mathf.Sqrt((x - num27) * (x - num27) + (y - num28) * (y - num28)) < 50f;
                                                                            if(flag136)
                                                                            {
                                                                                return mechanics2;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            bool flag137 = mechanics2.mechanicsId == 2015;
                                                                            if(flag137)
                                                                            {
                                                                                n = -100000f;
                                                                                for(int n11 = 0; n11 < mechanics2.parameters[3]; n11++)
                                                                                {
                                                                                    bool flag138 = x >= mechanics2.paraf[4 + n11 * 3] && x <= mechanics2.paraf[7 + n11 * 3];
                                                                                    if(flag138)
                                                                                    {
                                                                                        bool flag139 = n11 == mechanics2.parameters[2] && mechanics2.parameters[1] == 1;
                                                                                        if(flag139)
                                                                                        {
                                                                                            bool flag140 = x >= mechanics2.paraf[7 + mechanics2.parameters[3] * 3] - 50f && x <= mechanics2.paraf[7 + mechanics2.parameters[3] * 3] + 50f;
                                                                                            if(flag140)
                                                                                            {
                                                                                                n = mechanics2.paraf[8 + mechanics2.parameters[3] * 3];
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            num2 = mechanics2.paraf[7 + n11 * 3] - mechanics2.paraf[4 + n11 * 3];
                                                                                            num = mechanics2.paraf[8 + n11 * 3] - mechanics2.paraf[5 + n11 * 3];
                                                                                            bool flag141 = num2 < 1f;
                                                                                            if(flag141)
                                                                                            {
                                                                                                n = mechanics2.paraf[5 + n11 * 3];
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                n = mechanics2.paraf[5 + n11 * 3] + num * (x - mechanics2.paraf[4 + n11 * 3]) / num2;
                                                                                            }
                                                                                        }
                                                                                        break;
                                                                                    }
                                                                                }
                                                                                bool flag142 = !isJump && n <= y + 25f && n >= y - 25f;
                                                                                if(flag142)
                                                                                {
                                                                                    num6 = n5;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                bool flag143 = mechanics2.mechanicsId == 2016;
                                                                                if(flag143)
                                                                                {
                                                                                    n = -100000f;
                                                                                    for(int n12 = 0; n12 < mechanics2.parameters[3]; n12++)
                                                                                    {
                                                                                        bool flag144 = x >= mechanics2.paraf[4 + n12 * 3] && x <= mechanics2.paraf[7 + n12 * 3];
                                                                                        if(flag144)
                                                                                        {
                                                                                            bool flag145 = n12 == mechanics2.parameters[2] && mechanics2.parameters[1] == 1;
                                                                                            if(flag145)
                                                                                            {
                                                                                                bool flag146 = x >= mechanics2.paraf[7 + mechanics2.parameters[3] * 3] - 50f && x <= mechanics2.paraf[7 + mechanics2.parameters[3] * 3] + 50f;
                                                                                                if(flag146)
                                                                                                {
                                                                                                    n = mechanics2.paraf[8 + mechanics2.parameters[3] * 3];
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                num2 = mechanics2.paraf[7 + n12 * 3] - mechanics2.paraf[4 + n12 * 3];
                                                                                                num = mechanics2.paraf[8 + n12 * 3] - mechanics2.paraf[5 + n12 * 3];
                                                                                                bool flag147 = num2 < 1f;
                                                                                                if(flag147)
                                                                                                {
                                                                                                    n = mechanics2.paraf[5 + n12 * 3];
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    n = mechanics2.paraf[5 + n12 * 3] + num * (x - mechanics2.paraf[4 + n12 * 3]) / num2;
                                                                                                }
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                    bool flag148 = !isJump && n <= y + 25f && n >= y - 25f;
                                                                                    if(flag148)
                                                                                    {
                                                                                        num6 = n5;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    bool flag151 = mechanics2.mechanicsId == 2019;
                                                                                    if(flag151)
                                                                                    {
                                                                                        bool flag152 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x + 100f && mechanics2.topLeft.y + 30f > y;
                                                                                        if(flag152)
                                                                                        {
                                                                                            float num29 = (mechanics2.topLeft.y + 30f - y) * 0.01f;
                                                                                            bool flag153 = num29 > 4f;
                                                                                            if(flag153)
                                                                                            {
                                                                                                num29 = 4f;
                                                                                            }
                                                                                            bool flag154 = num29 < 2f;
                                                                                            if(flag154)
                                                                                            {
                                                                                                num29 = 2f;
                                                                                            }
                                                                                            mechanics2.parameters[12] = (int)(mechanics2.parameters[8] * num29);
                                                                                            return mechanics2;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        bool flag155 = mechanics2.mechanicsId == 2020;
                                                                                        if(flag155)
                                                                                        {
                                                                                            num2 = mechanics2.topLeft.x + 50f;
                                                                                            num = mechanics2.topLeft.y - 50f;
                                                                                            float num30 = num2 - x;
                                                                                            float num31 = num - y;
                                                                                            bool flag156 = Mathf.Sqrt(num30 * num30 + num31 * num31) < 100f;
                                                                                            if(flag156)
                                                                                            {
                                                                                                return mechanics2;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            bool flag157 = mechanics2.mechanicsId == 2021;
                                                                                            if(flag157)
                                                                                            {
                                                                                                n = mechanics2.topLeft.y;
                                                                                                num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                                                                bool flag158 = y < n && y >= n - num2 * 0.5f - 4f;
                                                                                                if(flag158)
                                                                                                {
                                                                                                    num = y + 50f - mechanics2.topLeft.y;
                                                                                                    n2 = x - mechanics2.topLeft.x - num2 * 0.5f;
                                                                                                    num2 = num2 * 0.5f + 20f;
                                                                                                    bool flag159 = n2 * n2 + num * num < num2 * num2;
                                                                                                    if(flag159)
                                                                                                    {
                                                                                                        return mechanics2;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                bool flag160 = mechanics2.mechanicsId == 2022;
                                                                                                if(flag160)
                                                                                                {
                                                                                                    bool flag161 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && mechanics2.topLeft.y - 918f < y && y < mechanics2.topLeft.y + 200f;
                                                                                                    if(flag161)
                                                                                                    {
                                                                                                        return mechanics2;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    bool flag162 = mechanics2.mechanicsId == 2023;
                                                                                                    if(flag162)
                                                                                                    {
                                                                                                        n = mechanics2.topLeft.y;
                                                                                                        bool flag163 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && y > n;
                                                                                                        if(flag163)
                                                                                                        {
                                                                                                            return mechanics2;
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        bool flag164 = mechanics2.mechanicsId == 2024;
                                                                                                        if(flag164)
                                                                                                        {
                                                                                                            bool flag165 = mechanics2.parameters[1] == 1;
                                                                                                            if(flag165)
                                                                                                            {
                                                                                                                num2 = mechanics2.topLeft.x + 50f;
                                                                                                                num = mechanics2.topLeft.y + 50f;
                                                                                                                num2 -= x;
                                                                                                                num -= y;
                                                                                                                bool flag166 = Mathf.Sqrt(num2 * num2 + num * num) < 100f;
                                                                                                                if(flag166)
                                                                                                                {
                                                                                                                    return mechanics2;
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            bool flag167 = mechanics2.mechanicsId == 2026;
                                                                                                            if(flag167)
                                                                                                            {
                                                                                                                num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                                                                                num = num2 * 5f;
                                                                                                                n = mechanics2.topLeft.y;
                                                                                                                n += num2 * 0.5f;
                                                                                                                bool flag168 = mechanics2.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f;
                                                                                                                if(flag168)
                                                                                                                {
                                                                                                                    n2 = x - mechanics2.topLeft.x;
                                                                                                                    bool flag169 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.9f + 30f;
                                                                                                                    if(flag169)
                                                                                                                    {
                                                                                                                        mechanics2.parameters[7] = 0;
                                                                                                                        return mechanics2;
                                                                                                                    }
                                                                                                                }
                                                                                                                bool flag170 = mechanics2.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n;
                                                                                                                if(flag170)
                                                                                                                {
                                                                                                                    n2 = x + wx - mechanics2.topLeft.x;
                                                                                                                    bool flag171 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                                                                                    if(flag171)
                                                                                                                    {
                                                                                                                        mechanics2.parameters[7] = 1;
                                                                                                                        return mechanics2;
                                                                                                                    }
                                                                                                                }
                                                                                                                bool flag172 = mechanics2.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n;
                                                                                                                if(flag172)
                                                                                                                {
                                                                                                                    n2 = x - wx - mechanics2.topLeft.x;
                                                                                                                    bool flag173 = n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f;
                                                                                                                    if(flag173)
                                                                                                                    {
                                                                                                                        mechanics2.parameters[7] = 2;
                                                                                                                        return mechanics2;
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                bool flag177 = mechanics2.mechanicsId == 2032;
                                                                                                                if(flag177)
                                                                                                                {
                                                                                                                    n = mechanics2.topLeft.y;
                                                                                                                    bool flag178 = mechanics2.topLeft.x <= x && mechanics2.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f;
                                                                                                                    if(flag178)
                                                                                                                    {
                                                                                                                        return mechanics2;
                                                                                                                    }
                                                                                                                    bool flag179 = mechanics2.topLeft.x <= x - wx && mechanics2.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f;
                                                                                                                    if(flag179)
                                                                                                                    {
                                                                                                                        return mechanics2;
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    bool flag180 = mechanics2.mechanicsId == 2033;
                                                                                                                    if(flag180)
                                                                                                                    {
                                                                                                                        n = mechanics2.topLeft.y;
                                                                                                                        bool flag181 = mechanics2.topLeft.x <= x && x <= mechanics2.topRight.x && y <= n && y >= n - 105f;
                                                                                                                        if(flag181)
                                                                                                                        {
                                                                                                                            return mechanics2;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        bool flag183 = mechanics2.mechanicsId == 2036;
                                                                                                                        if(flag183)
                                                                                                                        {
                                                                                                                            n = mechanics2.topLeft.y - 10f;
                                                                                                                            bool flag184 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && y <= n + 150f && y >= n;
                                                                                                                            if(flag184)
                                                                                                                            {
                                                                                                                                return mechanics2;
                                                                                                                            }
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            bool flag185 = mechanics2.mechanicsId == 2037;
                                                                                                                            if(flag185)
                                                                                                                            {
                                                                                                                                n = mechanics2.topLeft.y - 10f;
                                                                                                                                bool flag186 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && y <= n + 150f && y >= n;
                                                                                                                                if(flag186)
                                                                                                                                {
                                                                                                                                    return mechanics2;
                                                                                                                                }
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                bool flag187 = mechanics2.mechanicsId == 2038;
                                                                                                                                if(flag187)
                                                                                                                                {
                                                                                                                                    n = mechanics2.topLeft.y - 10f;
                                                                                                                                    bool flag188 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && y <= n + 150f && y >= n;
                                                                                                                                    if(flag188)
                                                                                                                                    {
                                                                                                                                        return mechanics2;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    bool flag189 = mechanics2.mechanicsId == 2040;
                                                                                                                                    if(flag189)
                                                                                                                                    {
                                                                                                                                        n = mechanics2.topLeft.y - 10f;
                                                                                                                                        bool flag190 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && y <= n + 150f && y >= n;
                                                                                                                                        if(flag190)
                                                                                                                                        {
                                                                                                                                            return mechanics2;
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        bool flag191 = mechanics2.mechanicsId == 2043;
                                                                                                                                        if(flag191)
                                                                                                                                        {
                                                                                                                                            n = mechanics2.topLeft.y - 10f;
                                                                                                                                            bool flag192 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && y <= n + 150f && y >= n;
                                                                                                                                            if(flag192)
                                                                                                                                            {
                                                                                                                                                return mechanics2;
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            bool flag193 = mechanics2.mechanicsId == 2039;
                                                                                                                                            if(flag193)
                                                                                                                                            {
                                                                                                                                                n = mechanics2.topLeft.y;
                                                                                                                                                bool flag194 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x && y <= n + 150f && y >= n - 50f;
                                                                                                                                                if(flag194)
                                                                                                                                                {
                                                                                                                                                    return mechanics2;
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                bool flag195 = mechanics2.mechanicsId == 2041;
                                                                                                                                                if(flag195)
                                                                                                                                                {
                                                                                                                                                    n = mechanics2.topLeft.y;
                                                                                                                                                    num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                                                                                                                    bool flag196 = y < n && y >= n - num2 * 0.5f - 4f;
                                                                                                                                                    if(flag196)
                                                                                                                                                    {
                                                                                                                                                        num = y + 50f - mechanics2.topLeft.y;
                                                                                                                                                        n2 = x - mechanics2.topLeft.x - num2 * 0.5f;
                                                                                                                                                        num2 = num2 * 0.5f + 20f;
                                                                                                                                                        bool flag197 = n2 * n2 + num * num < num2 * num2;
                                                                                                                                                        if(flag197)
                                                                                                                                                        {
                                                                                                                                                            return mechanics2;
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    bool flag198 = mechanics2.mechanicsId == 2042;
                                                                                                                                                    if(flag198)
                                                                                                                                                    {
                                                                                                                                                        num2 = mechanics2.topLeft.x + 50f;
                                                                                                                                                        num = mechanics2.topLeft.y - 50f;
                                                                                                                                                        float num32 = num2 - x;
                                                                                                                                                        float num33 = num - y;
                                                                                                                                                        bool flag199 = Mathf.Sqrt(num32 * num32 + num33 * num33) < 100f;
                                                                                                                                                        if(flag199)
                                                                                                                                                        {
                                                                                                                                                            return mechanics2;
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        bool flag200 = mechanics2.mechanicsId == 2044;
                                                                                                                                                        if(flag200)
                                                                                                                                                        {
                                                                                                                                                            n = mechanics2.topLeft.y;
                                                                                                                                                            bool flag201 = mechanics2.topLeft.x <= x && x <= mechanics2.topRight.x && y <= n && y >= n - 105f;
                                                                                                                                                            if(flag201)
                                                                                                                                                            {
                                                                                                                                                                return mechanics2;
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            bool flag205 = mechanics2.mechanicsId == 2048;
                                                                                                                                                            if(flag205)
                                                                                                                                                            {
                                                                                                                                                                n = mechanics2.topLeft.y;
                                                                                                                                                                num2 = mechanics2.topRight.x - mechanics2.topLeft.x;
                                                                                                                                                                bool flag206 = y < n && y >= n - num2 * 0.5f - 4f;
                                                                                                                                                                if(flag206)
                                                                                                                                                                {
                                                                                                                                                                    num = y + 50f - mechanics2.topLeft.y;
                                                                                                                                                                    n2 = x - mechanics2.topLeft.x - num2 * 0.5f;
                                                                                                                                                                    num2 = num2 * 0.5f + 20f;
                                                                                                                                                                    bool flag207 = n2 * n2 + num * num < num2 * num2;
                                                                                                                                                                    if(flag207)
                                                                                                                                                                    {
                                                                                                                                                                        return mechanics2;
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                bool flag208 = mechanics2.mechanicsId == 2051;
                                                                                                                                                                if(flag208)
                                                                                                                                                                {
                                                                                                                                                                    n = mechanics2.topLeft.y;
                                                                                                                                                                    bool flag209 = mechanics2.topLeft.x <= x && mechanics2.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f;
                                                                                                                                                                    if(flag209)
                                                                                                                                                                    {
                                                                                                                                                                        return mechanics2;
                                                                                                                                                                    }
                                                                                                                                                                    bool flag210 = mechanics2.topLeft.x <= x - wx && mechanics2.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f;
                                                                                                                                                                    if(flag210)
                                                                                                                                                                    {
                                                                                                                                                                        return mechanics2;
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    bool flag211 = mechanics2.mechanicsId == 2055;
                                                                                                                                                                    if(flag211)
                                                                                                                                                                    {
                                                                                                                                                                        bool flag212 = mechanics2.topLeft.x < x && x < mechanics2.topRight.x;
                                                                                                                                                                        if(flag212)
                                                                                                                                                                        {
                                                                                                                                                                            return mechanics2;
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                bool isBeam = mechanics2.isBeam;
                if(isBeam)
                {
                    num7--;
                }
                bool flag215 = num7 <= 0 && mechanics2.skipOkay && mechanics2.topLeft.x > x + 110f;
                if(flag215)
                {
                    break;
                }
            }
            bool flag216 = num6 >= 0;
            if(flag216)
            {
                return this.mechanics[num6];
            }
        }
        return null;
    }
}
