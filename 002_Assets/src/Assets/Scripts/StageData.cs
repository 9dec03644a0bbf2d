/*
 * Appends one stage of course and mechanic data, read from a flat int array, to this StageData.
 * The array starts at startPos with the stage's x advance and y level, then holds three point
 * lists for course1, course2 and course3 and then a list of mechanic records; each list ends with
 * a negative value. Every point and mechanic coordinate is shifted by the running offsetX/offsetY,
 * so stages join end to end, and once parsing is done offsetX grows by the stage width and offsetY
 * takes the new level. Most mechanic records become Mechanics objects in mechanics, each with its
 * own parameters/paraf layout. A few records only change shared state: coin groups, setGravitys on
 * mMainGame.GetMySeltabex(), SetLimit, waveBase or the goal x. Links between mechanics are stored
 * as absolute list indices and resolved after parsing through targetList, SetSwitchTarget and
 * constraintList, which lets a record point forward to one not yet read.
 */
using System;
using UnityEngine;

public partial class StageData : MonoBehaviour
{
    /// <summary>
    /// Reads the stage at startPos and nothing after it. There are no bounds checks, so data that
    /// lacks any of its negative terminators runs off the array and throws
    /// IndexOutOfRangeException. Fields such as serialNo, prevCeilingX/prevCeilingIdx, coinGroupId
    /// and waveBase carry over between calls, so stages have to be added in the order they are laid
    /// out.
    /// </summary>
    public void AddStage(int[] stageSet, int startPos, int grandPrixId)
    {
        // idx is the one read cursor for the whole stage. Every branch below must advance it by
        // exactly the length of its own record, or every record after it is read out of step.
        int idx = startPos;
        // The stage's left edge is recorded before offsetX is advanced at the end, so each entry
        // is the world x where that stage begins.
        mStageStartX.Add(offsetX);
        // nextX is the stage width. It is added to offsetX only after all lists are read, so every
        // point and mechanic in this stage uses the old offsetX as its origin, and nextX + offsetX
        // serves as the stage's right edge in the padding steps.
        int nextX = stageSet[idx++];
        // Unlike nextX, nextY already includes the current offsetY, so offsetY is later replaced
        // by it rather than added to. Example: offsetY 100 and a stored 50 give nextY 150, and the
        // next stage is shifted by 150.
        int nextY = offsetY + stageSet[idx++];
        // -100000 is the gap marker for course y values. It also serves as the starting "no
        // previous point" value, so a point can be dropped as a repeat only when it matches a
        // point seeded from an existing course.
        int lastX = -100000;
        int lastY = -100000;
        int x;
        int y;
        // buffX/buffY hold the last point added to the current course in this stage. buffX starts
        // at the stage's left edge, so a course with no new points still gets padded out to the
        // right edge.
        int buffX = offsetX;
        int buffY = -100000;

        // The last point of the existing course is used as the comparison seed. This lets the
        // first point of this stage be dropped when it repeats where the previous stage ended.
        if (this.course1.Count > 0)
        {
            lastX = (int)(course1[course1.Count - 1].x);
            lastY = (int)(course1[course1.Count - 1].y);
        }

        // Points come as x, y pairs. A negative x ends the list and is consumed by idx++, which
        // leaves idx at the start of the next list. An x of 0 is a valid point at the stage's left
        // edge.
        while ((x = stageSet[idx++]) >= 0)
        {
            y = stageSet[idx++];

            // A gap y is stored without offsetY, so the -100000 marker survives and later
            // comparisons against it still match. Ground y values get offsetY added.
            if (y == -100000)
            {
                // A point equal to the last stored one is skipped, which avoids zero-length
                // segments. Example: the previous stage ended at (3000, -100000), offsetX is now
                // 3000, and the first pair is (0, -100000), so it is not added.
                if (x + offsetX != lastX || y != lastY)
                {
                    course1.Add(new Vector2(x + offsetX, y));

                    lastX = buffX = x + offsetX;
                    lastY = buffY = y;        // buffY = JUMPTO
                }
            }

            else if (x + offsetX != lastX || y + offsetY != lastY)
            {
                course1.Add(new Vector2(x + offsetX, y + offsetY));

                lastX = buffX = x + offsetX;
                lastY = buffY = y + offsetY;
            }
        }

        // Pads course1 to the stage's right edge when its last point falls short of it. Example:
        // offsetX 1000, nextX 2000, points (0,100) and (500,100). buffX is 1500, which is below
        // 3000, and buffY is ground, so (1500,-100000) and (3000,-100000) are added. If the last
        // point was a gap, only the edge gap is added; if no point was read, buffX is still 1000
        // and only the edge gap is added.
        if (buffX < nextX + offsetX)
        {
            if (buffY > -100000)
            {
                course1.Add(new Vector2(buffX, -100000));
            }
            course1.Add(new Vector2(nextX + offsetX, -100000));
        }


        // buffX/buffY are reset for course2. lastX/lastY are reseeded below only when course2
        // already has points.
        buffX = offsetX;
        buffY = -100000;

        if (course2.Count > 0)
        {
            lastX = (int)(course2[course2.Count - 1].x);
            lastY = (int)(course2[course2.Count - 1].y);
        }

        // The value at idx is checked without advancing. A negative value means course2 has no
        // points in this stage, so a single gap at the right edge is added and buffX is set to
        // that edge; the loop below then consumes the negative value at once.
        if (stageSet[idx] < 0)
        {
            course2.Add(new Vector2(nextX + offsetX, -100000));
            buffX = nextX + offsetX;
        }
        // course2 uses the same pair format and the same duplicate rule as course1.
        while ((x = stageSet[idx++]) >= 0)
        {
            y = stageSet[idx++];

            // In this branch buffY is set to -100000, so a course2 that ends in a gap is not
            // padded by the tail step below.
            if (y == -100000)
            {
                if (x + offsetX != lastX || y != lastY)
                {
                    course2.Add(new Vector2(x + offsetX, y));

                    lastX = buffX = x + offsetX;
                    lastY = buffY = -100000;
                }
            }

            else if (x + offsetX != lastX || y + offsetY != lastY)
            {
                // Ground that starts the list, or that follows a gap lying to its left, is
                // preceded by a gap point at its own x, so the course steps straight out of the
                // gap. Example: the list ends at (1000,-100000) and the next ground is (1400,200),
                // so (1400,-100000) and then (1400,200) are added. A trailing gap already at x
                // 1400 or beyond adds nothing extra.
                if (course2.Count == 0)
                {
                    course2.Add(new Vector2(x + offsetX, -100000));
                }
                else if (course2[course2.Count - 1].y <= -100000)
                {
                    if (course2[course2.Count - 1].x < x + offsetX)
                    {
                        course2.Add(new Vector2(x + offsetX, -100000));
                    }
                }
                course2.Add(new Vector2(x + offsetX, y + offsetY));

                lastX = buffX = x + offsetX;
                lastY = buffY = y + offsetY;
            }
        }

        // Unlike course1, course2 is padded only when its last point is ground and lies left of
        // the right edge. Example: ground ending at x 2500 with the edge at 3000 adds
        // (2500,-100000) and (3000,-100000). A trailing gap or an empty list adds nothing here.
        if (buffY > -100000 && buffX < nextX + offsetX)
        {
            course2.Add(new Vector2(buffX, -100000));
            course2.Add(new Vector2(nextX + offsetX, -100000));
        }


        // course3 follows the same rules as course2: reseed from its own last point, peek for an
        // empty list, insert a step gap before ground, and pad only after trailing ground.
        if (course3.Count > 0)
        {
            lastX = (int)(course3[course3.Count - 1].x);
            lastY = (int)(course3[course3.Count - 1].y);
        }

        buffX = offsetX;
        buffY = -100000;

        // A negative value here means course3 is empty for this stage. It gets one gap at the
        // right edge, and the terminator is consumed by the loop.
        if (stageSet[idx] < 0)
        {
            course3.Add(new Vector2(nextX + offsetX, -100000));
            buffX = nextX + offsetX;
        }
        while ((x = stageSet[idx++]) >= 0)
        {
            y = stageSet[idx++];

            if (y == -100000)
            {
                if (x + offsetX != lastX || y != lastY)
                {
                    course3.Add(new Vector2(x + offsetX, y));

                    lastX = buffX = x + offsetX;
                    lastY = buffY = -100000;
                }
            }

            else if (x + offsetX != lastX || y + offsetY != lastY)
            {
                // Same step-gap insertion as course2. Example: course3 ending at (2000,-100000)
                // followed by ground at (2200,50) adds (2200,-100000) first.
                if (course3.Count == 0)
                {
                    course3.Add(new Vector2(x + offsetX, -100000));
                }
                else if (course3[course3.Count - 1].y <= -100000)
                {
                    if (course3[course3.Count - 1].x < x + offsetX)
                    {
                        course3.Add(new Vector2(x + offsetX, -100000));
                    }
                }
                course3.Add(new Vector2(x + offsetX, y + offsetY));

                lastX = buffX = x + offsetX;
                lastY = buffY = y + offsetY;


            }
        }

        // Same tail rule as course2. A course3 whose last point is a gap is left as it is.
        if (buffY > -100000 && buffX < nextX + offsetX)
        {
            course3.Add(new Vector2(buffX, -100000));
            course3.Add(new Vector2(nextX + offsetX, -100000));
        }


        // Mechanic records follow the third course list. Each starts with a type id, and a
        // negative id ends the list. dx1SerialNo and itemSerialNo are locals, so their numbering
        // restarts at 0 for every stage, while serialNo is a field and keeps counting across
        // stages.
        int mechanicsId;
        int dx1SerialNo = 0;
        int itemSerialNo = 0;
        while ((mechanicsId = stageSet[idx++]) >= 0)
        {
            // This chain only increments coinNum for six type ids. It reads no data, so those
            // records still go on to the branches below and are built as mechanics with their own
            // tails.
            if (mechanicsId == 2028)
            {
                ++coinNum;
            }
            else if (mechanicsId == 2036)
            {
                ++coinNum;
            }
            else if (mechanicsId == 2037)
            {
                ++coinNum;
            }
            else if (mechanicsId == 2038)
            {
                ++coinNum;
            }
            else if (mechanicsId == 2040)
            {
                ++coinNum;
            }
            else if (mechanicsId == 2043)
            {
                ++coinNum;
            }

            // Type 200 only updates coin-group state. Its record is the id plus one count, with no
            // coordinates, and it creates no Mechanics and takes no serial number.
            if (mechanicsId == 200)    //  COIN_STAR
            {
                coinGroupId++;
                // The id is incremented before use and wraps back to 1, not 0, when it reaches
                // HANAMIZU_DEPTH. Slots are therefore reused cyclically from 1.
                if (coinGroupId == HANAMIZU_DEPTH)
                    coinGroupId = 1;

                coinGroupCount = stageSet[idx++];
                this.coinGroups[coinGroupId] = coinGroupCount;
                // The bonus for the slot is reset to 0 whenever a group is stored in it. A slot
                // reused after a wrap loses its earlier count and bonus.
                this.coinBonus[coinGroupId] = 0;
            }
            else if (mechanicsId == 1200)  //  PLAYER_MAX_HPWPOS
            {
                // Skips the four coordinate values and passes the next six to setGravitys, with
                // the third multiplied by 25; a stored 4 becomes 100. idx moves past the six only
                // after the call, so the whole record is the id plus ten values, and no mechanic
                // is created.
                idx += 4;
                mMainGame.GetMySeltabex().setGravitys(stageSet[idx], stageSet[idx + 1], stageSet[idx + 2] * 25, stageSet[idx + 3], stageSet[idx + 4], stageSet[idx + 5]);
                idx += 6;
            }
            else if (mechanicsId == 1300)   // COURSE_POS_LIMIT
            {
                // Skips two of the four coordinate values and passes the other two to SetLimit
                // unshifted, so they are absolute. The record is the id plus four values and
                // creates no mechanic. In grand-prix mode SetLimit is called again at the end of
                // this method.
                idx += 2;
                int c1 = stageSet[idx++];
                int c2 = stageSet[idx++];
                mMainGame.SetLimit(c1, c2);
            }
            else
            {
                // Every other id becomes a Mechanics built from a shared four-value header plus a
                // tail specific to its type. The object is appended only at the end of this
                // branch, so while its tail is parsed, mechanics.Count equals the index it will
                // take; the relative links below rely on that.
                Mechanics mec = new Mechanics();
                // mec.id comes from the serialNo field, not the list index. The post-pass at the
                // end compares it with GetCourceMechanicsPosition.
                mec.id = serialNo++;
                mec.mechanicsId = mechanicsId;
                // The header is two corners shifted into world space. Some types later override
                // topRight, for example to force the object level or to fix its width.
                mec.topLeft.x = stageSet[idx++] + offsetX;
                mec.topLeft.y = stageSet[idx++] + offsetY;
                mec.topRight.x = stageSet[idx++] + offsetX;
                mec.topRight.y = stageSet[idx++] + offsetY;
                // These flags are the defaults. Most types below set skipOkay to false, and some
                // set isBeam or isSameAsUnder100.
                mec.skipOkay = true;
                mec.isBeam = false;
                mec.isFall = false;
                mec.isConstrained = false;
                mec.isSameAsUnder100 = false;

                // Ids 1600 to 1999 form one family folded into 1600, with three tail values:
                // distance, speedIn100 and direction. The hundreds choose parameters[6]: 1600–1699
                // gives 0, 1700–1799 gives -1 and 1800–1999 gives 1. The remainder of the id by
                // HANAMIZU_DEPTH is kept in parameters[4].
                if (mechanicsId >= 1600 && mechanicsId < 2000)    //-------- 1600:mk NOb  -------------
                {
                    mec.mechanicsId = 1600;
                    mec.parameters = new int[8];
                    mec.parameters[0] = 0;
                    mec.parameters[1] = stageSet[idx++];        // distance
                    mec.parameters[2] = stageSet[idx++];        // speedIn100
                    mec.parameters[3] = stageSet[idx++];        // direction
                    // Direction is reduced to 0 or 180, so any nonzero stored value, such as 1 or
                    // -3, becomes 180.
                    if (mec.parameters[3] != 0) mec.parameters[3] = 180;
                    mec.parameters[4] = mechanicsId % HANAMIZU_DEPTH;      // mark
                    mec.parameters[5] = 0;      // status
                    mec.parameters[6] = 0;
                    mec.parameters[7] = 29;
                    if (mechanicsId >= 1800)
                        mec.parameters[6] = 1;     // RANDOM
                    else if (mechanicsId >= 1700)     // CHANGE
                        mec.parameters[6] = -1;    // RANDOM

                    mec.skipOkay = false;
                }
                else if (mechanicsId == 198 || mechanicsId == 199)   // GOAL_R GOAL_L
                {
                    // Goal records read no tail and assign no parameters, but the mechanic is
                    // still added. If several appear, the last one read sets mGoalPosX.
                    mGoalPosX = mec.topLeft.x;

                }
                else
                {
                    // Variables declared in one switch section are in scope for the whole switch.
                    // NUM_CHIP, R, dx, dy and theta from case 1, and bridgeWidth_ from case 2015,
                    // are reassigned by later sections (30, 80, 2002, 2015, 2016), so moving or
                    // deleting those declarations breaks the later cases. An id with no case here
                    // reads no tail and gets no parameters.
                    switch (mechanicsId)
                    {
                        case 300:	// FALLING_BLOCK
                        // Type 300 is turned into a simple block (0) after its fall state is
                        // decided. It then shares case 0's one-value tail.
                        mec.mechanicsId = 0;
                        // GetHeight is sampled at the block's middle x. A result between 105 and
                        // 95 below topLeft.y means the block is resting on something, and it falls
                        // only when GetUseLayer() returns 4, taking useMechaIndex as its support.
                        // Any other result makes it fall with onMechaIndex -1. Example: topLeft.y
                        // 500 and a height of 400 lies inside 395–405, so the layer test decides;
                        // a height of 300 sets it falling at once.
                        float chkHigh = GetHeight((mec.topLeft.x + mec.topRight.x) * 0.5f, mec.topLeft.y, false);
                        if (chkHigh >= mec.topLeft.y - 105 && chkHigh <= mec.topLeft.y - 95)
                        {
                            if (GetUseLayer() == 4)		// 上にいる奴は落ちる
                            {
                                mec.isFall = true;
                                mec.onMechaIndex = useMechaIndex; //  -1 : floor
                            }
                        }
                        else
                        {
                            mec.isFall = true; // 空で下にGround は落ちる
                            mec.onMechaIndex = -1;
                        }

                        // The jump reuses the simple-block tail, so a 300 record reads the same
                        // single motion value as a 0 record.
                        goto case 0;

                        case 0:		// SIMPLE_BLOCK
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++];		// 動き 無し 0、折り返し 1、折り返し反転 2
                        mec.parameters[1] = 0;
                        break;


                        case 1:		// BRIDGE_C
                        case 25:     // BRIDGE_FOLD3L
                        // The bridge is forced level by copying topLeft.y to topRight.y. NUM_CHIP
                        // is the width divided by 50, truncated. Example: width 300 gives 6 chips,
                        // with chip 3 as the moving one. The sweep below divides by NUM_CHIP, so
                        // the width must be at least 50.
                        float bridgeWidth = mec.topRight.x - mec.topLeft.x;
                        mec.topRight.y = mec.topLeft.y;
                        int NUM_CHIP = (int)(bridgeWidth / 50);		// チップは50Pixel幅
                        mec.parameters = new int[4];
                        // Type 25 is folded into type 1, and parameters[0] = 1 is the only thing
                        // that marks it as the 25 variant.
                        if (mec.mechanicsId == 25)
                        {
                            mec.parameters[0] = 1;
                            mec.mechanicsId = 1;
                        }
                        else
                            mec.parameters[0] = 0;
                        mec.parameters[1] = 0;		// カウンター
                        mec.parameters[2] = NUM_CHIP / 2;	// 動かすチップの位置   100Pixel単位の出寄り位置
                        mec.parameters[3] = NUM_CHIP;		// チップ数
                        // paraf holds, in order: [0] radius squared, [1] width × BRIDGE_FACTOR,
                        // [2] centre x, [3] the constant 8, then one X, Y, angle triple per chip
                        // boundary from index 4 (NUM_CHIP + 1 points), then three slots for the
                        // moving chip. Example: 6 chips give 4 + 18 + 6 = 28 floats.
                        mec.paraf = new float[4 + NUM_CHIP * 3 + 3 + 3];  // R, factor/1000, centerX, hooisei, X, Y, angle,  ALLDATA
                        float R = bridgeWidth * BRIDGE_R;			// チップ半径
                        mec.paraf[0] = bridgeWidth * BRIDGE_R;		// 開始時チップ半径
                        mec.paraf[0] *= mec.paraf[0];
                        mec.paraf[1] = bridgeWidth * BRIDGE_FACTOR;	// 橋の高さ比
                        mec.paraf[2] = (mec.topRight.x + mec.topLeft.x) * 0.5f;
                        mec.paraf[3] = 8f;	// X方向の補正値

                        // dx is the left end's offset from the centre, which is minus half the
                        // width. dy comes from a square root of R² − dx², which is real only when
                        // BRIDGE_R × width is at least half the width. theta is the angle
                        // MathUtil.Atan2 gives for that end point.
                        float dx = mec.topLeft.x - mec.paraf[2];
                        float dy = Mathf.Sqrt(mec.paraf[0] - dx * dx);
                        float theta = MathUtil.Atan2(dx, dy);
                        for (int i = 0; i <= NUM_CHIP; ++i)
                        {
                            // th steps evenly from theta at i = 0 to −theta at i = NUM_CHIP. Each
                            // point is placed at angle th on a circle of radius R about the centre
                            // x, with its Y equal to topLeft.y + paraf[1] minus R·cos(th).
                            float th = theta - theta * 2 * i / NUM_CHIP;
                            dx = Mathf.Sin(th) * R;
                            dy = Mathf.Cos(th) * R;
                            float chipX = mec.paraf[2] + dx;
                            float chipY = mec.topLeft.y + mec.paraf[1] - dy;
                            mec.paraf[4 + i * 3] = chipX;
                            mec.paraf[5 + i * 3] = chipY;
                        }
                        // Each segment's angle, in degrees, comes from its two end points and is
                        // stored in the third slot of its left point. The last boundary point's
                        // angle slot is not written and stays 0.
                        for (int i = 0; i < NUM_CHIP; ++i)
                        {
                            dx = mec.paraf[7 + i * 3] - mec.paraf[4 + i * 3];
                            dy = mec.paraf[8 + i * 3] - mec.paraf[5 + i * 3];
                            mec.paraf[6 + i * 3] = MathUtil.Atan2(dy, dx) * Mathf.Rad2Deg;
                        }
                        // The last three slots describe the moving chip, parameters[2] = NUM_CHIP
                        // / 2: the midpoint of its segment and that segment's angle. With 6 chips,
                        // chip 3 averages indices 13/16 and 14/17 and writes slots 25, 26 and 27.
                        mec.paraf[NUM_CHIP * 3 + 7] = (mec.paraf[4 + mec.parameters[2] * 3] + mec.paraf[7 + mec.parameters[2] * 3]) * 0.5f;  // X
                        mec.paraf[NUM_CHIP * 3 + 8] = (mec.paraf[5 + mec.parameters[2] * 3] + mec.paraf[8 + mec.parameters[2] * 3]) * 0.5f;  // Y
                        mec.paraf[NUM_CHIP * 3 + 9] = mec.paraf[6 + mec.parameters[2] * 3];   // angle

                        mec.skipOkay = false;
                        break;

                        case 2:		// ARROW
                        // The arrow's width is fixed at 600 from its left x, replacing the data's
                        // right x. topRight.y is kept.
                        mec.topRight.x = mec.topLeft.x + 600;		// ARROWは幅固定
                        mec.parameters = new int[1];
                        mec.parameters[0] = 0;
                        break;

                        case 3:		// TREE_MAKIGAMI
                        mec.parameters = new int[1];
                        mec.parameters[0] = 0;
                        break;

                        case 4:		// FLAG
                        mec.parameters = new int[6];
                        mec.parameters[0] = 0;	// status
                        mec.parameters[1] = 0;	// sin point
                        // FLAG reads one tail value. Other mechanics are converted to type 4 below
                        // with larger parameter arrays.
                        mec.parameters[2] = stageSet[idx++];	// amplitude	// speed
                        mec.parameters[3] = 0;	// amplitude cnt
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;
                        mec.skipOkay = false;
                        break;

                        case 5:	// BEAMX
                        mec.parameters = new int[11];
                        // BEAMX keeps integer copies of its corners in [0..3] and reads a
                        // three-value tail: two turn speeds and a work index base.
                        mec.parameters[0] = (int)mec.topLeft.x;	// x
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// x
                        mec.parameters[3] = (int)mec.topRight.y;	// y
                        mec.parameters[4] = stageSet[idx++];	// turn speed x
                        mec.parameters[5] = stageSet[idx++];	// turn speed y
                        mec.parameters[6] = stageSet[idx++];	// work index base
                        mec.parameters[7] = 0;
                        mec.parameters[8] = 0;
                        mec.parameters[9] = 0;
                        mec.parameters[10] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;

                        // When both turn speeds are zero, the beam becomes a type 4 mechanic with
                        // its corners and speeds zeroed, but it keeps its 11-slot array. Otherwise
                        // a zero base is replaced by 10000. Example: speeds 0 and 0 give id 4;
                        // speeds 2 and 0 with base 0 give base 10000.
                        if (mec.parameters[4] == 0 && mec.parameters[5] == 0)
                        {
                            mec.parameters[0] = 0;
                            mec.parameters[1] = 0;
                            mec.parameters[2] = 0;
                            mec.parameters[3] = 0;
                            mec.parameters[4] = 0;
                            mec.parameters[5] = 0;
                            mec.mechanicsId = 4;
                        }
                        else if (mec.parameters[6] == 0)
                        {
                            mec.parameters[6] = 10000;
                        }

                        break;

                        case 34:    // BEAMA
                        case 35:    // BEAMM
                        mec.parameters = new int[9];
                        // parameters[8] copies the waveBase field at load time. waveBase is set by
                        // a type 1005 record, so that record must come earlier in this stage or in
                        // an earlier one for these beams to use it.
                        mec.parameters[8] = waveBase;
                        mec.parameters[0] = (int)mec.topLeft.x;	// x
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// x
                        mec.parameters[3] = (int)mec.topRight.y;	// y
                        mec.parameters[4] = stageSet[idx++];	// turn speed x
                        mec.parameters[5] = stageSet[idx++];	// turn speed y
                        mec.parameters[6] = stageSet[idx++];	// work index base
                        mec.parameters[7] = 0; // angle;
                        mec.skipOkay = false;
                        mec.isBeam = true;

                        // The zero-speed conversion here clears only [0..2]. [3] keeps the right y
                        // and the array stays 9 long.
                        if (mec.parameters[4] == 0 && mec.parameters[5] == 0)
                        {
                            mec.parameters[0] = 0;
                            mec.parameters[1] = 0;
                            mec.parameters[2] = 0;
                            mec.mechanicsId = 4;
                        }
                        else if (mec.parameters[6] == 0)
                        {
                            mec.parameters[6] = 10000;
                        }

                        break;

                        case 6:		// TIMER_ARROWZ
                        // The stored value becomes the angle as it is. parameters[0] is fixed at
                        // 6, the same as types 2033 and 2044 below.
                        mec.angle = stageSet[idx++];
                        mec.parameters = new int[1];
                        mec.parameters[0] = 6;
                        break;

                        case 7:	// HIRE_BUSH
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++];
                        mec.parameters[1] = stageSet[idx++];
                        // The two tail values act as a direction vector. The angle is
                        // MathUtil.Atan2 of the second value and the first, converted to degrees.
                        mec.angle = MathUtil.Atan2(mec.parameters[1], mec.parameters[0]) * Mathf.Rad2Deg;
                        break;

                        case 8:		// FLY_HORIZON
                        mec.parameters = new int[5];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];        // nStage
                        mec.parameters[2] = stageSet[idx++];        // FlySpeed
                        // The horizontal span is kept as an int. paraf[0] starts as a float copy
                        // of nStage and paraf[1] at 0.
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.parameters[4] = 0;
                        mec.paraf = new float[2];
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 72:	// FLY_HORIZON2
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];        // nStage
                        mec.parameters[2] = stageSet[idx++];        // FlySpeed
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.paraf = new float[2];
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 9:		// FLY_DIAGONAL1
                        case 39:	// FLY_DIAGONAL5
                        mec.parameters = new int[8];
                        mec.parameters[0] = 0;
                        // Unlike FLY_HORIZON, this type takes its base height from the header's
                        // top y, and its three tail values are speed, an unused value and a
                        // period. parameters[6] is not assigned and stays 0.
                        mec.parameters[1] = (int)mec.topLeft.y;    // nStage
                        mec.parameters[2] = stageSet[idx++];        // FlySpeed
                        mec.parameters[3] = stageSet[idx++];        // param_2 NOT_USE
                        mec.parameters[4] = 0;
                        mec.parameters[5] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.parameters[7] = 0;
                        mec.paraf = new float[3];
                        mec.paraf[0] = 0;
                        mec.paraf[1] = 0;
                        // paraf[2] is 2π divided by the third tail value, giving an angle per
                        // step. Example: 60 gives about 0.105. A zero value makes it infinite, so
                        // the data must not be 0.
                        mec.paraf[2] = 2 * (float)Math.PI / stageSet[idx++];
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 10:	// AVOIDMIZU
                        mec.parameters = new int[2];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        break;

                        case 11:	// STAGE_UP
                        mec.parameters = new int[10];
                        mec.parameters[0] = (int)mec.topLeft.x;	// x
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// x
                        mec.parameters[3] = (int)mec.topRight.y;	// y
                        mec.parameters[4] = stageSet[idx++];		// move Time(offset)
                        mec.parameters[5] = stageSet[idx++];		// move Time(drop)

                        mec.parameters[6] = 0;
                        mec.parameters[7] = 0;
                        mec.parameters[8] = 0;
                        // The timing is read once at load: mechaMoveTiming × 100, truncated, so
                        // 0.5 gives 50. Later changes to mechaMoveTiming do not reach this
                        // mechanic.
                        mec.parameters[9] = (int)(mechaMoveTiming * 100);
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 12:	// STAGE_MUNIMUNI
                        mec.parameters = new int[8];
                        mec.parameters[0] = (int)mec.topLeft.x;	// x
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// x
                        mec.parameters[3] = (int)mec.topRight.y;	// y
                        // blockY is the stored value plus 5, held at a minimum of 1. Example: −10
                        // gives −5, which becomes 1; 20 gives 25. The tail is three values.
                        mec.parameters[4] = stageSet[idx++] + 5;		// blockY
                        if (mec.parameters[4] <= 0) mec.parameters[4] = 1;		// blockY

                        mec.parameters[5] = stageSet[idx++];		// blockNum

                        mec.parameters[6] = 0;
                        mec.parameters[7] = stageSet[idx++];
                        mec.skipOkay = false;
                        break;

                        case 13:	// FISH_SIMPLE1
                        case 14:	// FISH_SIMPLE2
                        mec.parameters = new int[9];
                        // Fish share dx1SerialNo within the stage. Each fish takes a pair 45 apart
                        // and moves the counter on by 50. Example: the first fish gets (0, 45) and
                        // the second (50, 95). Types 43/44 below draw from the same counter.
                        mec.parameters[0] = dx1SerialNo;
                        dx1SerialNo += 45;	// must be tuned
                        mec.parameters[1] = dx1SerialNo;
                        dx1SerialNo += 5;	// must be tuned
                        // Both intervals are 900 or 600 divided by the span, truncated. Example: a
                        // span of 300 gives 3 and 2, and spans over 900 give 0 for the first. The
                        // span must not be 0. These types read no tail.
                        mec.parameters[2] = (int)(900 / (mec.topRight.x - mec.topLeft.x));   // GENERATE_INTERVAL
                        mec.parameters[3] = (int)(600 / (mec.topRight.x - mec.topLeft.x));   // ATTACK_INTERVAL
                        mec.parameters[4] = 0; // WAIT_COUNTER
                        mec.parameters[5] = 20;	// TARGET_MIN_RANGE
                        mec.parameters[6] = 120; // TARGET_MIN_RANGE
                        mec.parameters[7] = 32; // SPRITE_ID
                        mec.parameters[8] = 0; // SWITCH
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 15: // SWITCH_01 
                        case 16: // SWITCH_0
                        mec.parameters = new int[5];
                        // Both switch types read two tail values and start with status 0 and
                        // skip_ratio 3.
                        mec.parameters[0] = stageSet[idx++];    // switch target ID
                        mec.parameters[1] = stageSet[idx++];    // sleep time when hit 
                        mec.parameters[2] = 0; // status
                        mec.parameters[3] = 3; // skip_ratio 
                        mec.parameters[4] = 0;
                        break;

                        case 17: // ROLL_RING
                        case 71: // BALLOON
                        mec.parameters = new int[4];
                        mec.parameters[0] = stageSet[idx++];
                        mec.parameters[1] = 0;
                        mec.parameters[2] = 1;
                        mec.parameters[3] = 0;
                        // The target segment is the top edge moved 128 units off the edge. A level
                        // edge just has 128 taken from both y values. The tail is one value.
                        float tmpWidth = mec.topRight.x - mec.topLeft.x;
                        float tmpHeight = mec.topRight.y - mec.topLeft.y;
                        mec.paraf = new float[4];  // target Pos X1, Y1, X2, Y2
                        if (tmpHeight == 0)
                        {
                            mec.paraf[0] = mec.topLeft.x;   // x1
                            mec.paraf[1] = mec.topLeft.y - 128;   // y1
                            mec.paraf[2] = mec.topRight.x;    // x2
                            mec.paraf[3] = mec.topRight.y - 128;  // y2
                        }
                        else
                        {
                            // A sloped edge is offset along its normal: each end gets 128·sin
                            // added to x and 128·cos subtracted from y, using the slope angle from
                            // MathUtil.Atan2.
                            float tmpTheta = MathUtil.Atan2(tmpHeight, tmpWidth);
                            mec.paraf[0] = mec.topLeft.x + 128 * Mathf.Sin(tmpTheta);   // x1
                            mec.paraf[1] = mec.topLeft.y - 128 * Mathf.Cos(tmpTheta);   // y1
                            mec.paraf[2] = mec.topRight.x + 128 * Mathf.Sin(tmpTheta);  // x2
                            mec.paraf[3] = mec.topRight.y - 128 * Mathf.Cos(tmpTheta);  // y2
                        }
                        break;

                        case 18:	// T_SHUTTER
                        mec.parameters = new int[6];
                        // T_SHUTTER becomes type 4 with a one-value tail. parameters[3] is not
                        // assigned and stays 0.
                        mec.mechanicsId = 4;
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];        // nStage
                        mec.parameters[2] = 0;
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 19: // DISAPPEAR_UP_01
                        case 1504: // DISAPPEAR_UP_02

                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];    // param_2
                        // The Target value is chosen from the original id before both variants are
                        // merged into type 19: 19 gives 50 and 1504 gives 80.
                        mec.parameters[2] = mechanicsId == 19 ? 50 : 80;    // Target

                        mec.mechanicsId = 19;

                        break;

                        case 20:	// BOUND_BALL_01
                        case 21:	// BOUND_BALL_02
                        case 22:	// BOUND_BALL_03
                        case 120:	// BOUND_BALL_01z
                        case 121:	// BOUND_BALL_02z
                        case 122:	// BOUND_BALL_03z
                        mec.parameters = new int[10];
                        mec.parameters[0] = 0;

                        mec.parameters[9] = 0;

                        // Up to eight relative links are read, and each becomes an absolute index
                        // by adding mechanics.Count, the index this ball will take. A 0 ends the
                        // list, is stored as −1, and is the last value read, so the tail is one to
                        // eight values. Example: at index 40, links 3, −2, 0 store 43, 38, −1.
                        // Eight nonzero links leave no −1.
                        for (int i = 0; i < 8; ++i)
                        {
                            int index = stageSet[idx++];
                            mec.parameters[i + 1] = mechanics.Count + index;
                            if (index == 0)
                            {
                                mec.parameters[i + 1] = -1;
                                break;
                            }
                            // Links are queued only when the type id is below HANAMIZU_DEPTH.
                            // SetSwitchTarget runs on the queue after every record of the stage
                            // exists, so forward links resolve.
                            if (mec.mechanicsId < HANAMIZU_DEPTH)
                                targetList.Add(mechanics.Count + index);
                        }

                        // Ids above HANAMIZU_DEPTH have it subtracted, and parameters[0] = −1
                        // marks the fixed destruction layer.
                        if (mec.mechanicsId > HANAMIZU_DEPTH)
                        {
                            mec.parameters[0] = -1;   // ステージ破壊レイヤー固定
                            mec.mechanicsId -= HANAMIZU_DEPTH;
                        }

                        mec.skipOkay = false;
                        break;


                        case 1302:  // COUNTER
                        mec.parameters = new int[10];
                        mec.parameters[0] = 0;
                        // Both 1302 and 1505 become type 22. The initial parameters[1] differs:
                        // −20000 for this counter and −20001 for the 1505 switch. The counter
                        // reads two tail values and the switch reads one.
                        mec.parameters[1] = -20000; // speed or reload counter
                        mec.parameters[2] = stageSet[idx++];    // target ID
                        mec.parameters[3] = stageSet[idx++];    // between
                        mec.mechanicsId = 22;
                        break;

                        case 30:    // SUIMON_L  ... 水門
                        case 31:    // SUIMON_H
                        mec.parameters = new int[5];
                        // The subId is the id minus 30, so 30 gives 0 and 31 gives 1, before both
                        // become type 30.
                        mec.parameters[0] = mec.mechanicsId - 30;    // subId
                        mec.mechanicsId = 30;
                        mec.parameters[1] = stageSet[idx++];    // distance
                        mec.parameters[2] = stageSet[idx++];    // speed (f)

                        mec.parameters[3] = 1;    //  position
                        mec.parameters[4] = 1;    //  direction

                        dx = mec.topRight.x - mec.topLeft.x;
                        dy = mec.topRight.y - mec.topLeft.y;
                        mec.paraf = new float[4];
                        // The target segment uses the same offset as ROLL_RING, but by the
                        // record's distance instead of 128. Example: a level edge at y 500 with
                        // distance 80 gives target y 420.
                        if (dy == 0)
                        {
                            mec.paraf[0] = mec.topLeft.x;
                            mec.paraf[1] = mec.topLeft.y - mec.parameters[1];
                            mec.paraf[2] = mec.topRight.x;
                            mec.paraf[3] = mec.topRight.y - mec.parameters[1];
                        }
                        else
                        {
                            float tmpTheta = MathUtil.Atan2(dy, dx);
                            mec.paraf[0] = mec.topLeft.x + mec.parameters[1] * Mathf.Sin(tmpTheta);
                            mec.paraf[1] = mec.topLeft.y - mec.parameters[1] * Mathf.Cos(tmpTheta);
                            mec.paraf[2] = mec.topRight.x + mec.parameters[1] * Mathf.Sin(tmpTheta);
                            mec.paraf[3] = mec.topRight.y - mec.parameters[1] * Mathf.Cos(tmpTheta);
                        }

                        break;

                        case 80:    // SUIKAN_GAGE  ... 水管ゲージ
                        // The layout and target formula match the water gate, except that
                        // parameters[0] is fixed at 0.
                        mec.parameters = new int[5];
                        mec.parameters[0] = 0;
                        mec.mechanicsId = 80;
                        mec.parameters[1] = stageSet[idx++];    // distance
                        mec.parameters[2] = stageSet[idx++];    // speed (f)

                        mec.parameters[3] = 1;    //  position
                        mec.parameters[4] = 1;    //  direction

                        dx = mec.topRight.x - mec.topLeft.x;
                        dy = mec.topRight.y - mec.topLeft.y;
                        mec.paraf = new float[4];
                        if (dy == 0)
                        {
                            mec.paraf[0] = mec.topLeft.x;
                            mec.paraf[1] = mec.topLeft.y - mec.parameters[1];
                            mec.paraf[2] = mec.topRight.x;
                            mec.paraf[3] = mec.topRight.y - mec.parameters[1];
                        }
                        else
                        {
                            float tmpTheta = MathUtil.Atan2(dy, dx);
                            mec.paraf[0] = mec.topLeft.x + mec.parameters[1] * Mathf.Sin(tmpTheta);
                            mec.paraf[1] = mec.topLeft.y - mec.parameters[1] * Mathf.Cos(tmpTheta);
                            mec.paraf[2] = mec.topRight.x + mec.parameters[1] * Mathf.Sin(tmpTheta);
                            mec.paraf[3] = mec.topRight.y - mec.parameters[1] * Mathf.Cos(tmpTheta);
                        }

                        break;

                        case 32:    // JUMPTO_U
                        case 33:    // JUMPTO_L
                        case 132:   // JUMPTO_Uz
                        case 133:   // JUMPTO_Lz
                        mec.parameters = new int[10];

                        mec.parameters[0] = stageSet[idx++];        // horizon
                        mec.parameters[1] = stageSet[idx++];        // hight
                        mec.parameters[2] = stageSet[idx++];        // target
                        // parameters[3] is the horizon value minus 2. Example: a horizon of 30
                        // gives 28. The tail is three values.
                        mec.parameters[3] = mec.parameters[0] - 2;  // horizon over
                        mec.parameters[4] = 0;  // state
                        mec.parameters[5] = 0;  // angle
                        mec.parameters[6] = 0;  // target id
                        mec.parameters[7] = 0;  // angle
                        mec.parameters[8] = 0;  // passed
                        // The id's low bit becomes the upward flag and is then cleared, so 32 and
                        // 33 both become 32, and 132 and 133 both become 132. Example: 133 & 1 = 1
                        // and 133 & 0xfe = 132.
                        mec.parameters[9] = mec.mechanicsId & 0x00000001; // upward

                        mec.mechanicsId &= 0x000000fe;
                        mec.paraf = new float[12];
                        mec.isBeam = true;
                        break;

                        case 36:	// TITLE_DROP
                        mec.parameters = new int[11];
                        mec.parameters[0] = 0;					// コインとらせる使用フラグ用
                        mec.parameters[1] = (int)mec.topLeft.y;	// base height
                        // TITLE_DROP reads six tail values. The base height is taken from the
                        // header's top y, and paraf[0] holds the current height as a float from 0.
                        mec.parameters[2] = stageSet[idx++];		// 高さ 下がる設定値
                        mec.parameters[3] = stageSet[idx++];		// 高さ 上がる設定値
                        mec.parameters[4] = stageSet[idx++];		// 待ち時間下
                        mec.parameters[5] = stageSet[idx++];		// 待ち時間上
                        mec.parameters[6] = stageSet[idx++];		// 起動時間
                        mec.parameters[7] = stageSet[idx++];		// 起動キャラ移動Ｘ
                        mec.parameters[8] = 0;		// 起動後のステータス
                        mec.parameters[9] = 0;          // 移動フレーム
                        mec.parameters[10] = 0;         // カメラを引き寄せるための保存
                        mec.paraf = new float[1];		// [0] 実数での現在高さ位置
                        mec.paraf[0] = 0.0f;
                        break;


                        case 37:    // FLY_DIAGONAL3
                        case 38:    // FLY_DIAGONAL4
                        mec.parameters = new int[8];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = (int)mec.topLeft.y;    // base height
                        mec.parameters[2] = stageSet[idx++];        // FlySpeedX
                        mec.parameters[3] = stageSet[idx++];        // FlySpeedY
                        mec.parameters[4] = 0;
                        mec.parameters[5] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.parameters[6] = 0;
                        mec.parameters[7] = 0;
                        mec.paraf = new float[3];
                        mec.paraf[0] = 0;   // rest X
                        mec.paraf[1] = 0;   // rest Y
                        // paraf[2] = sqrt(value × 2 × FISH_B_GRAVITY), which has the form of a
                        // launch speed for a given height under that gravity. A negative value
                        // gives NaN. The tail is three values.
                        mec.paraf[2] = Mathf.Sqrt(stageSet[idx++] * 2 * FISH_B_GRAVITY);     // GravityY
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;


                        case 43:	// FISH_SIMPLE4
                        case 44:	// FISH_SIMPLE3
                        // Subtracting 30 maps 43 to 13 and 44 to 14. Unlike 13/14, which read no
                        // tail, these read four tail values into [5..8].
                        mec.mechanicsId -= 30;
                        mec.parameters = new int[9];
                        mec.parameters[0] = dx1SerialNo;
                        dx1SerialNo += 45;	// must be tuned
                        mec.parameters[1] = dx1SerialNo;
                        dx1SerialNo += 5;	// must be tuned
                        mec.parameters[2] = (int)(900 / (mec.topRight.x - mec.topLeft.x));   // GENERATE_INTERVAL
                        mec.parameters[3] = (int)(600 / (mec.topRight.x - mec.topLeft.x));   // ATTACK_INTERVAL
                        mec.parameters[4] = 0; // WAIT_COUNT
                        mec.parameters[5] = stageSet[idx++];	// TARGET_MIN_RANGE
                        mec.parameters[6] = stageSet[idx++]; // XXX
                        mec.parameters[7] = stageSet[idx++]; // TARGET_MIN_RANGE y
                        mec.parameters[8] = stageSet[idx++]; // height upper limit
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        // Types 46 to 48 read no tail and get no parameters, but each is still
                        // added as a mechanic and takes a serial number.
                        case 46:	// MAKE_GATE_00
                        //	ゲート中、使用してないＩＤ
                        break;

                        case 47:	// MAKE_GATE_01
                        //	ゲート中、使用してないＩＤ
                        break;

                        case 48:	// MAKE_GATE_02
                        //	ゲート中、使用してないＩＤ
                        break;

                        case 50:	// GUNBARI_T
                        mec.parameters = new int[8];
                        mec.parameters[0] = (int)mec.topLeft.x;		// 横線
                        mec.parameters[1] = (int)mec.topLeft.y;
                        mec.parameters[2] = (int)mec.topRight.x;
                        mec.parameters[3] = (int)mec.topRight.y;

                        mec.parameters[4] = 0;

                        // parameters[5] is a world x, so it gets offsetX. [6] and [7] are stored
                        // raw. paraf keeps float copies of the corners.
                        mec.parameters[5] = stageSet[idx++] + offsetX;
                        mec.parameters[6] = stageSet[idx++];
                        mec.parameters[7] = stageSet[idx++];


                        mec.paraf = new float[4];	// 実数での座標
                        mec.paraf[0] = mec.topLeft.x;
                        mec.paraf[1] = mec.topLeft.y;
                        mec.paraf[2] = mec.topRight.x;
                        mec.paraf[3] = mec.topRight.y;
                        break;

                        case 51:	// OTENKI_0 お天気君
                        case 52:	// OTENKI_1 お天気君
                        case 53:	// OTENKI_2 お天気君
                        mec.parameters = new int[5];
                        mec.parameters[0] = 0;

                        mec.parameters[1] = 0;		// wait count
                        mec.parameters[2] = 0;		// DirControl
                        mec.parameters[3] = 0;		// Wind ID
                        // Only the limit x in [4] is shifted by offsetX. The counters start at 0.
                        mec.parameters[4] = stageSet[idx++] + offsetX;		//  目標ステージのフルマップキャラ上限位置
                        break;

                        case 60:	// FLY_HORIZON3
                        mec.parameters = new int[8];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];        // nStage
                        mec.parameters[2] = stageSet[idx++];        // FlySpeed
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.parameters[7] = 0;
                        mec.paraf = new float[2];
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 70:	// DECO_CLOUD
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++];		// 大きさ
                        mec.parameters[1] = 0;
                        break;

                        case 100:	// ITEM_HORIZON_UP
                        case 101:	// ITEM_HORIZON_DOWN
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        // Items take itemSerialNo, which is shared in this stage with types 2028,
                        // 2035–2038, 2040 and 2043, and restarts at 0 on each call.
                        mec.parameters[2] = itemSerialNo++;
                        mec.skipOkay = false;
                        break;

                        case 103:	// COIN_LINE
                        case 104:	// COIN_ARROW
                        case 105:	// COIN_DIAGONAL
                        case 106:	// COIN_BRIDGE_X
                        case 107:	// COIN_ZIGZAG
                        case 108:	// COIN_GRA_DOWN
                        case 111:	// COIN_T
                        case 112:	// COIN_L
                        case 113:	// COIN_SECBRIDGE_X
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        break;


                        case 102:	// ITEM_FLOAT
                        case 109:	// ITEM_FLOAT2
                        case 110:	// ITEM_FLOAT3
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = 200;
                        // The three float variants differ only in base height, 200, 175 or 150,
                        // before all become type 102.
                        if (mechanicsId == 109) mec.parameters[2] = 175;
                        else if (mechanicsId == 110) mec.parameters[2] = 150;
                        mec.mechanicsId = 102;
                        break;

                        case 114:	// ITEM_COUNT
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = stageSet[idx++];
                        mec.parameters[3] = stageSet[idx++];
                        break;

                        case 115: // HAMMER_ATTACK0
                        case 116: // HAMMER_ATTACK1
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = stageSet[idx++];    // floatHight
                        break;



                        case 160:    // END_COIN_REF_C
                        case 161:    // COIN_DIAGONAL2
                        case 162:    // COIN_ARC3
                        case 163:    // COIN_LINE2
                        case 170:    // COIN_PLUS
                        case 171:    // COIN_X

                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = 150;    // base_height
                        break;


                        case 180:   // COIN_LINE5
                        mec.parameters = new int[2];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;  // base_height
                        break;


                        case 251:	// STAR_POPLATFORM
                        case 252:	// STAR_TOGATTA
                        case 253:	// STAR_OCTAGAON
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;		// 動き方	1:左右移動 2:マウス時上下移動 3:上下移動
                        mec.parameters[1] = 0;		// 左右タイマー用 1:ETBの起動状況
                        mec.parameters[2] = 0;		// 左右タイマー用 2
                        break;


                        case 400:	// DECO_STREETLAMP_L アーケードフレーム
                        mec.parameters = new int[4];
                        mec.parameters[0] = stageSet[idx++];		// 重さ
                        mec.parameters[1] = 0;		// 以後変化なし
                        mec.parameters[2] = mec.parameters[0];
                        mec.parameters[3] = 0;
                        break;

                        case 401:	// DECO_STREETLAMP_R アーケードフレーム
                        mec.parameters = new int[4];
                        mec.parameters[0] = stageSet[idx++];		// 重さ
                        mec.parameters[1] = 0;		// 以後変化なし
                        mec.parameters[2] = mec.parameters[0];
                        mec.parameters[3] = 0;
                        break;



                        case 500:	// DECO_HARVEST アーケードフレーム
                        mec.parameters = new int[1];
                        mec.parameters[0] = 0;		// wait
                        break;

                        case 501:	// DECO_TIMER
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];
                        mec.parameters[2] = stageSet[idx++];
                        mec.parameters[3] = stageSet[idx++];
                        break;

                        case 502:	// DECO_HARVESTSW アーケードフレーム
                        mec.parameters = new int[1];
                        mec.parameters[0] = 0;		// wait
                        break;


                        case 600: // BGPlate_ARCADE 
                        break;



                        case 1000:	// チート本当の上限		// チートが使われる前提で、中間点の数値を入力しないと
                        mec.parameters = new int[1];
                        mec.parameters[0] = stageSet[idx++];		// 補正時間 必ず４段構成にすること
                        break;

                        case 1001:	// チート疑似的な上限 昇竜でｏｋ
                        mec.parameters = new int[1];
                        // Types 1001 and 1002 shift their stored y by offsetY. Type 1003 below
                        // reads no tail and uses topLeft.y − 124 instead.
                        mec.parameters[0] = stageSet[idx++] + offsetY;		// 上限 Ｙ
                        break;

                        case 1002:	// チート擬似的な下限
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++] + offsetY;		// 下限 Ｙ
                        mec.parameters[1] = 0;                  // ステージ下層階の下限を上層階の上限にくっつける保存領域
                        break;

                        case 1003:	// チート擬似的な上限(キャラ落下) 昇竜でｏｋ
                        mec.parameters = new int[1];
                        mec.parameters[0] = (int)(mec.topLeft.y - 124f);		// 上限 Ｙ
                        break;

                        case 1004:	// チート ステージ間の差分を逐次処理してスクロール値を補正
                        mec.parameters = new int[2];
                        // When this ceiling starts exactly where the previous one ended, the
                        // height difference is stored on whichever side is lower. Example: the
                        // previous right end is at (2000, 300) and this left end at (2000, 450),
                        // so the previous [1] becomes 150 and this [0] becomes 0. With this y at
                        // 200, the previous [1] is 0 and this [0] is 100. A ceiling that does not
                        // join gets [0] = 10000.
                        if (prevCeilingX == mec.topLeft.x)
                        {
                            mec.parameters[0] = 0;
                            mechanics[prevCeilingIdx].parameters[1] = 0;
                            if (mec.topLeft.y > mechanics[prevCeilingIdx].topRight.y)
                            {
                                mechanics[prevCeilingIdx].parameters[1] = (int)(mec.topLeft.y - mechanics[prevCeilingIdx].topRight.y);
                            }
                            else
                            {
                                mec.parameters[0] = (int)(mechanics[prevCeilingIdx].topRight.y - mec.topLeft.y);
                            }
                        }
                        else
                        {
                            mec.parameters[0] = 10000;
                        }
                        // [1] starts at 10000 and is overwritten only if a later ceiling joins
                        // this one. prevCeilingX/prevCeilingIdx are fields, so the chain carries
                        // across stage boundaries, and prevCeilingIdx is the index this mechanic
                        // takes when added.
                        mec.parameters[1] = 10000;
                        prevCeilingX = (int)mec.topRight.x;
                        prevCeilingIdx = mechanics.Count;

                        mec.skipOkay = false;
                        break;

                        case 1005:	// チート ハニーベア採取用に、海面の高さを地形の作者が指定する
                        // Type 1005 only sets waveBase from its top y, which later BEAMA/BEAMM
                        // records copy. It reads no tail and is still added as a mechanic with no
                        // parameters.
                        waveBase = (int)mec.topLeft.y;
                        break;

                        case 1500:	// GAMEVALUE_P
                        mec.parameters = new int[6];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];
                        mec.parameters[2] = stageSet[idx++];
                        mec.parameters[3] = stageSet[idx++];
                        mec.parameters[4] = stageSet[idx++];
                        mec.parameters[5] = stageSet[idx++];
                        mec.paraf = new float[2];
                        // GAMEVALUE_P reads five values and mirrors the second and fifth as floats
                        // in paraf.
                        mec.paraf[0] = mec.parameters[2];
                        mec.paraf[1] = mec.parameters[5];
                        mec.skipOkay = false;
                        mec.isSameAsUnder100 = true;
                        break;

                        case 1501:	// WING_T
                        mec.parameters = new int[10];
                        mec.parameters[0] = (int)mec.topLeft.x;	// x
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// x
                        mec.parameters[3] = (int)mec.topRight.y;	// y
                        mec.parameters[4] = stageSet[idx++];	// 可動域最大	// speed
                        mec.parameters[5] = stageSet[idx++];	// 可動域最小	// marginT
                        mec.parameters[6] = stageSet[idx++];	// 速度			// marginB
                        mec.parameters[7] = stageSet[idx++];	// 回転方向		// marginL
                        mec.parameters[8] = stageSet[idx++];	// ターゲットＩＤ
                        mec.parameters[9] = 0;					// カウンター

                        mec.paraf = new float[1];
                        mec.paraf[0] = 0.0f;

                        mec.skipOkay = false;
                        mec.isBeam = true;
                        mec.isSameAsUnder100 = true;

                        // When all four range and speed values are zero, the wing becomes type
                        // 1500. Its paraf is re-sized to 2, matching 1500's layout, while
                        // parameters stays 10 long, with the target in [8] kept. Otherwise a zero
                        // target becomes 10000.
                        if (mec.parameters[4] == 0 && mec.parameters[5] == 0 && mec.parameters[6] == 0 && mec.parameters[7] == 0)
                        {
                            mec.parameters[0] = 0;
                            mec.parameters[1] = 0;
                            mec.parameters[2] = 0;
                            mec.parameters[3] = 0;
                            mec.parameters[4] = 0;
                            mec.parameters[5] = 0;
                            mec.paraf = new float[2];
                            mec.paraf[0] = 0.0f;
                            mec.paraf[1] = 0.0f;
                            mec.mechanicsId = 1500;
                        }
                        else if (mec.parameters[8] == 0)
                        {
                            mec.parameters[8] = 10000;
                        }

                        break;

                        case 1502:	// GAMECHANGE_P
                        case 1503:	// GAMECHANGE_I
                        // Two tail values are read. paraf keeps the first as a float plus the
                        // mechanic's left and right x.
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++];
                        mec.parameters[1] = stageSet[idx++];
                        mec.paraf = new float[4];
                        mec.paraf[0] = mec.parameters[0];
                        mec.paraf[1] = 0;
                        mec.paraf[2] = mec.topLeft.x;
                        mec.paraf[3] = mec.topRight.x;
                        mec.isSameAsUnder100 = true;
                        break;

                        case 1505:	// SWITCH
                        mec.parameters = new int[10];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = -20001;
                        mec.parameters[2] = stageSet[idx++];
                        mec.mechanicsId = 22;
                        mec.skipOkay = false;
                        break;

                        case 1506:	// WEIRD_BLOCK
                        mec.parameters = new int[10];
                        mec.parameters[0] = 0;
                        mec.parameters[9] = 0;
                        // Links are read the same way as the bound balls' links, but Cnt counts
                        // the nonzero ones so paraf gets one x, y pair per link. Example: links 1,
                        // 2, 0 give Cnt 2 and a paraf of length 4. These links are not queued in
                        // targetList.
                        int Cnt = 0;
                        for (int i = 0; i < 8; ++i)
                        {
                            int index = stageSet[idx++];
                            mec.parameters[i + 1] = mechanics.Count + index;
                            if (index == 0)
                            {
                                mec.parameters[i + 1] = -1;
                                break;
                            }
                            ++Cnt;
                        }
                        mec.paraf = new float[Cnt * 2];
                        mec.skipOkay = false;
                        // This block's index is queued so its paraf can be filled after every
                        // record exists. Its links may point forward to blocks not yet read.
                        constraintList.Add(mechanics.Count);
                        break;

                        case 1507: // DX1 START
                        // The marker stores the index it will take in mechanics. It reads no tail,
                        // and if more than one appears, the last one read wins.
                        dx1StartPositionIndex = mechanics.Count;
                        break;

                        case 1508:	// MOBJFALL_L	モンスターアタック
                        mec.parameters = new int[13];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];		// グループ番号
                        mec.parameters[2] = stageSet[idx++];		// グループ先頭番号
                        mec.parameters[3] = stageSet[idx++];		// 発生数
                        mec.parameters[4] = stageSet[idx++];		// 降ってくるスピードX
                        mec.parameters[5] = stageSet[idx++];		// アニメパターン
                        mec.parameters[6] = stageSet[idx++];		// 発生間隔
                        mec.parameters[7] = stageSet[idx++];		// 乱数マスク
                        mec.parameters[8] = stageSet[idx++];		// 乱数マスク
                        mec.parameters[9] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.parameters[10] = 0;		// ステータス
                        mec.parameters[11] = 0;
                        mec.parameters[12] = 0;     // 起動タイミング
                        mec.paraf = new float[4];	// 実数での座標
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = mec.parameters[2];
                        // paraf[2] is 0 when the animation pattern is 0 and 7 otherwise. The tail
                        // is eight values.
                        mec.paraf[2] = mec.parameters[5] == 0 ? (float)0 : (float)7;
                        mec.paraf[3] = mec.parameters[6];
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        mec.isSameAsUnder100 = true;
                        break;

                        case 1509:	// CALCULATOR_?
                        case 1510:	// CALCULATOR_+
                        case 1511:	// CALCULATOR_-
                        mec.parameters = new int[6];
                        mec.parameters[0] = 0;		// 親機
                        mec.parameters[1] = stageSet[idx++];		// ID
                        mec.parameters[2] = stageSet[idx++];		// 条件値
                        mec.parameters[3] = stageSet[idx++];		// 時間
                        // Up to two relative links are read with the same convention as the ball
                        // links: a 0 ends the list and is stored as −1. The tail is therefore four
                        // values when the first link is 0 and five otherwise.
                        for (int i = 0; i < 2; ++i)
                        {
                            int index = stageSet[idx++];
                            mec.parameters[i + 4] = mechanics.Count + index;
                            if (index == 0)
                            {
                                mec.parameters[i + 4] = -1;
                                break;
                            }
                        }
                        mec.paraf = new float[1];
                        mec.paraf[0] = mec.parameters[3];
                        // All three calculator variants collapse into type 1509. Only the data
                        // read distinguishes them afterwards.
                        mec.mechanicsId = 1509;   // CALCulator_T
                        mec.isSameAsUnder100 = true;
                        break;

                        case 1520:	// (実験機)GAMEVALUE_P	追いかけマン動作込み
                        case 1521:	// (実験機)GAMEVALUE_P	追いかけマン動作無し、住民と触れた時に動く仕様
                        mec.parameters = new int[1];
                        mec.parameters[0] = stageSet[idx++];
                        mec.mechanicsId = mechanicsId;
                        break;

                        case 1512:	// (実験機)GAMECHANGE_P	追いかけマン動作込み
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++];
                        mec.parameters[1] = 0;
                        mec.isSameAsUnder100 = true;
                        break;

                        case 2000:	// FIREWORK_0
                        mec.parameters = new int[11];
                        mec.parameters[0] = stageSet[idx++];
                        mec.parameters[1] = stageSet[idx++];

                        // [2] starts as a copy of the first tail value. The record reads five
                        // values in all, and [8] keeps the top y as the base height.
                        mec.parameters[2] = mec.parameters[0];
                        mec.parameters[3] = stageSet[idx++];		// アニメパターン
                        mec.parameters[4] = 0;		// 打ち上げ間隔
                        mec.parameters[5] = 0;		// 打ち上げフレーム
                        mec.parameters[6] = stageSet[idx++];		// 乱数マスク
                        mec.parameters[7] = stageSet[idx++];		// smokeZ
                        mec.parameters[8] = (int)mec.topLeft.y;	// 基本高さ
                        mec.parameters[9] = 0;		// 爆発パターン調整用カウンター
                        mec.parameters[10] = 0;		// 爆発パターン
                        mec.skipOkay = false;
                        break;

                        case 2001:	// FIREWORK_1
                        mec.parameters = new int[5];
                        mec.parameters[0] = (int)mec.topLeft.x;	// x top
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// 幅
                        mec.parameters[3] = (int)mec.topRight.y;	// 高さ
                        mec.parameters[4] = stageSet[idx++];	// アニメ
                        mec.skipOkay = false;
                        break;

                        case 2002:	// GEYSER
                        mec.parameters = new int[14];
                        mec.parameters[0] = 1;		// target id offset
                        mec.mechanicsId = 2002;
                        mec.parameters[1] = stageSet[idx++];	// distance
                        mec.parameters[2] = stageSet[idx++];	// speed (f)
                        mec.parameters[3] = 1;	//  position
                        mec.parameters[4] = 1;	//  direction
                        mec.parameters[5] = 0;	// 動かし方	(水門合わせの独自変更分カウンター)
                        mec.parameters[6] = 0;	// おまけ用
                        mec.parameters[7] = stageSet[idx++];	// 吹き出し後の静止時間
                        mec.parameters[8] = stageSet[idx++];	// 吹き出し前の静止時間
                        mec.parameters[9] = stageSet[idx++];	// 出現アニメーション
                        mec.parameters[10] = 0;	// 出現中の状態 1:出現中 0:出現終了
                        mec.parameters[11] = stageSet[idx++];	// 出現アニメ速度
                        mec.parameters[12] = 0;	// 出グラのｙ移動係数
                        mec.parameters[13] = 0;	// カウンタ
                        mec.skipOkay = false;

                        dx = mec.topRight.x - mec.topLeft.x;
                        dy = mec.topRight.y - mec.topLeft.y;
                        mec.paraf = new float[4];
                        if (dy == 0)
                        {
                            mec.paraf[0] = mec.topLeft.x;
                            mec.paraf[1] = mec.topLeft.y - mec.parameters[1];
                            mec.paraf[2] = mec.topRight.x;
                            mec.paraf[3] = mec.topRight.y - mec.parameters[1];
                        }
                        else
                        {
                            float tmpTheta = MathUtil.Atan2(dy, dx);
                            mec.paraf[0] = mec.topLeft.x + mec.parameters[1] * Mathf.Sin(tmpTheta);
                            mec.paraf[1] = mec.topLeft.y - mec.parameters[1] * Mathf.Cos(tmpTheta);
                            mec.paraf[2] = mec.topRight.x + mec.parameters[1] * Mathf.Sin(tmpTheta);
                            mec.paraf[3] = mec.topRight.y - mec.parameters[1] * Mathf.Cos(tmpTheta);
                        }
                        break;

                        case 2003: // FALLING_STONE_01
                        case 2004: // FALLING_STONE_02
                        mec.parameters = new int[10];
                        mec.parameters[0] = 0;

                        mec.parameters[1] = stageSet[idx++];    // param_2
                        mec.parameters[2] = stageSet[idx++];    // param_3
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);    // 横幅


                        mec.parameters[7] = 0; // wait counter
                        mec.parameters[8] = 0;
                        mec.parameters[9] = 0;
                        mec.paraf = new float[2];   // x, y
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 2005: // FALLING_STONE_00
                        mec.parameters = new int[9];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];    // param_2
                        mec.parameters[2] = stageSet[idx++];    // param_3
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);    // 横幅

                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;
                        mec.parameters[7] = stageSet[idx++];    // gravity
                        mec.parameters[8] = stageSet[idx++];    // rebound
                        mec.paraf = new float[2];   // x, y
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2006: // EXPLOSIVE
                        mec.parameters = new int[15];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = 0;
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);    // 横幅
                        mec.parameters[4] = 0;
                        mec.parameters[5] = (int)(mec.topRight.x - mec.topLeft.x);    // 横幅 gap
                        mec.parameters[6] = 0;
                        mec.parameters[7] = 0;
                        mec.parameters[8] = stageSet[idx++];    // radius
                        mec.parameters[9] = stageSet[idx++];    // power
                        mec.parameters[10] = stageSet[idx++];    // delay
                        mec.parameters[11] = 0;
                        mec.parameters[12] = 0;
                        mec.parameters[13] = 0;
                        mec.parameters[14] = 0;
                        mec.paraf = new float[2];   // x, y
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 2007: // GIANTBALL
                        mec.parameters = new int[9];
                        mec.parameters[0] = stageSet[idx++];     // subid
                        mec.parameters[1] = stageSet[idx++];     // power
                        mec.parameters[2] = stageSet[idx++];     // angle
                        mec.parameters[3] = stageSet[idx++];     // length
                        mec.parameters[4] = stageSet[idx++];     // span(float)
                        mec.parameters[5] = 0;  // counter
                        mec.parameters[6] = 0;  // state
                        mec.parameters[7] = 1;  // scale
                        mec.parameters[8] = 0;  // wait

                        // The angle is run through Atan(height / width), which folds it into
                        // −90..90. Example: 135° with length 100 gives about (−70.7, 70.7) and
                        // Atan(−1), so the stored angle becomes about −45 after int truncation.
                        float theta_ = Mathf.Cos(Mathf.Deg2Rad * mec.parameters[2]) * mec.parameters[3];
                        float height = Mathf.Sin(Mathf.Deg2Rad * mec.parameters[2]) * mec.parameters[3];
                        // A horizontal component of exactly 0 is replaced by 1 before the
                        // division.
                        if (theta_ == 0) theta_ = 1;
                        // The truncated angle is used again below, so paraf is rebuilt from the
                        // folded angle. For 135° it comes out about (70.7, −70.7).
                        mec.parameters[2] = (int)(Mathf.Atan(height / theta_) * 180.0f / Mathf.PI);

                        mec.paraf = new float[2];   // width, height
                        mec.paraf[0] = Mathf.Cos(Mathf.Deg2Rad * mec.parameters[2]) * mec.parameters[3];
                        mec.paraf[1] = Mathf.Sin(Mathf.Deg2Rad * mec.parameters[2]) * mec.parameters[3];

                        // The start point is moved back by one sFixedTime step of the launch
                        // vector.
                        mec.topLeft.x -= mec.paraf[0] * sFixedTime;
                        mec.topLeft.y -= mec.paraf[1] * sFixedTime;

                        // topRight is placed opposite the launch direction, scaled 200 in x and 80
                        // in y. Example: angle 0 puts it 200 left of topLeft at the same y.
                        mec.topRight.x = mec.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mec.parameters[2] + 180)) * 200;
                        mec.topRight.y = mec.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mec.parameters[2] + 180)) * 80;

                        mec.skipOkay = false;
                        break;

                        case 2008:	// ANIMAL_FLY
                        mec.parameters = new int[13];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];		//	sprite
                        mec.parameters[2] = stageSet[idx++];		//	moveType
                        mec.parameters[3] = stageSet[idx++];		//	moveTypeB
                        mec.parameters[4] = stageSet[idx++];		//    skipRatio

                        mec.parameters[5] = 0;						//  moveTimer

                        mec.parameters[6] = (int)mec.topLeft.x;		//	lastX
                        mec.parameters[7] = (int)mec.topLeft.y;		//	lastY

                        mec.parameters[8] = (int)mec.topRight.x;	//	topX
                        mec.parameters[9] = (int)mec.topRight.y;	//	topY

                        mec.parameters[10] = 0;						//  setTeleportFlg;
                        mec.parameters[11] = 0;						//  myHamHP;
                        // [12] starts out holding the HANAMIZU_DEPTH constant.
                        mec.parameters[12] = HANAMIZU_DEPTH;				//	ID
                        mec.skipOkay = false;
                        mec.isBeam = false;
                        break;

                        case 2010:	// COMET
                        mec.parameters = new int[6];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];   // height
                        mec.parameters[2] = stageSet[idx++];   // fall time
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);   // width
                        // The stop time is ten times the width, so a width of 50 gives 500.
                        // paraf[1] starts at the fixed value −700. The tail is three values.
                        mec.parameters[4] = (int)((mec.topRight.x - mec.topLeft.x) * 10); // stop time
                        mec.parameters[5] = stageSet[idx++];   // gap time
                        mec.paraf = new float[2];   // x, y
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = -700;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 2009:   // RECOVER
                        mec.parameters = new int[1];
                        mec.parameters[0] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2011:	// DX1_SPAWN
                        mec.parameters = new int[11];
                        mec.parameters[0] = stageSet[idx++];		//   OBJECTID
                        mec.parameters[1] = stageSet[idx++];		//   初期遅延
                        mec.parameters[2] = stageSet[idx++];		//    周期
                        mec.parameters[3] = stageSet[idx++];		//    周期補正
                        mec.parameters[4] = stageSet[idx++];		//    乱数補正
                        mec.parameters[5] = stageSet[idx++];		//    発生数


                        // The elapsed counter starts equal to the period, and [8] is a working
                        // copy of the initial delay, so the stored [1] and [2] stay as read. The
                        // tail is six values.
                        mec.parameters[6] = mec.parameters[2];      // 経過時間カウンター
                        mec.parameters[7] = 1;                      // 発生指示
                        mec.parameters[8] = mec.parameters[1];      // 初期遅延をコピー
                        mec.parameters[9] = 0;                      // 画面につかまったら親指示
                        mec.parameters[10] = 0;                      // 親指示の為に保存する

                        mec.skipOkay = false;
                        break;

                        case 2012:	// RENGA	火山岩
                        mec.parameters = new int[7];
                        mec.parameters[0] = stageSet[idx++];		//   待ち時間固定部分
                        mec.parameters[1] = stageSet[idx++];		//   待ち時間乱数部
                        mec.parameters[2] = stageSet[idx++];		//   上下
                        mec.parameters[3] = stageSet[idx++];		//   速さ
                        mec.parameters[4] = 0;						//   タイマー
                        mec.parameters[5] = stageSet[idx++];		//   ラインY位置
                        mec.parameters[6] = 0;						//   ステータス
                        mec.skipOkay = false;
                        break;

                        case 2013:	// FLY_HORIZON4
                        mec.parameters = new int[6];
                        mec.parameters[0] = stageSet[idx++];		// id
                        mec.parameters[1] = stageSet[idx++];		// minSpeed
                        mec.parameters[2] = stageSet[idx++];		// maxSpeed
                        mec.parameters[3] = stageSet[idx++];		// speedUpRate
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;
                        mec.paraf = new float[3];	// 実数での座標 
                        // paraf[0] starts at maxSpeed as a float and paraf[1] at 0. The tail is
                        // four values.
                        mec.paraf[0] = mec.parameters[2];
                        mec.paraf[1] = mec.parameters[4];
                        mec.paraf[2] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2014:	// FLY_HORIZON5
                        mec.parameters = new int[6];
                        mec.parameters[0] = stageSet[idx++];		// id
                        mec.parameters[1] = stageSet[idx++];		// IdleTime
                        mec.parameters[2] = stageSet[idx++];		// MoveSpeed
                        mec.parameters[3] = stageSet[idx++];		// 移動量
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;
                        mec.paraf = new float[2];	// 実数での座標 
                        mec.paraf[0] = mec.parameters[2];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2015:	// WING_HORIZON	風になびく旗
                        float bridgeWidth_ = mec.topRight.x - mec.topLeft.x;
                        mec.topRight.y = mec.topLeft.y;
                        // This case reuses the bridge arc with 100-unit chips, so the width must
                        // be at least 100. Example: width 500 gives 5 chips, moving chip 2 and a
                        // paraf of 25.
                        NUM_CHIP = (int)(bridgeWidth_ / 100);		// チップは100Pixel幅
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;		// カウンター
                        mec.parameters[2] = NUM_CHIP / 2;	// 動かすチップの位置   100Pixel単位の出寄り位置
                        mec.parameters[3] = NUM_CHIP;		// チップ数
                        mec.paraf = new float[4 + NUM_CHIP * 3 + 3 + 3];  // R, factor/1000, centerX, hooisei, X, Y, angle,  ALLDATA
                        R = bridgeWidth_ * BRIDGE_R;			// チップ半径
                        mec.paraf[0] = bridgeWidth_ * BRIDGE_R;		// 開始時チップ半径
                        mec.paraf[0] *= mec.paraf[0];
                        mec.paraf[1] = bridgeWidth_ * BRIDGE_FACTOR;	// 旗の大きさ
                        mec.paraf[2] = (mec.topRight.x + mec.topLeft.x) * 0.5f;
                        mec.paraf[3] = 8f;	// X方向の補正値

                        dx = mec.topLeft.x - mec.paraf[2];
                        dy = Mathf.Sqrt(mec.paraf[0] - dx * dx);
                        theta = MathUtil.Atan2(dx, dy);
                        for (int i = 0; i <= NUM_CHIP; ++i)
                        {
                            float th = theta - theta * 2 * i / NUM_CHIP;
                            dx = Mathf.Sin(th) * R;
                            dy = Mathf.Cos(th) * R;
                            float chipX = mec.paraf[2] + dx;
                            float chipY = mec.topLeft.y + mec.paraf[1] - dy;
                            mec.paraf[4 + i * 3] = chipX;
                            mec.paraf[5 + i * 3] = chipY;
                        }
                        for (int i = 0; i < NUM_CHIP; ++i)
                        {
                            dx = mec.paraf[7 + i * 3] - mec.paraf[4 + i * 3];
                            dy = mec.paraf[8 + i * 3] - mec.paraf[5 + i * 3];
                            mec.paraf[6 + i * 3] = MathUtil.Atan2(dy, dx) * Mathf.Rad2Deg;
                        }
                        mec.paraf[NUM_CHIP * 3 + 7] = (mec.paraf[4 + mec.parameters[2] * 3] + mec.paraf[7 + mec.parameters[2] * 3]) * 0.5f;  // X
                        mec.paraf[NUM_CHIP * 3 + 8] = (mec.paraf[5 + mec.parameters[2] * 3] + mec.paraf[8 + mec.parameters[2] * 3]) * 0.5f;  // Y
                        mec.paraf[NUM_CHIP * 3 + 9] = mec.paraf[6 + mec.parameters[2] * 3];   // angle

                        mec.skipOkay = false;
                        break;


                        case 2016:	// BRIDGE_5 アーケード「スマッシング 棍棒構造」
                        bridgeWidth_ = mec.topRight.x - mec.topLeft.x;
                        mec.topRight.y = mec.topLeft.y;
                        NUM_CHIP = (int)(bridgeWidth_ / 100);		// チップは100Pixel幅
                        mec.parameters = new int[4];
                        // BRIDGE_5 builds the same 100-unit arc as WING_HORIZON. The only
                        // difference is that parameters[0] starts at 1.
                        mec.parameters[0] = 1;		// draw Direction
                        mec.parameters[1] = 0;		// カウンター
                        mec.parameters[2] = NUM_CHIP / 2;	// 動かすチップの位置   100Pixel単位の出寄り位置
                        mec.parameters[3] = NUM_CHIP;		// チップ数
                        mec.paraf = new float[4 + NUM_CHIP * 3 + 3 + 3];  // R, factor/1000, centerX, hooisei, X, Y, angle,  ALLDATA
                        R = bridgeWidth_ * BRIDGE_R;			// チップ半径
                        mec.paraf[0] = bridgeWidth_ * BRIDGE_R;		// 開始時チップ半径
                        mec.paraf[0] *= mec.paraf[0];
                        mec.paraf[1] = bridgeWidth_ * BRIDGE_FACTOR;	// 橋の高さ比
                        mec.paraf[2] = (mec.topRight.x + mec.topLeft.x) * 0.5f;
                        mec.paraf[3] = 8f;	// X方向の補正値

                        dx = mec.topLeft.x - mec.paraf[2];
                        dy = Mathf.Sqrt(mec.paraf[0] - dx * dx);
                        theta = MathUtil.Atan2(dx, dy);
                        for (int i = 0; i <= NUM_CHIP; ++i)
                        {
                            float th = theta - theta * 2 * i / NUM_CHIP;
                            dx = Mathf.Sin(th) * R;
                            dy = Mathf.Cos(th) * R;
                            float chipX = mec.paraf[2] + dx;
                            float chipY = mec.topLeft.y + mec.paraf[1] - dy;
                            mec.paraf[4 + i * 3] = chipX;
                            mec.paraf[5 + i * 3] = chipY;
                        }
                        for (int i = 0; i < NUM_CHIP; ++i)
                        {
                            dx = mec.paraf[7 + i * 3] - mec.paraf[4 + i * 3];
                            dy = mec.paraf[8 + i * 3] - mec.paraf[5 + i * 3];
                            mec.paraf[6 + i * 3] = MathUtil.Atan2(dy, dx) * Mathf.Rad2Deg;
                        }
                        mec.paraf[NUM_CHIP * 3 + 7] = (mec.paraf[4 + mec.parameters[2] * 3] + mec.paraf[7 + mec.parameters[2] * 3]) * 0.5f;  // X
                        mec.paraf[NUM_CHIP * 3 + 8] = (mec.paraf[5 + mec.parameters[2] * 3] + mec.paraf[8 + mec.parameters[2] * 3]) * 0.5f;  // Y
                        mec.paraf[NUM_CHIP * 3 + 9] = mec.paraf[6 + mec.parameters[2] * 3];   // angle
                        mec.skipOkay = false;
                        break;


                        case 2017:	// FLY_HORIZON5
                        mec.parameters = new int[1];
                        mec.parameters[0] = stageSet[idx++];

                        mec.skipOkay = false;
                        break;

                        case 2018: // FLY_HORIZON6_wing
                        mec.parameters = new int[4];
                        mec.parameters[0] = stageSet[idx++];    // IDchara
                        mec.parameters[1] = 0;  // 目標到達フラグ
                        mec.parameters[2] = 1;  // 移動向きフラグ
                        mec.parameters[3] = 0;  // カウンタ
                        mec.skipOkay = false;
                        break;

                        case 2019:	// WAIT_CIRCLE	空中のクロスアクション用円
                        mec.parameters = new int[13];
                        mec.parameters[0] = stageSet[idx++];		// circleW + varW
                        mec.parameters[1] = 0;						// baseY
                        mec.parameters[2] = (int)mec.topLeft.y;	// posY
                        mec.parameters[3] = 0;						// circleRad
                        mec.parameters[4] = stageSet[idx++];		// speed
                        mec.parameters[5] = stageSet[idx++];		// span
                        mec.parameters[6] = stageSet[idx++];		// init
                        mec.parameters[7] = stageSet[idx++];		// disableTime
                        mec.parameters[8] = stageSet[idx++];		// lastTime
                        mec.parameters[9] = 0;						// lastTimeTimer
                        mec.parameters[10] = 1;						// moveFgUp
                        mec.parameters[11] = stageSet[idx++];		// effectTime
                        mec.parameters[12] = 0;						// effectTimeTimer
                        mec.skipOkay = false;
                        break;

                        case 2020:	// BAHAN_FLY
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];		// 移動量
                        mec.parameters[2] = 0;						// 移動向きフラグ
                        mec.parameters[3] = 0;						// カウンタ
                        // The signed amount is split into a magnitude and a direction. Example:
                        // −30 gives [1] = 30 and [2] = 1; 40 gives [1] = 40 and [2] = −1; 0 gives
                        // direction −1.
                        if (mec.parameters[1] >= 0)
                        {
                            mec.parameters[2] = -1;
                        }
                        else
                        {
                            mec.parameters[2] = 1;
                        }
                        if (mec.parameters[1] < 0)
                        {
                            mec.parameters[1] = mec.parameters[1] * -1;
                        }

                        mec.skipOkay = false;
                        break;

                        case 2021:	// FLY_HORIZON6
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];        // nStage
                        mec.parameters[2] = stageSet[idx++];        // FlySpeed
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.paraf = new float[2];
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 2022:	// FISH_SIMPLE5
                        mec.parameters = new int[12];
                        mec.parameters[0] = stageSet[idx++];		// ID
                        mec.parameters[1] = 0;						// baseX
                        mec.parameters[2] = (int)mec.topLeft.y;		// baseY
                        mec.parameters[3] = 0;						// waitCounter
                        mec.parameters[4] = stageSet[idx++];		// generateInterval
                        mec.parameters[5] = stageSet[idx++];		// attackInterval
                        mec.parameters[6] = stageSet[idx++];		// minRange
                        mec.parameters[7] = stageSet[idx++];		// minRangeY
                        mec.parameters[8] = stageSet[idx++];		// height
                        mec.parameters[9] = 0;						// active
                        mec.parameters[10] = 1;						// need the wait
                        mec.parameters[11] = stageSet[idx++];		// thunder time
                        mec.skipOkay = false;
                        break;

                        case 2023:	// FALLING_MINE	地雷
                        mec.parameters = new int[11];
                        mec.parameters[0] = 0;						// ID
                        mec.parameters[1] = (int)mec.topLeft.y;		// baseY
                        mec.parameters[2] = stageSet[idx++];		// startTime
                        mec.parameters[3] = stageSet[idx++];		// offRate
                        mec.parameters[4] = stageSet[idx++];		// toRight
                        mec.parameters[5] = stageSet[idx++];		// toLeft
                        mec.parameters[6] = stageSet[idx++];		// loopTime
                        mec.parameters[7] = stageSet[idx++];		// limit
                        mec.parameters[8] = 0;						// counter
                        mec.parameters[9] = 0;						// loopflag
                        mec.parameters[10] = 0;						// count

                        mec.paraf = new float[1];
                        mec.paraf[0] = 0f;
                        mec.skipOkay = false;
                        break;

                        case 2024:	// FLY_HORIZON7
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];		// 相対パス
                        mec.parameters[2] = stageSet[idx++];		// FlySpeed
                        mec.parameters[3] = stageSet[idx++];		// Reverse offset
                        mec.skipOkay = false;
                        break;

                        case 2026:	// FLY_HORIZON8
                        mec.parameters = new int[10];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];        // nStage
                        mec.parameters[2] = stageSet[idx++];        // FlySpeed
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.parameters[7] = 0;
                        mec.parameters[8] = 0;
                        mec.parameters[9] = 0;
                        mec.paraf = new float[2];
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 2025:	// SITUGEN W
                        mec.parameters = new int[1];
                        mec.parameters[0] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2027:	// SITUGEN Y
                        mec.parameters = new int[1];
                        mec.parameters[0] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2028:	// COIN_HORIZON_UP
                        mec.parameters = new int[2];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = itemSerialNo++;
                        mec.skipOkay = false;
                        break;

                        case 2029:	// AVOIDMIZU_CLOUD
                        mec.parameters = new int[5];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = stageSet[idx++];
                        mec.parameters[3] = 0;
                        mec.parameters[4] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2030:	// AVOIDMIZU_3
                        mec.parameters = new int[5];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];
                        mec.parameters[2] = 0;
                        mec.parameters[3] = 0;
                        mec.parameters[4] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2031:	// WIND_LINE_Z
                        mec.parameters = new int[11];
                        mec.parameters[0] = (int)mec.topLeft.x;	// x
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// x
                        mec.parameters[3] = (int)mec.topRight.y;	// y
                        mec.parameters[4] = stageSet[idx++];	// 可動域最大	// speed
                        mec.parameters[5] = stageSet[idx++];	// 可動域最小	// marginT
                        mec.parameters[6] = stageSet[idx++];	// 速度			// marginB
                        mec.parameters[7] = 0;					// 回転方向		// marginL
                        mec.parameters[9] = 0;					// カウンター
                        mec.parameters[10] = 0;

                        mec.skipOkay = false;
                        mec.isBeam = true;

                        // With zero range values the record becomes type 2029. Otherwise a zero
                        // speed becomes 10000. parameters[8] is not assigned and stays 0.
                        if (mec.parameters[4] == 0 && mec.parameters[5] == 0)
                        {
                            mec.parameters[0] = 0;
                            mec.parameters[1] = 0;
                            mec.parameters[2] = 0;
                            mec.mechanicsId = 2029;
                        }
                        else if (mec.parameters[6] == 0)
                        {
                            mec.parameters[6] = 10000;
                        }

                        break;

                        case 2032: // DX1_AVOID
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++]; // id
                        mec.parameters[1] = 0; // counter
                        mec.skipOkay = false;
                        break;

                        case 2033:	// TIMER_ARROWZ_NEW
                        mec.angle = stageSet[idx++];
                        mec.parameters = new int[1];
                        mec.parameters[0] = 6;
                        mec.skipOkay = false;
                        break;

                        case 2034: // SUPERMAN
                        mec.parameters = new int[9];
                        mec.parameters[0] = stageSet[idx++]; //  動き方
                        mec.parameters[1] = stageSet[idx++]; //  処理対象 コース or 目標座標
                        mec.parameters[2] = 0; // 状態
                        mec.parameters[3] = stageSet[idx++]; // Xorコース位置ID
                        mec.parameters[4] = stageSet[idx++]; // target1
                        mec.parameters[5] = stageSet[idx++]; // target2
                        mec.parameters[6] = stageSet[idx++]; // target3
                        mec.parameters[7] = stageSet[idx++]; // target4
                        mec.parameters[8] = stageSet[idx++]; // target5 -1で
                        mec.skipOkay = false;
                        break;

                        case 2035:	// TENKI_MANAGE
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;						// スキップ比
                        mec.parameters[2] = itemSerialNo++;		// 動いてる警告ＩＤ
                        mec.parameters[3] = 0;						// ハム場所ＩＤ
                        mec.skipOkay = false;
                        break;

                        case 2036:	// COIN_GROUP
                        mec.parameters = new int[7];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = itemSerialNo++;
                        mec.parameters[2] = 0;						// 出現ステータス
                        mec.parameters[3] = stageSet[idx++];		// スキップ比
                        mec.parameters[4] = 0;						// 出現待機（レアよりそれがよいと判断）
                        mec.parameters[5] = 0;						// 出現タイマー
                        mec.parameters[6] = 0;						// 点滅タイマー
                        mec.skipOkay = false;
                        break;

                        case 2037:	// COIN_PANIC
                        mec.parameters = new int[7];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = itemSerialNo++;
                        mec.parameters[2] = 0;						// 出現ステータス
                        mec.parameters[3] = stageSet[idx++];		// スキップ比
                        mec.parameters[4] = 0;						// 出現待機（レアよりそれがよいと判断）
                        mec.parameters[5] = 0;						// 出現タイマー
                        mec.parameters[6] = 0;						// 点滅タイマー
                        mec.skipOkay = false;
                        break;

                        case 2038:	// KUMA_GROUP
                        mec.parameters = new int[7];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = itemSerialNo++;
                        mec.parameters[2] = 0;						// 出現ステータス
                        mec.parameters[3] = stageSet[idx++];		// スキップ比
                        mec.parameters[4] = 0;						// 出現待機（レアよりそれがよいと判断）
                        mec.parameters[5] = 0;						// 出現タイマー
                        mec.parameters[6] = 0;						// 点滅タイマー
                        mec.skipOkay = false;
                        break;

                        case 2040:
                        mec.parameters = new int[7];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = itemSerialNo++;
                        mec.parameters[2] = 0;						// 出現ステータス
                        mec.parameters[3] = stageSet[idx++];		// スキップ比
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;						// 出現タイマー
                        mec.parameters[6] = 0;						// 点滅タイマー
                        mec.skipOkay = false;
                        break;

                        case 2043:
                        mec.parameters = new int[7];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = itemSerialNo++;
                        mec.parameters[2] = 0;						// 出現ステータス
                        mec.parameters[3] = stageSet[idx++];		// スキップ比
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;						// 出現タイマー
                        mec.parameters[6] = 0;						// 点滅タイマー
                        mec.skipOkay = false;
                        break;

                        case 2039:	// COIN_COUNT
                        mec.parameters = new int[14];
                        mec.parameters[0] = 0;					// キャラごとの出現状態
                        mec.parameters[1] = 0;
                        mec.parameters[2] = 0;
                        mec.parameters[3] = 0;
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;
                        mec.parameters[6] = 0;
                        mec.parameters[7] = 0;
                        mec.parameters[8] = 0;
                        mec.parameters[9] = 0;
                        mec.parameters[10] = 0;
                        mec.parameters[11] = 0;
                        mec.parameters[12] = 0;
                        mec.parameters[13] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2041:	// FLY_HORIZON
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];		// nStage
                        mec.parameters[2] = stageSet[idx++];		// FlySpeed
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);

                        mec.paraf = new float[2];
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 2042:	// BAHAN_FLY2
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];		// 移動量
                        mec.parameters[2] = 0;						// 移動向きフラグ
                        mec.parameters[3] = 0;						// カウンタ
                        if (mec.parameters[1] >= 0)
                        {
                            mec.parameters[2] = -1;
                        }
                        else
                        {
                            mec.parameters[2] = 1;
                        }
                        if (mec.parameters[1] < 0)
                        {
                            mec.parameters[1] = mec.parameters[1] * -1;
                        }

                        mec.skipOkay = false;
                        break;

                        case 2044: // DX1_AVOID
                        mec.angle = stageSet[idx++];
                        mec.parameters = new int[1];
                        mec.parameters[0] = 6;
                        mec.skipOkay = false;
                        break;

                        case 2045:	// KAKASHI
                        mec.parameters = new int[5];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = stageSet[idx++];    // radical
                        mec.parameters[3] = 0;
                        mec.parameters[4] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2046:	// MIZUTSUBO
                        mec.parameters = new int[5];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];
                        mec.parameters[2] = 0;
                        mec.parameters[3] = 0;
                        mec.parameters[4] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2047:	//  WIND_SMOKE_X
                        mec.parameters = new int[11];
                        mec.parameters[0] = (int)mec.topLeft.x;	// x
                        mec.parameters[1] = (int)mec.topLeft.y;	// y
                        mec.parameters[2] = (int)mec.topRight.x;	// x
                        mec.parameters[3] = (int)mec.topRight.y;	// y
                        mec.parameters[4] = stageSet[idx++];	// 可動域最大	// speed
                        mec.parameters[5] = stageSet[idx++];	// 可動域最小	// marginT
                        mec.parameters[6] = stageSet[idx++];	// 速度			// marginB
                        mec.parameters[7] = 0;					// 回転方向		// marginL
                        mec.parameters[9] = 0;					// カウンター
                        mec.parameters[10] = 0;

                        mec.skipOkay = false;
                        mec.isBeam = true;

                        // This follows the same zero-range rule as WIND_LINE_Z: it becomes type
                        // 2029, or a zero speed becomes 10000.
                        if (mec.parameters[4] == 0 && mec.parameters[5] == 0)
                        {
                            mec.parameters[0] = 0;
                            mec.parameters[1] = 0;
                            mec.parameters[2] = 0;
                            mec.mechanicsId = 2029;
                        }
                        else if (mec.parameters[6] == 0)
                        {
                            mec.parameters[6] = 10000;
                        }

                        break;

                        case 2048:	// FLY_HORIZON9
                        mec.parameters = new int[4];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];        // nStage
                        mec.parameters[2] = stageSet[idx++];        // FlySpeed
                        mec.parameters[3] = (int)(mec.topRight.x - mec.topLeft.x);
                        mec.paraf = new float[2];
                        mec.paraf[0] = mec.parameters[1];
                        mec.paraf[1] = 0;
                        mec.skipOkay = false;
                        mec.isBeam = true;
                        break;

                        case 2051:	// HORYU
                        mec.parameters = new int[2];
                        mec.parameters[0] = stageSet[idx++];		// 高さ
                        mec.parameters[1] = 0;						// 作動フラグ
                        mec.skipOkay = false;
                        break;

                        case 2052:   // HEART_UP
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 255;
                        mec.parameters[2] = 0;
                        mec.skipOkay = false;

                        mec.paraf = new float[3];
                        mec.paraf[0] = 5;
                        mec.paraf[1] = 0;
                        mec.paraf[2] = -0.1f;
                        break;

                        case 2053:   // HEART_D
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 255;
                        mec.parameters[2] = 0;
                        mec.skipOkay = false;

                        mec.paraf = new float[3];
                        mec.paraf[0] = 5;
                        mec.paraf[1] = 0;
                        mec.paraf[2] = -0.1f;
                        break;

                        case 2054:   // HEART_L
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 255;
                        mec.parameters[2] = 0;
                        mec.skipOkay = false;

                        mec.paraf = new float[3];
                        mec.paraf[0] = 5;
                        mec.paraf[1] = 0;
                        mec.paraf[2] = -0.1f;
                        break;

                        case 2049:	// DECO_NARU_1
                        mec.parameters = new int[4];
                        mec.parameters[0] = stageSet[idx++];		// 音キー
                        mec.parameters[1] = 0;
                        mec.parameters[2] = mec.parameters[0];
                        mec.parameters[3] = 0;
                        break;

                        case 2050:	// DECO_NAKU_1
                        mec.parameters = new int[4];
                        mec.parameters[0] = stageSet[idx++];		// 音キー
                        mec.parameters[1] = 0;
                        mec.parameters[2] = mec.parameters[0];
                        mec.parameters[3] = 0;
                        break;

                        case 2055:	// LOVELY_SPIN
                        mec.parameters = new int[6];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.parameters[2] = 0;
                        mec.parameters[3] = 0;
                        mec.parameters[4] = 0;
                        mec.parameters[5] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2056:	// FEECON_TIMER
                        mec.parameters = new int[2];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2057:	// MIZUSIBUKI
                        mec.parameters = new int[3];
                        mec.parameters[0] = 0;
                        mec.parameters[1] = stageSet[idx++];
                        mec.parameters[2] = 0;
                        mec.skipOkay = false;
                        break;

                        case 2058:	// BG_ANIMAL
                        mec.parameters = new int[1];
                        mec.parameters[0] = 1;
                        mec.skipOkay = false; 
                        break;

                        case 2059:	// BG_ANIMAL
                        mec.parameters = new int[1];
                        mec.parameters[0] = 1;
                        mec.skipOkay = false; 
                        break;

                        case 2060:	// BG_ANIMAL
                        mec.parameters = new int[1];
                        mec.parameters[0] = 1;
                        mec.skipOkay = false; 
                        break;
                    }
                }
                // The mechanic is appended only after its tail is parsed, so its list index is the
                // mechanics.Count seen while parsing it.
                mechanics.Add(mec);
            }
        }

        // tmp_ collects an id/type entry for every mechanic in the list, and the whole list is
        // logged with Debug.Log on each call.
        string tmp_ = string.Empty;

        int offset_ = 0;
        // This pass walks the full mechanics list, including mechanics from earlier stages, not
        // only those added in this call.
        for (int i = 0; i < mechanics.Count; i++)
        {
            Mechanics mec = mechanics[i];

            if (mec.mechanicsId == 2034)     // Superman
            {
                if (mec.parameters[1] == 2)
                {
                    // A SUPERMAN whose parameters[1] is 2 looks up the course position for its ID.
                    // If the result is not its own id, every target is shifted by −2. Example: a
                    // target of 50 is queued as 48.
                    int k = GetCourceMechanicsPosition(mec.parameters[3]);
                    if (k == mec.id)
                    {
                        offset_ = 0;
                    }
                    else if (k != mec.id)
                    {
                        offset_ = -2;    // 自分のコースに入いるスーパーマンはターゲットが－２の位置にある
                    }

                    for (int j = 0; j < 5; j++)
                    {
                        // Five target slots are checked, and any slot holding −1 is skipped.
                        if (mec.parameters[4 + j] != -1)
                            targetList.Add(mec.parameters[4 + j] + offset_);
                    }
                }
            }
            tmp_ += "[id:" + mec.id + ", type:" + mec.mechanicsId + "]";
        }
        Debug.Log("_/_/_/_/_/_/_/_/_/_/_/_/" + "\n" + tmp_ + "_/_/_/_/_/_/_/_/_/_/_/_/" + "\n");

        // All queued targets are applied only after every record exists, and the queue is then
        // cleared so the next call starts empty.
        for (int i = 0; i < targetList.Count; i++)
        {
            SetSwitchTarget(targetList[i]);
        }
        targetList.Clear();

        // Example: offsetX 1000 with nextX 2000 becomes 3000, so the next stage starts at this
        // stage's right edge, and offsetY takes the absolute nextY.
        offsetX += nextX;
        offsetY = nextY;

        // In grand-prix mode the limits are centred on the new offsetY. Example: offsetY 150 gives
        // SetLimit(2650, −2350).
        if (MainGame.IsGrandPrix)
        {
            mMainGame.SetLimit(offsetY + 2500, offsetY - 2500);
        }

        // Each queued WEIRD_BLOCK has its paraf filled now, because its linked blocks may have
        // been read after it.
        for (int i = 0; i < constraintList.Count; i++)
        {
            Mechanics tmp = mechanics[constraintList[i]];
            int mechNum = tmp.mechanicsId;
            if (mechNum == 1506)
            {
                for (int j = 0; j < 8; j++)
                {
                    int index = tmp.parameters[j + 1];
                    // Filling stops at the first −1 link. With eight links all eight pairs are
                    // filled.
                    if (index < 0) break;

                    Mechanics block = mechanics[index];
                    // Each pair copies the linked block's topLeft at load time. The linked block
                    // is flagged isConstrained.
                    tmp.paraf[j * 2] = block.topLeft.x;
                    tmp.paraf[j * 2 + 1] = block.topLeft.y;
                    block.isConstrained = true;
                }
            }
            else
            {
                continue;
            }
        }
        // The queue is cleared so the next stage's blocks are not filled twice.
        constraintList.Clear();
    }
}
