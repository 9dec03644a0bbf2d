/*
 * Hit-tests a point (x, y) and two offset probes, (x + wx, y + wy) and (x - wx, y - wy), against
 * the stage's mechanics list, beginning at mechaPtr. A first pass only updates switch entries (ids
 * 20, 21 and 22): it changes their state in parameters[0] and then calls ResetSwitchTarget or
 * SetSwitchTarget on the linked indices, or changes the camera. A second pass tests each entry
 * with a shape picked by its id and returns the first entry that is hit. If no entry is hit, it
 * returns the last ground-like entry whose surface height matched y, or null. Several branches
 * write into an entry's parameters, so a call can change stage state even when it returns null.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using GUI = UnityEngine.GUI;

public partial class StageData : MonoBehaviour
{
    /// <summary>
    /// x and y are the main probe point, and wx and wy are the offsets for the two extra probes
    /// used by some ids. When isRival is true, some triggers and the switch counter are skipped.
    /// When isJump is true, no surface-height match is accepted. In the second pass, a direct hit
    /// returns at once, so an earlier index wins over a later one. A surface match is only
    /// remembered and is returned after the whole pass ends without a direct hit. If the list is
    /// empty or nothing matches, the result is null.
    /// </summary>
    public Mechanics IsMechanics(float x, float y, float wx, float wy, bool isRival, bool isJump)
    {
        // With an empty list, both passes are skipped and the method falls through to return null.
        // If mechaPtr is already at or past Count, both loops run zero times and the result is
        // also null.
        if(mechanics.Count > 0)
        {
            // These four scratch floats are shared by every branch and mean different things in
            // each one: a surface or centre height, a width, a height span, or a horizontal
            // offset. Each branch assigns them before it reads them.
            float n;
            float n2;
            float num;
            float num2;
            // Entries before mechaPtr are never examined. The walk goes in index order and stops
            // at the cut-off test at the end of the body, so entries after that point are not
            // touched on this call.
            for(int i = mechaPtr; i < mechanics.Count; i++)
            {
                // This local shadows the list field of the same name, so the list itself is
                // reached through this.mechanics inside the loop.
                Mechanics mechanics = this.mechanics[i];
                // Only switch ids 20 to 22 whose horizontal span covers x, with both edges
                // inclusive, are handled. A state of 1 in parameters[0] excludes an entry
                // completely. The states read below are 0 and -1. An id 20 entry moves to 3, which
                // still passes this gate but matches neither of the state tests that follow.
                if(mechanics.mechanicsId >= 20 && mechanics.mechanicsId <= 22 && mechanics.topLeft.x <= x && mechanics.topRight.x >= x && mechanics.parameters[0] != 1)
                {
                    // Id 20 is the only switch that reacts to both player and rival calls, and the
                    // only one that plays a sound and counts.
                    if(mechanics.mechanicsId == 20)
                    {
                        n = mechanics.topLeft.y;
                        // There is a symmetric 25-unit window around the entry's top-left y. For
                        // example, with topLeft.y = 400, any y from 375 to 425 triggers it.
                        if(n <= y + 25f && n >= y - 25f)
                        {
                            // State 0 is the untriggered state. It moves to 1, so the gate above
                            // skips this entry on every later call until something else rewrites
                            // parameters[0].
                            if(mechanics.parameters[0] == 0)
                            {
                                if(!isRival)
                                {
                                    // The control-switch counter in the playing data only grows
                                    // for non-rival calls. The sound and the target updates happen
                                    // for either caller.
                                    this.mMainGame.PlayingData.NumberOfControlSwitch++;
                                }
                                AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
                                // The state is written before the targets are walked. Any later
                                // use of this entry already sees it as triggered.
                                mechanics.parameters[0] = 1;
                                // parameters[1] to parameters[8] hold up to eight target indices.
                                // The first negative value ends the list, so unused slots must
                                // hold a negative value, or all eight slots are used.
                                for(int j = 0; j < 8; j++)
                                {
                                    int targetPtr = mechanics.parameters[j + 1];
                                    if(targetPtr < 0)
                                    {
                                        break;
                                    }
                                    // Each target index is passed to ResetSwitchTarget in list
                                    // order.
                                    this.ResetSwitchTarget(targetPtr);
                                }
                            }
                            else
                            {
                                // State -1 moves to 3 rather than 1. Because 3 is neither 0 nor
                                // -1, later calls pass the gate but change nothing for this entry.
                                if(mechanics.parameters[0] == -1)
                                {
                                    if(!isRival)
                                    {
                                        this.mMainGame.PlayingData.NumberOfControlSwitch++;
                                    }
                                    AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
                                    // This entry keeps passing the gate from now on, unlike the
                                    // state-0 path, which sets 1.
                                    mechanics.parameters[0] = 3;
                                    // The same target list layout and negative terminator are used
                                    // as in the state-0 path.
                                    for(int k = 0; k < 8; k++)
                                    {
                                        int targetPtr = mechanics.parameters[k + 1];
                                        if(targetPtr < 0)
                                        {
                                            break;
                                        }
                                        // The -1 path calls SetSwitchTarget where the state-0 path
                                        // calls ResetSwitchTarget, on the same list of indices.
                                        this.SetSwitchTarget(targetPtr);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Ids 21 and 22 are ignored entirely when isRival is true, so a rival
                        // never triggers them.
                        if(!isRival)
                        {
                            if(mechanics.mechanicsId == 21)
                            {
                                n = mechanics.topLeft.y;
                                // The window is one-sided: the entry's top-left y must lie between
                                // y and y + 100. For example, with y = 300, it triggers for
                                // topLeft.y from 300 to 400, but not for 299.
                                if(n <= y + 100f && n >= y)
                                {
                                    // Unlike id 20, this path plays no sound and does not touch
                                    // the switch counter.
                                    if(mechanics.parameters[0] == 0)
                                    {
                                        // The state-0 path moves to 1 and resets each listed
                                        // target.
                                        mechanics.parameters[0] = 1;
                                        for(int l = 0; l < 8; l++)
                                        {
                                            int targetPtr = mechanics.parameters[l + 1];
                                            if(targetPtr < 0)
                                            {
                                                break;
                                            }
                                            this.ResetSwitchTarget(targetPtr);
                                        }
                                    }
                                    else
                                    {
                                        if(mechanics.parameters[0] == -1)
                                        {
                                            // Both state 0 and state -1 end at 1 for id 21, so
                                            // after either trigger the gate excludes the entry.
                                            mechanics.parameters[0] = 1;
                                            for(int m = 0; m < 8; m++)
                                            {
                                                int targetPtr = mechanics.parameters[m + 1];
                                                if(targetPtr < 0)
                                                {
                                                    break;
                                                }
                                                this.SetSwitchTarget(targetPtr);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Id 22 has no vertical test. It triggers as soon as x falls
                                // within its horizontal span, whatever y is.
                                if(mechanics.mechanicsId == 22)
                                {
                                    if(mechanics.parameters[0] == 0)
                                    {
                                        mechanics.parameters[0] = 1;
                                        // The values -20000 and -20001 in parameters[1] select a
                                        // camera action instead of a target list. Being negative,
                                        // they would also end the target loop at once, so they
                                        // cannot be confused with target indices.
                                        if(mechanics.parameters[1] == -20000)
                                        {
                                            // parameters[2] and parameters[3] are passed straight
                                            // to ChangeCamera. No targets are reset in this case.
                                            this.mMainGame.ChangeCamera(mechanics.parameters[2], mechanics.parameters[3]);
                                        }
                                        else
                                        {
                                            if(mechanics.parameters[1] == -20001)
                                            {
                                                // This passes the entry's own top-left y together
                                                // with parameters[2].
                                                this.mMainGame.SetCameraPath(mechanics.topLeft.y, mechanics.parameters[2]);
                                            }
                                            else
                                            {
                                                // Without a camera value in parameters[1], the slots
                                                // from parameters[1] onward are a target list, as
                                                // for ids 20 and 21.
                                                for(int j = 0; j < 8; j++)
                                                {
                                                    int targetPtr = mechanics.parameters[j + 1];
                                                    if(targetPtr < 0)
                                                    {
                                                        break;
                                                    }
                                                    this.ResetSwitchTarget(targetPtr);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The -1 path always walks the target list. If
                                        // parameters[1] holds a camera value here, that value is
                                        // negative, so the loop ends before any SetSwitchTarget
                                        // call.
                                        if(mechanics.parameters[0] == -1)
                                        {
                                            // As with id 21, the -1 state moves to 1, so the entry
                                            // is not processed again by this pass.
                                            mechanics.parameters[0] = 1;
                                            for(int j = 0; j < 8; j++)
                                            {
                                                int targetPtr = mechanics.parameters[j + 1];
                                                if(targetPtr < 0)
                                                {
                                                    break;
                                                }
                                                this.SetSwitchTarget(targetPtr);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This is the early stop for the first pass. For example, with x = 1000, the first
                // skippable entry whose left edge is past 1110 ends the walk. The test runs after
                // the entry is handled, but such an entry already failed the span test, since its
                // left edge is beyond x.
                if(mechanics.skipOkay && mechanics.topLeft.x > x + 110f)
                {
                    break;
                }
            }
            // A value of -1 means no surface match. Each later match overwrites this index, so the
            // last matching index in walk order is the one returned, and only when the pass finds
            // no direct hit.
            int groundIndex = -1;
            // This is a local copy of the main game's beam count. The decrements below do not
            // change the main game's value.
            int beamCount = this.mMainGame.beamMechaCount;
            // The second pass restarts at mechaPtr. The first pass may have changed switch states
            // just before, and this pass sees those changes.
            for(int i = mechaPtr; i < mechanics.Count; i++)
            {
                Mechanics mecha = this.mechanics[i];
                // Ids 32 and 132 share a test against up to four sub-boxes. Only id 32 adds the
                // whole-rectangle test.
                if(mecha.mechanicsId == 32 || mecha.mechanicsId == 132)
                {
                    // The sub-boxes are triples in paraf: left x, y and width at indices 0 to 2, 3
                    // to 5, 6 to 8 and 9 to 11. Box j is active only while parameters[4 + j] is
                    // nonzero.
                    for(int j = 0; j < 4; j++)
                    {
                        // x must lie within the box's left edge plus its width, with both ends
                        // inclusive. The box's y must lie strictly between y - 10 and y + 110. For
                        // example, a box with left 500, width 80 and y 300 is hit for x from 500
                        // to 580 and y strictly between 190 and 310.
                        if(mecha.parameters[4 + j] != 0 && mecha.paraf[j * 3] <= x && mecha.paraf[j * 3] + mecha.paraf[j * 3 + 2] >= x && mecha.paraf[j * 3 + 1] - 10f < y + 100f && mecha.paraf[j * 3 + 1] + 10f > y)
                        {
                            return mecha;
                        }
                    }
                    // Id 32 also hits when x is within 30 of either horizontal edge and the
                    // top-left y lies from y to y + 100. Id 132 relies on the sub-boxes alone.
                    if(mecha.mechanicsId == 32 && mecha.topLeft.x <= x + 30f && mecha.topRight.x >= x - 30f && mecha.topLeft.y <= y + 100f && mecha.topLeft.y >= y)
                    {
                        return mecha;
                    }
                }
                else
                {
                    // Id 11 uses one of two vertical windows, chosen by whether parameters[5] is
                    // zero.
                    if(mecha.mechanicsId == 11)
                    {
                        if(mecha.parameters[5] != 0)
                        {
                            // With parameters[5] nonzero, x must be inside the span, and y must
                            // lie strictly between topLeft.y - 225 and topLeft.y + 25. The two
                            // inequalities rearrange to those bounds.
                            if(mecha.topLeft.x <= x && mecha.topRight.x >= x && mecha.topLeft.y - 125f < y + 100f && mecha.topLeft.y + 25f > y)
                            {
                                return mecha;
                            }
                        }
                        else
                        {
                            // With parameters[5] zero, x may be up to 15 outside either edge, and
                            // y must lie strictly between topLeft.y - 180 and topLeft.y - 20. For
                            // example, with top 500, y must be in (320, 480).
                            if(mecha.topLeft.x - 15f <= x && mecha.topRight.x + 15f >= x && mecha.topLeft.y - 90f < y + 90f && mecha.topLeft.y - 10f > y + 10f)
                            {
                                return mecha;
                            }
                        }
                    }
                    else
                    {
                        // These five ids share a three-probe test. Each probe only counts while
                        // parameters[0] is 1, and the hit writes which probe matched into
                        // parameters[7] before the entry is returned.
                        if(mecha.mechanicsId == 9 || mecha.mechanicsId == 37 || mecha.mechanicsId == 38 || mecha.mechanicsId == 39 || mecha.mechanicsId == 60)
                        {
                            // num2 is the entry's width and num is its vertical extent. n is the
                            // vertical centre the windows are measured from.
                            num2 = mecha.topRight.x - mecha.topLeft.x;
                            num = num2;
                            n = mecha.topLeft.y;
                            // Id 60 moves the centre by half its width and doubles the extent. For
                            // example, with width 200 and top 500, n becomes 600 and num becomes
                            // 400.
                            if(mecha.mechanicsId == 60)
                            {
                                n += num2 * 0.5f;
                                num *= 2f;
                            }
                            // The main probe must be within a quarter of the extent around n,
                            // widened by 10 on the high side and 50 on the low side. For example,
                            // with width 200, top 500 and an id other than 60, y must be from 400
                            // to 560.
                            if(mecha.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f)
                            {
                                // The horizontal window is measured from the left edge, from 0.2
                                // of the width minus 30 to 0.7 of the width plus 30. For example,
                                // a width of 200 gives offsets from 10 to 170.
                                n2 = x - mecha.topLeft.x;
                                if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                {
                                    // MonoBehaviour.print writes the entry index, its width and
                                    // its top-left corner, truncated to int, to the Unity log
                                    // before returning.
                                    MonoBehaviour.print(string.Concat(new object[]
                                    {
                                        "HIT BIRDS: ",
                                        i,
                                        " ",
                                        num2,
                                        " ",
                                        (int)mecha.topLeft.x,
                                        " ",
                                        (int)mecha.topLeft.y
                                    }));
                                    // A value of 0 in parameters[7] marks a hit by the main probe.
                                    // The main probe is tested first, so it wins over the offset
                                    // probes.
                                    mecha.parameters[7] = 0;
                                    return mecha;
                                }
                            }
                            // Every id here except 39 gives the offset probes a narrower window,
                            // from n up to n + num / 4 + 10, with no allowance on the low side.
                            if(mecha.mechanicsId != 39)
                            {
                                // The probe at (x + wx, y + wy) is tested with the same horizontal
                                // window, measured from the left edge.
                                if(mecha.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n)
                                {
                                    n2 = x + wx - mecha.topLeft.x;
                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                    {
                                        MonoBehaviour.print(string.Concat(new object[]
                                        {
                                            "HIT BIRDS前: ",
                                            i,
                                            " ",
                                            num2,
                                            " ",
                                            (int)mecha.topLeft.x,
                                            " ",
                                            (int)mecha.topLeft.y
                                        }));
                                        // A value of 1 in parameters[7] marks the (x + wx, y + wy)
                                        // probe.
                                        mecha.parameters[7] = 1;
                                        return mecha;
                                    }
                                }
                                // The probe at (x - wx, y - wy) is tested last, so it only counts
                                // when neither of the other two hit.
                                if(mecha.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n)
                                {
                                    n2 = x - wx - mecha.topLeft.x;
                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                    {
                                        MonoBehaviour.print(string.Concat(new object[]
                                        {
                                            "HIT BIRDS後: ",
                                            i,
                                            " ",
                                            num2,
                                            " ",
                                            (int)mecha.topLeft.x,
                                            " ",
                                            (int)mecha.topLeft.y
                                        }));
                                        // A value of 2 in parameters[7] marks the (x - wx, y - wy)
                                        // probe.
                                        mecha.parameters[7] = 2;
                                        return mecha;
                                    }
                                }
                            }
                            else
                            {
                                // For id 39, both offset probes get the full window, including the
                                // 50-unit allowance below n, and nothing is logged.
                                if(mecha.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n - num * 0.25f - 50f)
                                {
                                    n2 = x + wx - mecha.topLeft.x;
                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                    {
                                        // Id 39 writes 1 for either offset probe, so a reader of
                                        // parameters[7] cannot tell the two offset probes apart
                                        // for this id.
                                        mecha.parameters[7] = 1;
                                        return mecha;
                                    }
                                }
                                if(mecha.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n - num * 0.25f - 50f)
                                {
                                    n2 = x - wx - mecha.topLeft.x;
                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                    {
                                        mecha.parameters[7] = 1;
                                        return mecha;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For ids 0 and 70, with x inside the span, y is accepted from n - 110
                            // to n + 10. For example, with top 500, y must be from 390 to 510.
                            if(mecha.mechanicsId == 0 || mecha.mechanicsId == 70)
                            {
                                n = mecha.topLeft.y;
                                if(mecha.topLeft.x <= x && mecha.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f)
                                {
                                    return mecha;
                                }
                                // Only the (x - wx, y - wy) probe is tried as a second chance. The
                                // (x + wx, y + wy) probe is not used for these ids.
                                if(mecha.topLeft.x <= x - wx && mecha.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f)
                                {
                                    return mecha;
                                }
                            }
                            else
                            {
                                // Id 1512 uses the same two-probe test as ids 0 and 70, but only
                                // while parameters[1] is zero or positive. A negative value
                                // disables the entry here.
                                if(mecha.mechanicsId == 1512)
                                {
                                    if(mecha.parameters[1] >= 0)
                                    {
                                        n = mecha.topLeft.y;
                                        if(mecha.topLeft.x <= x && mecha.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f)
                                        {
                                            return mecha;
                                        }
                                        if(mecha.topLeft.x <= x - wx && mecha.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f)
                                        {
                                            return mecha;
                                        }
                                    }
                                }
                                else
                                {
                                    // This is the general branch, for ids below HANAMIZU_DEPTH or
                                    // entries flagged isSameAsUnder100, with x inside the span.
                                    // When either condition fails, including x outside the span
                                    // for a low id, control goes to the else branch, where only
                                    // the ids listed there are tested.
                                    if((mecha.mechanicsId < HANAMIZU_DEPTH || mecha.isSameAsUnder100) && mecha.topLeft.x <= x && mecha.topRight.x >= x)
                                    {
                                        // n becomes a surface height at x. The value -100000 stays
                                        // as a sentinel when no segment covers x, so the
                                        // plus-or-minus tolerance tests cannot pass.
                                        n = -100000f;
                                        if(mecha.mechanicsId == 1)
                                        {
                                            // Id 1 stores a polyline with parameters[3] segments.
                                            // Point k is at paraf[4 + 3k] for x and paraf[5 + 3k]
                                            // for y, and segment j runs from point j to point j +
                                            // 1. The third value of each triple is not read here.
                                            for(int j = 0; j < mecha.parameters[3]; j++)
                                            {
                                                // The first segment whose x range covers x decides
                                                // the height. Overlapping later segments are ignored
                                                // because of the break below.
                                                if(x >= mecha.paraf[4 + j * 3] && x <= mecha.paraf[7 + j * 3])
                                                {
                                                    // When the covering segment is the one indexed by
                                                    // parameters[2] and parameters[1] is 1, the
                                                    // segment's slope is not used. The height comes from
                                                    // the point stored after the polyline, at paraf[7 +
                                                    // 3 * parameters[3]] for x and the index after it
                                                    // for y, and only when x is within 50 of that
                                                    // point's x. Otherwise n keeps the sentinel.
                                                    if(j == mecha.parameters[2] && mecha.parameters[1] == 1)
                                                    {
                                                        if(x >= mecha.paraf[7 + mecha.parameters[3] * 3] - 50f && x <= mecha.paraf[7 + mecha.parameters[3] * 3] + 50f)
                                                        {
                                                            n = mecha.paraf[8 + mecha.parameters[3] * 3];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // This is linear interpolation along the segment.
                                                        // For example, for a segment from (100, 200) to
                                                        // (300, 260) at x = 150, the height is 200 + 60 * 50
                                                        // / 200 = 215.
                                                        num2 = mecha.paraf[7 + j * 3] - mecha.paraf[4 + j * 3];
                                                        num = mecha.paraf[8 + j * 3] - mecha.paraf[5 + j * 3];
                                                        // A segment narrower than 1 unit takes its start
                                                        // height. This keeps the division away from a zero
                                                        // or tiny width.
                                                        if(num2 < 1f)
                                                        {
                                                            n = mecha.paraf[5 + j * 3];
                                                        }
                                                        else
                                                        {
                                                            n = mecha.paraf[5 + j * 3] + num * (x - mecha.paraf[4 + j * 3]) / num2;
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                            // The entry does not return. It becomes the ground
                                            // candidate when the caller is not jumping and the
                                            // height is within 25 of y, and the walk goes on, so a
                                            // later direct hit still takes priority.
                                            if(!isJump && n <= y + 25f && n >= y - 25f)
                                            {
                                                groundIndex = i;
                                            }
                                        }
                                        else
                                        {
                                            // The surface here is the straight line from the
                                            // top-left corner to the top-right corner, with a
                                            // tighter tolerance of 5. For example, with corners
                                            // (0, 100) and (200, 140) at x = 50, the height is
                                            // 110, so y must be from 105 to 115.
                                            if(mecha.mechanicsId == StageData.PRINCESS_PRECURE_MERMAID || mecha.mechanicsId == 71)
                                            {
                                                num2 = mecha.topRight.x - mecha.topLeft.x;
                                                num = mecha.topRight.y - mecha.topLeft.y;
                                                n = mecha.topLeft.y + num * (x - mecha.topLeft.x) / num2;
                                                if(!isJump && n <= y + 5f && n >= y - 5f)
                                                {
                                                    groundIndex = i;
                                                }
                                            }
                                            else
                                            {
                                                // These three ids get the sentinel height, so the
                                                // final tolerance test cannot fire for them, and
                                                // their own tests below compare against -100000.
                                                if(mecha.mechanicsId == 34 || mecha.mechanicsId == 36 || mecha.mechanicsId == 47)
                                                {
                                                    n = -100000f;
                                                }
                                                else
                                                {
                                                    // Every other id in this branch uses its top-left y
                                                    // as the height for the tests below.
                                                    n = mecha.topLeft.y;
                                                }
                                            }
                                        }
                                        if(mecha.mechanicsId == 6)
                                        {
                                            // Id 6 hits when y lies from the height down 100
                                            // units, that is, from n - 100 to n.
                                            if(y <= n && y >= n - 100f)
                                            {
                                                return mecha;
                                            }
                                        }
                                        else
                                        {
                                            if(mecha.mechanicsId == 7)
                                            {
                                                // Id 7 hits when y is greater than n - 2 and at most
                                                // n + 160.
                                                if(y + 2f > n && y <= n + 160f)
                                                {
                                                    return mecha;
                                                }
                                            }
                                            else
                                            {
                                                // These ids use a disc test. Id 1508 joins only
                                                // while parameters[0] is 1.
                                                if(mecha.mechanicsId == 8 || mecha.mechanicsId == 60 || (mecha.mechanicsId == 1508 && mecha.parameters[0] == 1))
                                                {
                                                    num2 = mecha.topRight.x - mecha.topLeft.x;
                                                    // There is a first band check: y must be below n, by
                                                    // no more than half the width plus 4. The disc test
                                                    // only runs inside this band.
                                                    if(y < n && y >= n - num2 * 0.5f - 4f)
                                                    {
                                                        // The point (x, y + 50) is compared with the centre
                                                        // (left + w / 2, topLeft.y) against a radius of w /
                                                        // 2 + 20. The squares are compared, so no square
                                                        // root is taken. For example, with w = 100, left 0
                                                        // and top 500, x = 50 and y = 460 give 0 + 100 <
                                                        // 4900, which is a hit.
                                                        num = y + 50f - mecha.topLeft.y;
                                                        n2 = x - mecha.topLeft.x - num2 * 0.5f;
                                                        num2 = num2 * 0.5f + 20f;
                                                        if(n2 * n2 + num * num < num2 * num2)
                                                        {
                                                            return mecha;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if(mecha.mechanicsId == 72)
                                                    {
                                                        // Id 72 uses a symmetric band of half the width plus
                                                        // 4 around n, then a disc with offset 30 and radius
                                                        // w / 2 + 30. The first log call prints the probe,
                                                        // centre and width on every check of this id, even
                                                        // when nothing is hit.
                                                        num2 = mecha.topRight.x - mecha.topLeft.x;
                                                        MonoBehaviour.print(string.Concat(new object[]
                                                        {
                                                            x,
                                                            " ",
                                                            y,
                                                            " ",
                                                            mecha.topLeft.x + num2 * 0.5f,
                                                            " ",
                                                            n,
                                                            " ",
                                                            num2
                                                        }));
                                                        if(y <= n + num2 * 0.5f + 4f && y >= n - num2 * 0.5f - 4f)
                                                        {
                                                            num = y + 30f - mecha.topLeft.y;
                                                            n2 = x - mecha.topLeft.x - num2 * 0.5f;
                                                            num2 = num2 * 0.5f + 30f;
                                                            // The second log call prints the offsets, the radius
                                                            // and the boolean result of the same squared
                                                            // comparison that decides the hit.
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
                                                            if(n2 * n2 + num * num < num2 * num2)
                                                            {
                                                                return mecha;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if(mecha.mechanicsId == 14)
                                                        {
                                                            // Id 14 only reacts to non-rival calls while
                                                            // parameters[4] is 1.
                                                            if(!isRival && mecha.parameters[4] == 1)
                                                            {
                                                                // The circle is centred half the width right of the
                                                                // left edge and half the width below topLeft.y, with
                                                                // a radius of 0.45 of the width. n is reused here as
                                                                // the vertical offset of the point (x, y + 50). For
                                                                // example, with w = 100 and top-left (0, 500), the
                                                                // centre is (50, 450) with radius 45, and x = 50, y
                                                                // = 400 gives offset 0, which is a hit.
                                                                num2 = mecha.topRight.x - mecha.topLeft.x;
                                                                num = num2 * 0.45f;
                                                                n2 = x - mecha.topLeft.x - num2 * 0.5f;
                                                                n = y + 50f - (mecha.topLeft.y - num2 * 0.5f);
                                                                if(n2 * n2 + n * n <= num * num)
                                                                {
                                                                    return mecha;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if(mecha.mechanicsId == 32)
                                                            {
                                                                // This band accepts y strictly between n - 130 and n
                                                                // + 30.
                                                                if(y < n + 30f && y + 100f > n - 30f)
                                                                {
                                                                    return mecha;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if(mecha.mechanicsId == 36)
                                                                {
                                                                    // n was set to the -100000 sentinel for id 36 above,
                                                                    // so only a y below that value passes.
                                                                    if(y < n)
                                                                    {
                                                                        return mecha;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if(mecha.mechanicsId == 46)
                                                                    {
                                                                        // Id 46 hits for any y less than n + 80. The only
                                                                        // other condition is the span test above.
                                                                        if(y < n + 80f)
                                                                        {
                                                                            return mecha;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if(mecha.mechanicsId == 47)
                                                                        {
                                                                            // Id 47 also uses the sentinel height from above, so
                                                                            // y must be at most -100000.
                                                                            if(y <= n)
                                                                            {
                                                                                return mecha;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if(mecha.mechanicsId == 48)
                                                                            {
                                                                                // Id 48 hits for any y of at least n - 80.
                                                                                if(y + 80f >= n)
                                                                                {
                                                                                    return mecha;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if(mecha.mechanicsId == 50)
                                                                                {
                                                                                    // The two alternatives combine into one window. The
                                                                                    // second includes the first, so y must be from n - w
                                                                                    // / 2 - 140 to n.
                                                                                    num2 = mecha.topRight.x - mecha.topLeft.x;
                                                                                    if((y <= n && y >= n - num2 * 0.5f) || (y <= n && y + 140f >= n - num2 * 0.5f))
                                                                                    {
                                                                                        return mecha;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // The remaining ids never return from here. They
                                                                                    // only change state, when the caller is not jumping
                                                                                    // and stands within 5 of the height.
                                                                                    if(!isJump && n <= y + 5f && n >= y - 5f)
                                                                                    {
                                                                                        if(mecha.mechanicsId == 2 || mecha.mechanicsId == 3 || mecha.mechanicsId == 19)
                                                                                        {
                                                                                            // For ids 2, 3 and 19, state 0 becomes 1 on the
                                                                                            // first contact. Later contacts leave it unchanged.
                                                                                            if(mecha.parameters[0] == 0)
                                                                                            {
                                                                                                mecha.parameters[0] = 1;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if(mecha.mechanicsId == 1502 || mecha.mechanicsId == 1503)
                                                                                            {
                                                                                                // For ids 1502 and 1503, a non-rival call changes
                                                                                                // parameters[1] whenever it is zero or positive. A
                                                                                                // rival call only changes it when it is exactly 1.
                                                                                                // Writing -1 stops both kinds of call from changing
                                                                                                // it again.
                                                                                                if(mecha.parameters[1] >= 0)
                                                                                                {
                                                                                                    if(!isRival || mecha.parameters[1] == 1)
                                                                                                    {
                                                                                                        mecha.parameters[1] = -1;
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
                                        if(mecha.mechanicsId == 2000)
                                        {
                                            // Id 2000 takes its height from parameters[7]. x must
                                            // lie strictly inside the span, and y strictly between
                                            // topLeft.y - 100 and topLeft.y + parameters[7] - 30.
                                            // For example, with parameters[7] = 200 and top 500, y
                                            // must be in (400, 670).
                                            if(x > mecha.topLeft.x && x < mecha.topRight.x && y > mecha.topLeft.y - 100f && y < mecha.topLeft.y + mecha.parameters[7] - 30f)
                                            {
                                                return mecha;
                                            }
                                        }
                                        else
                                        {
                                            if(mecha.mechanicsId == 2003)
                                            {
                                                // This is the same three-probe test as ids 9, 37, 38
                                                // and 60, with an extent of five widths and a centre
                                                // half a width past the top. For example, width 40
                                                // and top 500 give n = 520 and num = 200, so the
                                                // main probe needs y from 420 to 580.
                                                num2 = mecha.topRight.x - mecha.topLeft.x;
                                                num = num2 * 5f;
                                                n = mecha.topLeft.y;
                                                n += num2 * 0.5f;
                                                if(mecha.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f)
                                                {
                                                    n2 = x - mecha.topLeft.x;
                                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                    {
                                                        mecha.parameters[7] = 0;
                                                        return mecha;
                                                    }
                                                }
                                                // Here the offset probes use the narrow window from
                                                // n to n + num / 4 + 10. The (x + wx, y + wy) probe
                                                // writes 1 and the (x - wx, y - wy) probe writes 2.
                                                if(mecha.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n)
                                                {
                                                    n2 = x + wx - mecha.topLeft.x;
                                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                    {
                                                        mecha.parameters[7] = 1;
                                                        return mecha;
                                                    }
                                                }
                                                if(mecha.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n)
                                                {
                                                    n2 = x - wx - mecha.topLeft.x;
                                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                    {
                                                        mecha.parameters[7] = 2;
                                                        return mecha;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if(mecha.mechanicsId == 2004)
                                                {
                                                    num2 = mecha.topRight.x - mecha.topLeft.x;
                                                    // Id 2004 matches id 2003 except that the extent is
                                                    // four widths. For example, width 40 gives num =
                                                    // 160, so the window is 40 units each side of n
                                                    // before the +10 and -50 allowances.
                                                    num = num2 * 4f;
                                                    n = mecha.topLeft.y;
                                                    n += num2 * 0.5f;
                                                    if(mecha.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f)
                                                    {
                                                        n2 = x - mecha.topLeft.x;
                                                        if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                        {
                                                            mecha.parameters[7] = 0;
                                                            return mecha;
                                                        }
                                                    }
                                                    if(mecha.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n)
                                                    {
                                                        n2 = x + wx - mecha.topLeft.x;
                                                        if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                        {
                                                            mecha.parameters[7] = 1;
                                                            return mecha;
                                                        }
                                                    }
                                                    if(mecha.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n)
                                                    {
                                                        n2 = x - wx - mecha.topLeft.x;
                                                        if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                        {
                                                            mecha.parameters[7] = 2;
                                                            return mecha;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if(mecha.mechanicsId == 2006)
                                                    {
                                                        // Id 2006 only reacts while parameters[7] is 0, and
                                                        // it has two zones. The near zone is from topLeft.y
                                                        // - 30 to topLeft.y + 96, and the far zone is from
                                                        // topLeft.y + 134.4 to topLeft.y + 192. A y between
                                                        // 96 and 134.4 past the top hits neither zone.
                                                        if(mecha.parameters[7] == 0 && mecha.topLeft.x < x && x < mecha.topRight.x && mecha.topLeft.y - 30f < y && y < mecha.topLeft.y + 96f)
                                                        {
                                                            // Writing a nonzero zone number makes both tests
                                                            // fail on later calls for as long as parameters[7]
                                                            // stays nonzero.
                                                            mecha.parameters[7] = 1;
                                                            return mecha;
                                                        }
                                                        if(mecha.parameters[7] == 0 && mecha.topLeft.x < x && x < mecha.topRight.x && mecha.topLeft.y + 134.4f < y && y < mecha.topLeft.y + 192f)
                                                        {
                                                            mecha.parameters[7] = 2;
                                                            return mecha;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if(mecha.mechanicsId == 2007)
                                                        {
                                                            // The corners are sorted so that minX is at most
                                                            // maxX and minY is at most maxY, whatever order
                                                            // topLeft and topRight hold them in. For example,
                                                            // corners (300, 50) and (100, 250) give x from 100
                                                            // to 300 and y from 50 to 250.
                                                            float maxX = mecha.topLeft.x;
                                                            float minX = mecha.topRight.x;
                                                            float maxY = mecha.topLeft.y;
                                                            float minY = mecha.topRight.y;
                                                            if(maxX < minX)
                                                            {
                                                                float tmp = maxX;
                                                                maxX = minX;
                                                                minX = tmp;
                                                            }
                                                            if(maxY < minY)
                                                            {
                                                                float tmp = maxY;
                                                                maxY = minY;
                                                                minY = tmp;
                                                            }
                                                            float width = maxX - minX;
                                                            float height = maxY - minY;
                                                            float centerX = minX + width * 0.5f;
                                                            float centerY = minY + height * 0.5f;
                                                            // The squared distance is measured from the
                                                            // rectangle's centre to (x, y + 20). The hit needs
                                                            // that distance under 100, and it only counts while
                                                            // parameters[7] is 1.
                                                            float distSq = (centerX - x) * (centerX - x) + (centerY - (y + 20f)) * (centerY - (y + 20f));
                                                            if(distSq >= 0f && Mathf.Sqrt(distSq) < 100f && mecha.parameters[7] == 1)
                                                            {
                                                                return mecha;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if(mecha.mechanicsId == 2009)
                                                            {
                                                                // Id 2009 is a vertical strip. Any y hits once x is
                                                                // strictly inside the span.
                                                                if(mecha.topLeft.x < x && x < mecha.topRight.x)
                                                                {
                                                                    return mecha;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if(mecha.mechanicsId == 2010)
                                                                {
                                                                    // Id 2010 uses the same band and disc test as id 8,
                                                                    // with offset 50 and radius w / 2 + 20.
                                                                    n = mecha.topLeft.y;
                                                                    num2 = mecha.topRight.x - mecha.topLeft.x;
                                                                    if(y < n && y >= n - num2 * 0.5f - 4f)
                                                                    {
                                                                        num = y + 50f - mecha.topLeft.y;
                                                                        n2 = x - mecha.topLeft.x - num2 * 0.5f;
                                                                        num2 = num2 * 0.5f + 20f;
                                                                        if(n2 * n2 + num * num < num2 * num2)
                                                                        {
                                                                            return mecha;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if(mecha.mechanicsId == 2013)
                                                                    {
                                                                        for(int j = 0; j < 10; j++)
                                                                        {
                                                                            // paraf[2] holds an angle in degrees, and
                                                                            // 0.017453292 converts it to radians. Ten circles of
                                                                            // radius 50 lie on the ray opposite the angle, at
                                                                            // distances 720, 670 and so on down to 270. For
                                                                            // example, at angle 0 the centres are at left - 720
                                                                            // up to left - 270, at the entry's top y.
                                                                            float circleX = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 180f)) * (720f - j * 50f);
                                                                            float circleY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 180f)) * (720f - j * 50f);
                                                                            if(Mathf.Sqrt((x - circleX) * (x - circleX) + (y - circleY) * (y - circleY)) < 50f)
                                                                            {
                                                                                return mecha;
                                                                            }
                                                                        }
                                                                        // The centre here is 370 along the direction at
                                                                        // angle + 90 and 230 along the opposite ray. For
                                                                        // example, at angle 0 it lies at (left - 230, top +
                                                                        // 370), with a radius of 50.
                                                                        float pointX = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 90f)) * 370f + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 180f)) * 230f;
                                                                        float pointY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 90f)) * 370f + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 180f)) * 230f;
                                                                        if(Mathf.Sqrt((x - pointX) * (x - pointX) + (y - pointY) * (y - pointY)) < 50f)
                                                                        {
                                                                            return mecha;
                                                                        }
                                                                        // This is a larger radius-100 circle at 320 along
                                                                        // the perpendicular and 120 along the opposite ray.
                                                                        // At angle 0 it is centred at (left - 120, top +
                                                                        // 320).
                                                                        pointX = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 90f)) * 320f + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 180f)) * 120f;
                                                                        pointY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 90f)) * 320f + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 180f)) * 120f;
                                                                        if(Mathf.Sqrt((x - pointX) * (x - pointX) + (y - pointY) * (y - pointY)) < 100f)
                                                                        {
                                                                            return mecha;
                                                                        }
                                                                        // This circle is 370 along the perpendicular and 380
                                                                        // forward along the angle, at (left + 380, top +
                                                                        // 370) for angle 0, with a radius of 50.
                                                                        pointX = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 90f)) * 370f + Mathf.Cos(0.017453292f * mecha.paraf[2]) * 380f;
                                                                        pointY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 90f)) * 370f + Mathf.Sin(0.017453292f * mecha.paraf[2]) * 380f;
                                                                        if(Mathf.Sqrt((x - pointX) * (x - pointX) + (y - pointY) * (y - pointY)) < 50f)
                                                                        {
                                                                            return mecha;
                                                                        }
                                                                        // A straight segment runs from 330 along the
                                                                        // perpendicular to 540 further forward. The hit
                                                                        // needs x strictly between its ends and y within 30
                                                                        // of the segment's height at x. At angle 0 it runs
                                                                        // from (left, top + 330) to (left + 540, top + 330),
                                                                        // so y must be in (top + 300, top + 360). The x test
                                                                        // can only pass while the end lies to the right of
                                                                        // the start.
                                                                        pointX = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 90f)) * 330f;
                                                                        pointY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 90f)) * 330f;
                                                                        n2 = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 90f)) * 330f + Mathf.Cos(0.017453292f * mecha.paraf[2]) * 540f;
                                                                        float endY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 90f)) * 330f + Mathf.Sin(0.017453292f * mecha.paraf[2]) * 540f;
                                                                        num2 = n2 - pointX;
                                                                        num = endY - pointY;
                                                                        float relX = x - pointX;
                                                                        float ratio = relX / num2;
                                                                        float lineY = pointY + num * ratio;
                                                                        if(pointX < x && x < n2 && lineY - 30f < y && y < lineY + 30f)
                                                                        {
                                                                            return mecha;
                                                                        }
                                                                        // Eight radius-50 circles start 530 forward along
                                                                        // the angle and step 50 along the perpendicular. At
                                                                        // angle 0 they lie at (left + 530, top + 50j) for j
                                                                        // from 0 to 7.
                                                                        for(int j = 0; j < 8; j++)
                                                                        {
                                                                            pointX = mecha.topLeft.x + Mathf.Cos(0.017453292f * mecha.paraf[2]) * 530f + Mathf.Cos(0.017453292f * (mecha.paraf[2] + 90f)) * (j * 50f);
                                                                            pointY = mecha.topLeft.y + Mathf.Sin(0.017453292f * mecha.paraf[2]) * 530f + Mathf.Sin(0.017453292f * (mecha.paraf[2] + 90f)) * (j * 50f);
                                                                            if(Mathf.Sqrt((x - pointX) * (x - pointX) + (y - pointY) * (y - pointY)) < 50f)
                                                                            {
                                                                                return mecha;
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if(mecha.mechanicsId == 2014)
                                                                        {
                                                                            // Id 2014 reads its angle from paraf[1] instead of
                                                                            // paraf[2], and repeats the same ten circles on the
                                                                            // opposite ray, from 720 down to 270.
                                                                            for(int j = 0; j < 10; j++)
                                                                            {
                                                                                float circleX = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[1] + 180f)) * (720f - j * 50f);
                                                                                float circleY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[1] + 180f)) * (720f - j * 50f);
                                                                                if(Mathf.Sqrt((x - circleX) * (x - circleX) + (y - circleY) * (y - circleY)) < 50f)
                                                                                {
                                                                                    return mecha;
                                                                                }
                                                                            }
                                                                            // This smaller radius-30 circle lies 400 along the
                                                                            // perpendicular and 680 along the opposite ray. At
                                                                            // angle 0 it is at (left - 680, top + 400).
                                                                            float pointX = mecha.topLeft.x + Mathf.Cos(0.017453292f * (mecha.paraf[1] + 90f)) * 400f + Mathf.Cos(0.017453292f * (mecha.paraf[1] + 180f)) * 680f;
                                                                            float pointY = mecha.topLeft.y + Mathf.Sin(0.017453292f * (mecha.paraf[1] + 90f)) * 400f + Mathf.Sin(0.017453292f * (mecha.paraf[1] + 180f)) * 680f;
                                                                            if(Mathf.Sqrt((x - pointX) * (x - pointX) + (y - pointY) * (y - pointY)) < 30f)
                                                                            {
                                                                                return mecha;
                                                                            }
                                                                            // The last circle lies 720 forward along the angle,
                                                                            // with a radius of 50. At angle 0 it is at (left +
                                                                            // 720, top).
                                                                            float endX = mecha.topLeft.x + Mathf.Cos(0.017453292f * mecha.paraf[1]) * 720f;
                                                                            float endY = mecha.topLeft.y + Mathf.Sin(0.017453292f * mecha.paraf[1]) * 720f;
                                                                            if(Mathf.Sqrt((x - endX) * (x - endX) + (y - endY) * (y - endY)) < 50f)
                                                                            {
                                                                                return mecha;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if(mecha.mechanicsId == 2015)
                                                                            {
                                                                                // Ids 2015 and 2016 repeat the id 1 polyline layout,
                                                                                // the special case for parameters[1] and
                                                                                // parameters[2], and the 25-unit ground tolerance.
                                                                                // They also only record a ground candidate and do
                                                                                // not return.
                                                                                n = -100000f;
                                                                                for(int j = 0; j < mecha.parameters[3]; j++)
                                                                                {
                                                                                    if(x >= mecha.paraf[4 + j * 3] && x <= mecha.paraf[7 + j * 3])
                                                                                    {
                                                                                        if(j == mecha.parameters[2] && mecha.parameters[1] == 1)
                                                                                        {
                                                                                            if(x >= mecha.paraf[7 + mecha.parameters[3] * 3] - 50f && x <= mecha.paraf[7 + mecha.parameters[3] * 3] + 50f)
                                                                                            {
                                                                                                n = mecha.paraf[8 + mecha.parameters[3] * 3];
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            num2 = mecha.paraf[7 + j * 3] - mecha.paraf[4 + j * 3];
                                                                                            num = mecha.paraf[8 + j * 3] - mecha.paraf[5 + j * 3];
                                                                                            if(num2 < 1f)
                                                                                            {
                                                                                                n = mecha.paraf[5 + j * 3];
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                n = mecha.paraf[5 + j * 3] + num * (x - mecha.paraf[4 + j * 3]) / num2;
                                                                                            }
                                                                                        }
                                                                                        break;
                                                                                    }
                                                                                }
                                                                                if(!isJump && n <= y + 25f && n >= y - 25f)
                                                                                {
                                                                                    groundIndex = i;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if(mecha.mechanicsId == 2016)
                                                                                {
                                                                                    n = -100000f;
                                                                                    for(int j = 0; j < mecha.parameters[3]; j++)
                                                                                    {
                                                                                        if(x >= mecha.paraf[4 + j * 3] && x <= mecha.paraf[7 + j * 3])
                                                                                        {
                                                                                            if(j == mecha.parameters[2] && mecha.parameters[1] == 1)
                                                                                            {
                                                                                                if(x >= mecha.paraf[7 + mecha.parameters[3] * 3] - 50f && x <= mecha.paraf[7 + mecha.parameters[3] * 3] + 50f)
                                                                                                {
                                                                                                    n = mecha.paraf[8 + mecha.parameters[3] * 3];
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                num2 = mecha.paraf[7 + j * 3] - mecha.paraf[4 + j * 3];
                                                                                                num = mecha.paraf[8 + j * 3] - mecha.paraf[5 + j * 3];
                                                                                                if(num2 < 1f)
                                                                                                {
                                                                                                    n = mecha.paraf[5 + j * 3];
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    n = mecha.paraf[5 + j * 3] + num * (x - mecha.paraf[4 + j * 3]) / num2;
                                                                                                }
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                    if(!isJump && n <= y + 25f && n >= y - 25f)
                                                                                    {
                                                                                        groundIndex = i;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if(mecha.mechanicsId == 2019)
                                                                                    {
                                                                                        // Id 2019 accepts x from its left edge to 100 past
                                                                                        // its right edge, strictly, and any y below
                                                                                        // topLeft.y + 30.
                                                                                        if(mecha.topLeft.x < x && x < mecha.topRight.x + 100f && mecha.topLeft.y + 30f > y)
                                                                                        {
                                                                                            // The scale grows by 0.01 per unit of y below that
                                                                                            // line and is clamped to the range 2 to 4. For
                                                                                            // example, with top 500 and y = 300 the scale is
                                                                                            // 2.3, while y = 480 gives 0.5, which is raised to
                                                                                            // 2.
                                                                                            float scale = (mecha.topLeft.y + 30f - y) * 0.01f;
                                                                                            if(scale > 4f)
                                                                                            {
                                                                                                scale = 4f;
                                                                                            }
                                                                                            if(scale < 2f)
                                                                                            {
                                                                                                scale = 2f;
                                                                                            }
                                                                                            // The scaled value of parameters[8] is stored in
                                                                                            // parameters[12], with the cast truncating toward
                                                                                            // zero. For example, 100 * 2.3 stores 229 or 230,
                                                                                            // depending on float rounding.
                                                                                            mecha.parameters[12] = (int)(mecha.parameters[8] * scale);
                                                                                            return mecha;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if(mecha.mechanicsId == 2020)
                                                                                        {
                                                                                            // Id 2020 is a radius-100 circle centred 50 right of
                                                                                            // and 50 below the top-left y, at (left + 50, top -
                                                                                            // 50).
                                                                                            num2 = mecha.topLeft.x + 50f;
                                                                                            num = mecha.topLeft.y - 50f;
                                                                                            float dx = num2 - x;
                                                                                            float dy = num - y;
                                                                                            if(Mathf.Sqrt(dx * dx + dy * dy) < 100f)
                                                                                            {
                                                                                                return mecha;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if(mecha.mechanicsId == 2021)
                                                                                            {
                                                                                                // Id 2021 uses the same band and disc test as ids 8
                                                                                                // and 2010.
                                                                                                n = mecha.topLeft.y;
                                                                                                num2 = mecha.topRight.x - mecha.topLeft.x;
                                                                                                if(y < n && y >= n - num2 * 0.5f - 4f)
                                                                                                {
                                                                                                    num = y + 50f - mecha.topLeft.y;
                                                                                                    n2 = x - mecha.topLeft.x - num2 * 0.5f;
                                                                                                    num2 = num2 * 0.5f + 20f;
                                                                                                    if(n2 * n2 + num * num < num2 * num2)
                                                                                                    {
                                                                                                        return mecha;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if(mecha.mechanicsId == 2022)
                                                                                                {
                                                                                                    // Id 2022 is a tall box: x strictly inside, and y
                                                                                                    // strictly between topLeft.y - 918 and topLeft.y +
                                                                                                    // 200.
                                                                                                    if(mecha.topLeft.x < x && x < mecha.topRight.x && mecha.topLeft.y - 918f < y && y < mecha.topLeft.y + 200f)
                                                                                                    {
                                                                                                        return mecha;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if(mecha.mechanicsId == 2023)
                                                                                                    {
                                                                                                        n = mecha.topLeft.y;
                                                                                                        // Id 2023 hits when x is strictly inside and y is
                                                                                                        // greater than the top-left y, with no upper limit.
                                                                                                        if(mecha.topLeft.x < x && x < mecha.topRight.x && y > n)
                                                                                                        {
                                                                                                            return mecha;
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if(mecha.mechanicsId == 2024)
                                                                                                        {
                                                                                                            // Id 2024 is only live while parameters[1] is 1. Its
                                                                                                            // radius-100 circle is centred at (left + 50, top +
                                                                                                            // 50), on the opposite side of the top from id 2020.
                                                                                                            if(mecha.parameters[1] == 1)
                                                                                                            {
                                                                                                                num2 = mecha.topLeft.x + 50f;
                                                                                                                num = mecha.topLeft.y + 50f;
                                                                                                                num2 -= x;
                                                                                                                num -= y;
                                                                                                                if(Mathf.Sqrt(num2 * num2 + num * num) < 100f)
                                                                                                                {
                                                                                                                    return mecha;
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if(mecha.mechanicsId == 2026)
                                                                                                            {
                                                                                                                // Id 2026 matches id 2003, with an extent of five
                                                                                                                // widths, except that the main probe's horizontal
                                                                                                                // window reaches 0.9 of the width plus 30. For
                                                                                                                // example, width 40 gives a main window of -22 to
                                                                                                                // 66, while the offset probes keep -22 to 58.
                                                                                                                num2 = mecha.topRight.x - mecha.topLeft.x;
                                                                                                                num = num2 * 5f;
                                                                                                                n = mecha.topLeft.y;
                                                                                                                n += num2 * 0.5f;
                                                                                                                if(mecha.parameters[0] == 1 && y <= n + num * 0.25f + 10f && y >= n - num * 0.25f - 50f)
                                                                                                                {
                                                                                                                    n2 = x - mecha.topLeft.x;
                                                                                                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.9f + 30f)
                                                                                                                    {
                                                                                                                        mecha.parameters[7] = 0;
                                                                                                                        return mecha;
                                                                                                                    }
                                                                                                                }
                                                                                                                if(mecha.parameters[0] == 1 && y + wy <= n + num * 0.25f + 10f && y + wy >= n)
                                                                                                                {
                                                                                                                    n2 = x + wx - mecha.topLeft.x;
                                                                                                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                                                                                    {
                                                                                                                        mecha.parameters[7] = 1;
                                                                                                                        return mecha;
                                                                                                                    }
                                                                                                                }
                                                                                                                if(mecha.parameters[0] == 1 && y - wy <= n + num * 0.25f + 10f && y - wy >= n)
                                                                                                                {
                                                                                                                    n2 = x - wx - mecha.topLeft.x;
                                                                                                                    if(n2 >= num2 * 0.2f - 30f && n2 <= num2 * 0.7f + 30f)
                                                                                                                    {
                                                                                                                        mecha.parameters[7] = 2;
                                                                                                                        return mecha;
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if(mecha.mechanicsId == 2032)
                                                                                                                {
                                                                                                                    n = mecha.topLeft.y;
                                                                                                                    // Id 2032 repeats the id 0 and 70 test, with y from
                                                                                                                    // n - 110 to n + 10, and then the (x - wx, y - wy)
                                                                                                                    // probe.
                                                                                                                    if(mecha.topLeft.x <= x && mecha.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f)
                                                                                                                    {
                                                                                                                        return mecha;
                                                                                                                    }
                                                                                                                    if(mecha.topLeft.x <= x - wx && mecha.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f)
                                                                                                                    {
                                                                                                                        return mecha;
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if(mecha.mechanicsId == 2033)
                                                                                                                    {
                                                                                                                        n = mecha.topLeft.y;
                                                                                                                        // Id 2033 accepts y from 105 below the top-left y up
                                                                                                                        // to it, with x inside the span, both edges
                                                                                                                        // inclusive.
                                                                                                                        if(mecha.topLeft.x <= x && x <= mecha.topRight.x && y <= n && y >= n - 105f)
                                                                                                                        {
                                                                                                                            return mecha;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if(mecha.mechanicsId == 2036)
                                                                                                                        {
                                                                                                                            // Ids 2036, 2037, 2038, 2040 and 2043 share one box.
                                                                                                                            // n is 10 below the top, so y must be from topLeft.y
                                                                                                                            // - 10 to topLeft.y + 140, with x strictly inside
                                                                                                                            // the span.
                                                                                                                            n = mecha.topLeft.y - 10f;
                                                                                                                            if(mecha.topLeft.x < x && x < mecha.topRight.x && y <= n + 150f && y >= n)
                                                                                                                            {
                                                                                                                                return mecha;
                                                                                                                            }
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if(mecha.mechanicsId == 2037)
                                                                                                                            {
                                                                                                                                n = mecha.topLeft.y - 10f;
                                                                                                                                if(mecha.topLeft.x < x && x < mecha.topRight.x && y <= n + 150f && y >= n)
                                                                                                                                {
                                                                                                                                    return mecha;
                                                                                                                                }
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if(mecha.mechanicsId == 2038)
                                                                                                                                {
                                                                                                                                    n = mecha.topLeft.y - 10f;
                                                                                                                                    if(mecha.topLeft.x < x && x < mecha.topRight.x && y <= n + 150f && y >= n)
                                                                                                                                    {
                                                                                                                                        return mecha;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if(mecha.mechanicsId == 2040)
                                                                                                                                    {
                                                                                                                                        n = mecha.topLeft.y - 10f;
                                                                                                                                        if(mecha.topLeft.x < x && x < mecha.topRight.x && y <= n + 150f && y >= n)
                                                                                                                                        {
                                                                                                                                            return mecha;
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if(mecha.mechanicsId == 2043)
                                                                                                                                        {
                                                                                                                                            n = mecha.topLeft.y - 10f;
                                                                                                                                            if(mecha.topLeft.x < x && x < mecha.topRight.x && y <= n + 150f && y >= n)
                                                                                                                                            {
                                                                                                                                                return mecha;
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            if(mecha.mechanicsId == 2039)
                                                                                                                                            {
                                                                                                                                                n = mecha.topLeft.y;
                                                                                                                                                // Id 2039 uses the top-left y directly, with a wider
                                                                                                                                                // window from topLeft.y - 50 to topLeft.y + 150.
                                                                                                                                                if(mecha.topLeft.x < x && x < mecha.topRight.x && y <= n + 150f && y >= n - 50f)
                                                                                                                                                {
                                                                                                                                                    return mecha;
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                if(mecha.mechanicsId == 2041)
                                                                                                                                                {
                                                                                                                                                    n = mecha.topLeft.y;
                                                                                                                                                    num2 = mecha.topRight.x - mecha.topLeft.x;
                                                                                                                                                    // Id 2041 uses the same band and disc test as id 8,
                                                                                                                                                    // with offset 50 and radius w / 2 + 20.
                                                                                                                                                    if(y < n && y >= n - num2 * 0.5f - 4f)
                                                                                                                                                    {
                                                                                                                                                        num = y + 50f - mecha.topLeft.y;
                                                                                                                                                        n2 = x - mecha.topLeft.x - num2 * 0.5f;
                                                                                                                                                        num2 = num2 * 0.5f + 20f;
                                                                                                                                                        if(n2 * n2 + num * num < num2 * num2)
                                                                                                                                                        {
                                                                                                                                                            return mecha;
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if(mecha.mechanicsId == 2042)
                                                                                                                                                    {
                                                                                                                                                        // Id 2042 repeats the id 2020 circle: radius 100
                                                                                                                                                        // around (left + 50, top - 50).
                                                                                                                                                        num2 = mecha.topLeft.x + 50f;
                                                                                                                                                        num = mecha.topLeft.y - 50f;
                                                                                                                                                        float dx = num2 - x;
                                                                                                                                                        float dy = num - y;
                                                                                                                                                        if(Mathf.Sqrt(dx * dx + dy * dy) < 100f)
                                                                                                                                                        {
                                                                                                                                                            return mecha;
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        if(mecha.mechanicsId == 2044)
                                                                                                                                                        {
                                                                                                                                                            n = mecha.topLeft.y;
                                                                                                                                                            // Id 2044 repeats the id 2033 window, from topLeft.y
                                                                                                                                                            // - 105 to topLeft.y.
                                                                                                                                                            if(mecha.topLeft.x <= x && x <= mecha.topRight.x && y <= n && y >= n - 105f)
                                                                                                                                                            {
                                                                                                                                                                return mecha;
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            if(mecha.mechanicsId == 2048)
                                                                                                                                                            {
                                                                                                                                                                n = mecha.topLeft.y;
                                                                                                                                                                num2 = mecha.topRight.x - mecha.topLeft.x;
                                                                                                                                                                // Id 2048 uses the same band and disc test as ids 8,
                                                                                                                                                                // 2010, 2021 and 2041.
                                                                                                                                                                if(y < n && y >= n - num2 * 0.5f - 4f)
                                                                                                                                                                {
                                                                                                                                                                    num = y + 50f - mecha.topLeft.y;
                                                                                                                                                                    n2 = x - mecha.topLeft.x - num2 * 0.5f;
                                                                                                                                                                    num2 = num2 * 0.5f + 20f;
                                                                                                                                                                    if(n2 * n2 + num * num < num2 * num2)
                                                                                                                                                                    {
                                                                                                                                                                        return mecha;
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                if(mecha.mechanicsId == 2051)
                                                                                                                                                                {
                                                                                                                                                                    n = mecha.topLeft.y;
                                                                                                                                                                    // Id 2051 repeats the id 0 and 70 two-probe test.
                                                                                                                                                                    if(mecha.topLeft.x <= x && mecha.topRight.x >= x && y - 10f <= n && y + 10f >= n - 100f)
                                                                                                                                                                    {
                                                                                                                                                                        return mecha;
                                                                                                                                                                    }
                                                                                                                                                                    if(mecha.topLeft.x <= x - wx && mecha.topRight.x >= x - wx && y - wy - 10f <= n && y - wy + 10f >= n - 100f)
                                                                                                                                                                    {
                                                                                                                                                                        return mecha;
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    if(mecha.mechanicsId == 2055)
                                                                                                                                                                    {
                                                                                                                                                                        // Id 2055, like id 2009, only tests x strictly
                                                                                                                                                                        // inside the span, with no limit on y.
                                                                                                                                                                        if(mecha.topLeft.x < x && x < mecha.topRight.x)
                                                                                                                                                                        {
                                                                                                                                                                            return mecha;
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
                // This is only reached by entries that did not return, including those recorded as
                // ground candidates. Each beam entry passed lowers the local count.
                if(mecha.isBeam)
                {
                    beamCount--;
                }
                // The second pass only stops early once all the beam entries counted by the main
                // game have been passed. For example, with a count of 2, the walk keeps going past
                // far-right skippable entries until the second beam entry is seen. With a count of
                // 0 or less, it stops exactly like the first pass.
                if(beamCount <= 0 && mecha.skipOkay && mecha.topLeft.x > x + 110f)
                {
                    break;
                }
            }
            // The surface match is returned only here, after the walk ended with no direct hit. It
            // is the last match found in walk order.
            if(groundIndex >= 0)
            {
                return this.mechanics[groundIndex];
            }
        }
        // Null is returned for an empty list and for a walk that found neither a hit nor a surface
        // match.
        return null;
    }
}
