/*
 * Advances every stage mechanic by one update step. updateFrame walks the mechanics list from
 * mechaPtr and skips entries outside the horizontal range set by startX and endX, which is widened
 * while a boss exists. For each remaining entry it switches on mechanicsId to run that kind's
 * timer, motion or animation step. Per-mechanic state lives in the entry itself: the int array
 * parameters, the float array paraf, the corners topLeft and topRight, and angle. Some state is
 * shared across the whole pass, such as mechaMoveTiming, the snowball sound latch and the
 * ice-sheet flags, and kind 2025 clears hold fields on other mechanics during the same pass.
 */
using UnityEngine;
using JsonFx.Json;

public partial class StageData : MonoBehaviour {

    /// <summary>
    /// Each call is one update step. startX and endX bound which mechanics are stepped. isFever
    /// gates some animation counters. camera_x and camera_y are read only by kinds 2025 and 2039.
    /// Some updates are speeds scaled by sFixedTime and others are fixed amounts per call, so a
    /// change in step length affects the two groups differently.
    /// </summary>
    public void updateFrame(float startX, float endX, float vehicleX, bool isFever, float camera_x, float camera_y)
	{
        // Counts the first 30 calls. On the 31st call priparaPointZ is zeroed once and the counter
        // is parked at 31, after which neither branch runs again. For example, a counter starting
        // at 0 reaches 30 after thirty calls, and the next call performs the reset.
        if (priparaPointZResetCount < 30) {
            priparaPointZResetCount++;
        }
        else if (priparaPointZResetCount == 30) {
            priparaPointZResetCount = 31;
            priparaPointZ = 0.0f;
        }
        // Shared clock for the elliptical and phase-based kinds (5 outside DX3, 34, 35, 6, 11). It
        // advances by sFixedTime × 60, so a step of 1/60 adds 1 and a step of 1/30 adds 2, which
        // keeps those motions tied to time rather than to the call count.
        mechaMoveTiming += sFixedTime*60.0f;

        // Scratch values shared by many cases. C# definite assignment guarantees that each case
        // sets them before reading them, so nothing carries over meaningfully from one mechanic to
        // the next.
        float angle; float offsetX; float offsetY; float posX; float posY;
        // Reset on every call. It lets the first kind-2001 mechanic that finds the ice-sheet flag
        // set stop later kind-2001 mechanics in the same pass from clearing the on-ice flags.
        bool iceSheetHandled = false;

        // Latch that stops the snowball rolling sound from restarting. The latch clears after
        // snowBallSoundTime passes 60. Every kind-2010 mechanic that is stepped also adds 1 to the
        // same counter, so with one snowball in range the count rises by 2 per call and the latch
        // clears after about 30 calls.
        if (isSnowBallSound) {
            snowBallSoundTime++;
            if (snowBallSoundTime > 60) {
                isSnowBallSound = false;
                snowBallSoundTime = 0;
            }
        }

        // While a boss exists, both the culling test and the early stop at the bottom of the loop
        // use endX + 10000 instead of endX.
        float bossMargin = 0.0f;
        if (m_boss != null) {
            bossMargin = 10000;
        }

        // The early return comes after the two counters above have advanced, so they keep running
        // even when the stage has no mechanics.
        if (mechanics.Count <= 0)
        {
            return;
        }

        // Entries before mechaPtr are never stepped here. Kind 2025 also starts its scan at
        // mechaPtr.
        for (int h = mechaPtr; h < mechanics.Count; h++)
		{
            // This local shadows the list field of the same name, so inside the loop the list
            // itself must be reached through this.mechanics, as kinds 1506, 1509 and 2025 do.
            Mechanics mechanics = this.mechanics[h];

            // Either condition is enough for the mechanic to be stepped: its left edge is at or
            // before endX + bossMargin, or its right edge is at or past startX.
            if ((mechanics.topLeft.x <= endX + bossMargin) || (mechanics.topRight.x >= startX)) {

                int state; int frame; int step;
                // Starts as an empty array. Only kinds 251, 252 and 253 replace it with a table.
                int[] animTable = new int[0];

                // A falling mechanic that rests on another mechanic (onMechaIndex at 0 or above)
                // samples the carrier's height at its own horizontal centre through GetHeightMecha
                // before its kind-specific step runs.
                if (mechanics.isFall && mechanics.onMechaIndex >= 0)
                {
                    posY = GetHeightMecha(mechanics.onMechaIndex, (mechanics.topLeft.x + mechanics.topRight.x) / 2.0f);
                    if (mechanics.mechanicsId == 0)
                    {
                        // Kind 0 re-snaps only when the carrier height is not strictly between 103
                        // and 97 below topLeft.y. Small wobble is therefore ignored. For example,
                        // with topLeft.y at 500, a height of 399 changes nothing, while 390 moves
                        // both corners to 490.
                        if (posY >= mechanics.topLeft.y - 97.0f || posY <= mechanics.topLeft.y - 103.0f)
                        {
                            mechanics.topLeft.y = mechanics.topRight.y = posY + 100.0f;
                        }
                    }
                }

                // Every branch reads and writes only the fields of its own entry, except where it
                // reaches other entries by index. A kind whose case just breaks, or that falls to
                // default, is left unchanged by this pass.
                switch (mechanics.mechanicsId)
                {
                    default:
                        break;
                    case 1:
                        // parameters[1] == 1 starts the chain motion. paraf holds an anchor point
                        // at indices 4 and 5, then three floats per link c: the link's angle in
                        // degrees at 6 + 3c and its end point at 7 + 3c and 8 + 3c. The end point
                        // of one link is therefore the start point of the next.
                        if (mechanics.parameters[1] == 1)
                        {
                            int chainCount = mechanics.parameters[3];
                            // paraf[3] grows by 4 on each call and is subtracted from the value at
                            // 8 + chainCount × 3, so that value drops by 4, 8, 12 and so on. After
                            // three calls it has dropped by 24. The value at 9 + chainCount × 3
                            // counts the calls.
                            mechanics.paraf[3] += 4.0f;
                            mechanics.paraf[8 + chainCount * 3] -= mechanics.paraf[3];
                            mechanics.paraf[9 + chainCount * 3]++;
                            // First pass walks forward from the anchor through links 0 to
                            // parameters[2] − 1, accumulating each link's end point.
                            posX = mechanics.paraf[4];
                            posY = mechanics.paraf[5];

                            // The angle step starts at 3.5 degrees for the first link still above
                            // −90 and shrinks by a factor of 0.9 for each later link that is
                            // turned, for example 3.5, 3.15 and 2.835. Links nearer the anchor
                            // therefore swing down fastest.
                            float swing = 3.5f;
                            for (int c = 0; c < mechanics.parameters[2]; c++)
                            {
                                // A link already at −90 is not turned and does not use up any of
                                // the shrinking step. Its end point is still recomputed so that
                                // later links start from it.
                                if (mechanics.paraf[6 + c * 3] > -90.0f)
                                {
                                    mechanics.paraf[6 + c * 3] -= swing;
                                    swing *= 0.9f;
                                    if (swing < 0.0f)
                                    {
                                        swing = 0.0f;
                                    }
                                    if (mechanics.paraf[6 + c * 3] < -90.0f)
                                    {
                                        mechanics.paraf[6 + c * 3] = -90.0f;
                                    }
                                }
                                // Each link is 51 units long. Multiplying by 0.017453292 converts
                                // degrees to radians, so an angle of −90 places the end point 51
                                // units straight below its start.
                                posX += 51f * Mathf.Cos(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                posY += 51f * Mathf.Sin(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                mechanics.paraf[7 + c * 3] = posX;
                                mechanics.paraf[8 + c * 3] = posY;
                            }

                            // Second pass starts from the point stored for index chainCount and
                            // walks backward. It turns links chainCount − 1 down to parameters[2]
                            // + 1 toward +90 and writes each link's start point. Neither pass
                            // turns link parameters[2] itself.
                            posX = mechanics.paraf[4 + chainCount * 3];
                            posY = mechanics.paraf[5 + chainCount * 3];

                            swing = 3.5f;
                            // The backward walk subtracts each link's vector, so the point it
                            // stores at 4 + 3c is the start of link c, which is the same slot as
                            // the end of link c − 1.
                            for (int c = chainCount - 1; c > mechanics.parameters[2]; c--)
                            {
                                if (mechanics.paraf[6 + c * 3] < 90.0f)
                                {
                                    mechanics.paraf[6 + c * 3] += swing;
                                    swing *= 0.9f;
                                    if (swing < 0.0f)
                                    {
                                        swing = 0.0f;
                                    }
                                    if (mechanics.paraf[6 + c * 3] > 90.0f)
                                    {
                                        mechanics.paraf[6 + c * 3] = 90.0f;
                                    }
                                }
                                posX -= 51f * Mathf.Cos(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                posY -= 51f * Mathf.Sin(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                mechanics.paraf[4 + c * 3] = posX;
                                mechanics.paraf[5 + c * 3] = posY;
                            }
                        }
                        break;
                    case 2:
                    case 3:
                        // parameters[0] is both the trigger and the frame count: 0 means idle, and
                        // any positive value keeps counting up on every call.
                        if (mechanics.parameters[0] > 0)
                        {
                            int shake = mechanics.parameters[0];
                            // Counts 1 to 15 are the shake phase. Count 16 onward is the sink
                            // phase.
                            if (shake <= 15)
                            {
                                // The sound plays at counts 1, 6 and 11.
                                if (shake % 5 == 1)
                                {
                                    AudioManager.SeOut(SeDataIndex.SE_BRIDGE);
                                }
                                // (count & 3) × 8 − 12 gives offsets of −4, +4, +12 and −12 for
                                // counts 1, 2, 3 and 4. Each group of four counts nets zero, so
                                // the platform jitters around its start.
                                shake = (shake & 3) * 8 - 12;
                                mechanics.topLeft.x += shake;
                                mechanics.topRight.x += shake;
                            }
                            else
                            {
                                // Sinking speed is (count − 15) × 60 per unit of time: 60 at count
                                // 16, 120 at count 17. The platform therefore drops faster on
                                // every call.
                                shake = (shake - 15) * 60;
                                mechanics.topLeft.y -= (float)shake * sFixedTime;
                                mechanics.topRight.y -= (float)shake * sFixedTime;
                            }
                            mechanics.parameters[0]++;
                        }
                        break;
                    case 4:
                        {
                            // The movement gate differs by mode. In DX3, parameters[0] must be 1
                            // and parameters[5] must be 0, and kind 2025 clears parameters[5] on
                            // every kind-4 mechanic in range. Otherwise, parameters[0] must be 0.
                            bool canMove = false;
                            if (MainGame.IsDX3)
                            {
                                if (mechanics.parameters[0] == 1 && mechanics.parameters[5] == 0)
                                {
                                    canMove = true;
                                }
                            }
                            else if (mechanics.parameters[0] == 0)
                            {
                                canMove = true;
                            }
                            if (canMove)
                            {
                                // parameters[1] and parameters[2] are horizontal and vertical
                                // speeds per unit of time. The right corner's y is copied from the
                                // left, so the top stays level.
                                mechanics.topLeft.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topRight.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topLeft.y += mechanics.parameters[2] * sFixedTime;
                                mechanics.topRight.y = mechanics.topLeft.y;
                            }
                            // In DX3, after moving, the left corner is tested against the other
                            // mechanics. Touching a kind-2009 mechanic sets parameters[3] to 1,
                            // and nothing in this case clears it again.
                            if (MainGame.IsDX3)
                            {
                                Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                                if (other != null && other.mechanicsId == 2009)
                                {
                                    mechanics.parameters[3] = 1;
                                }
                            }
                            break;
                        }
                    case 5:
                        {
                            // Outside DX3 the ellipse always runs. In DX3 it runs only when
                            // parameters[7] is 1 and parameters[9] is 0, and kind 2025 clears
                            // parameters[9].
                            bool canRotate = true;
                            if (MainGame.IsDX3)
                            {
                                canRotate = false;
                                if (mechanics.parameters[7] == 1 && mechanics.parameters[9] == 0)
                                {
                                    canRotate = true;
                                }
                            }
                            if (canRotate)
                            {
                                // If the mode is neither DX3 nor DX2, angle stays 0 and the
                                // platform sits fixed at its base corners plus (parameters[4], 0).
                                angle = 0.0f;
                                if (MainGame.IsDX3)
                                {
                                    // The DX3 clock lives in parameters[10] in hundredths of a
                                    // frame. Each call adds (int)(sFixedTime × 6000): 100 at a
                                    // step of 1/60, and 99 at a step of 0.0166 because of
                                    // truncation.
                                    mechanics.parameters[10] += (int)(sFixedTime * 60.0f * 100.0f);
                                    // The angle advances π / parameters[6] per frame at 60 frames
                                    // per unit of time. Half an orbit therefore takes
                                    // parameters[6] frames and a full orbit takes twice that.
                                    angle = mechanics.parameters[10] * 0.01f * 3.1415927f / mechanics.parameters[6];
                                }
                                else if (MainGame.IsDX2)
                                {
                                    angle = mechaMoveTiming * 3.1415927f / mechanics.parameters[6];
                                }
                                // parameters[4] and parameters[5] are the horizontal and vertical
                                // radii. At angle 0 the offset is (parameters[4], 0), and at a
                                // quarter turn it is (0, parameters[5]).
                                offsetX = Mathf.Cos(angle) * mechanics.parameters[4];
                                offsetY = Mathf.Sin(angle) * mechanics.parameters[5];
                                // Corners are rebuilt from the stored base corners in
                                // parameters[0] to parameters[3] on every call, so rounding error
                                // cannot build up.
                                mechanics.topLeft.x = mechanics.parameters[0] + offsetX;
                                mechanics.topLeft.y = mechanics.parameters[1] + offsetY;
                                mechanics.topRight.x = mechanics.parameters[2] + offsetX;
                                mechanics.topRight.y = mechanics.parameters[3] + offsetY;
                            }
                            // The check for a kind-2009 mechanic runs even when the platform did
                            // not move this step. A hit latches parameters[8] to 1.
                            Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                            if (other != null && other.mechanicsId == 2009)
                            {
                                mechanics.parameters[8] = 1;
                            }
                            break;
                        }
                    case 34:
                    case 35:
                        {
                            // Same ellipse as kind 5 on the DX2 path, with no gate: it always
                            // follows mechaMoveTiming.
                            angle = mechaMoveTiming * 3.1415927f / mechanics.parameters[6];
                            offsetX = Mathf.Cos(angle) * mechanics.parameters[4];
                            offsetY = Mathf.Sin(angle) * mechanics.parameters[5];
                            mechanics.topLeft.x = mechanics.parameters[0] + offsetX;
                            mechanics.topLeft.y = mechanics.parameters[1] + offsetY;
                            mechanics.topRight.x = mechanics.parameters[2] + offsetX;
                            mechanics.topRight.y = mechanics.parameters[3] + offsetY;
                            break;
                        }
                    case 6:
                        if (!MainGame.IsDX3)
                        {
                            // The cast applies before the remainder, so the value cycles 0 to 38.
                            // For example, a clock of 80.7 gives 80 % 39 = 2. In DX3 the value is
                            // left as it is.
                            mechanics.parameters[0] = (int)mechaMoveTiming % 39;
                        }
                        break;
                    case 8:
                        // Rolls only while parameters[4] is 0 and parameters[0] is positive. Kind
                        // 2025 clears parameters[4] on every kind-8 mechanic in range.
                        if (mechanics.parameters[4] == 0 && mechanics.parameters[0] > 0)
                        {
                            // paraf[0] is the horizontal speed and grows by parameters[2] per unit
                            // of time. offsetX is this step's horizontal move.
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            // posX and posY are the centre: midway between the corners, and half
                            // of parameters[3] below the top.
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                            // Ground probe 25 above the centre. The code reads useLayer after this
                            // call in the branches below.
                            offsetY = GetDistance(posX, posY + 25.0f, false);
                            // parameters[0] of 2 or more means launched. The value 2 triggers the
                            // launch once and is moved to 3, so the initial speed of −2500 is set
                            // only on the first launched step.
                            if (mechanics.parameters[0] >= 2)
                            {
                                if (mechanics.parameters[0] == 2)
                                {
                                    mechanics.paraf[1] = -2500.0f;
                                    mechanics.parameters[0] = 3;
                                }
                                // While launched, y moves by −paraf[1] × sFixedTime and paraf[1]
                                // grows by 7347 per unit of time. A speed of −2500 therefore first
                                // raises the object, by about 41.7 at a step of 1/60, until
                                // paraf[1] passes 0 after about 20 steps. The horizontal move is
                                // fixed at 1000 per unit of time.
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                offsetX = 1000.0f * sFixedTime;
                            }
                            else if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                // The contact tolerance is 30 plus this step's vertical move, so
                                // faster drops are still caught. On contact, y is placed so that
                                // the probe touches the ground and the vertical speed is zeroed.
                                mechanics.topLeft.y = posY + 25.0f - offsetY + mechanics.parameters[3] * 0.5f;
                                posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                                mechanics.paraf[1] = 0.0f;
                                // GetAngleLayer gives the slope in degrees, which is converted to
                                // radians.
                                angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                // Scaling by cos(angle) shortens the horizontal step on slopes.
                                // For example, at 60 degrees a step of 10 becomes 5.
                                offsetX *= Mathf.Cos(angle);
                                // Moves the sample point by the step plus radius × sin(angle),
                                // toward where a circle of diameter parameters[3] would touch a
                                // slope of that angle.
                                posX += offsetX + (float)mechanics.parameters[3] * Mathf.Sin(angle) * 0.5f;
                                offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - (float)mechanics.parameters[3] * 0.5f + (float)mechanics.parameters[3] * 0.5f * Mathf.Cos(angle);
                                // The height from the slope is applied only when it lifts the
                                // object. A lower reading never pulls it down in the same step.
                                if (offsetY > posY)
                                {
                                    mechanics.topLeft.y = offsetY + (float)mechanics.parameters[3] * 0.5f;
                                }
                            }
                            else
                            {
                                // Not touching ground: falls with the same speed update as the
                                // launched branch.
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                            }
                            // Both corners shift by the same amount, and the right corner copies
                            // the left's y.
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            // parameters[3] serves as the diameter: travelling π × parameters[3]
                            // turns the object a full 360 degrees. For example, with diameter 100,
                            // a step of 10 turns it about 11.46 degrees.
                            mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                            // Falling is floored at −100000, so y cannot keep decreasing without
                            // limit.
                            if (mechanics.topLeft.y < -100000.0f)
                            {
                                mechanics.topLeft.y = -100000.0f;
                                mechanics.topRight.y = -100000.0f;
                            }
                        }
                        break;
                    case 60:
                    case 72:
                        // Same rolling, launch and fall steps as kind 8, but without the
                        // parameters[4] hold, so kind 2025 has no effect on kinds 60 and 72.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                            offsetY = GetDistance(posX, posY + 25.0f, false);
                            if (mechanics.parameters[0] >= 2)
                            {
                                if (mechanics.parameters[0] == 2)
                                {
                                    mechanics.paraf[1] = -2500.0f;
                                    mechanics.parameters[0] = 3;
                                }
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                offsetX = 1000.0f * sFixedTime;
                            }
                            else if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                mechanics.topLeft.y = posY + 25.0f - offsetY + mechanics.parameters[3] * 0.5f;
                                posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                                mechanics.paraf[1] = 0.0f;
                                angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                offsetX *= Mathf.Cos(angle);
                                posX += offsetX + (float)mechanics.parameters[3] * Mathf.Sin(angle) * 0.5f;
                                offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - (float)mechanics.parameters[3] * 0.5f + (float)mechanics.parameters[3] * 0.5f * Mathf.Cos(angle);
                                if (offsetY > posY)
                                {
                                    mechanics.topLeft.y = offsetY + (float)mechanics.parameters[3] * 0.5f;
                                }
                            }
                            else
                            {
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                            }
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                            if (mechanics.topLeft.y < -100000.0f)
                            {
                                mechanics.topLeft.y = -100000.0f;
                                mechanics.topRight.y = -100000.0f;
                            }
                        }
                        break;
                    case 9:
                    case 39:
                        // Positive parameters[0] starts the motion. 1 means bobbing along, and any
                        // other positive value means falling.
                        if (mechanics.parameters[0] > 0)
                        {
                            // Horizontal drift of parameters[2] per unit of time applies in both
                            // states.
                            mechanics.topLeft.x += mechanics.parameters[2] * sFixedTime;
                            mechanics.topRight.x += mechanics.parameters[2] * sFixedTime;
                            if (mechanics.parameters[0] == 1)
                            {
                                // The bob phase advances by paraf[2] radians per call, not per
                                // unit of time. Past 2π it is wrapped back by one turn.
                                mechanics.paraf[0] += mechanics.paraf[2];
                                if (mechanics.paraf[0] > 6.2831855f)
                                {
                                    mechanics.paraf[0] -= 6.2831855f;
                                }
                                // parameters[4] counts bobbing calls for both kind ids.
                                if (mechanics.mechanicsId == 9)
                                {
                                    mechanics.parameters[4]++;
                                }
                                else if (mechanics.mechanicsId == 39)
                                {
                                    mechanics.parameters[4]++;
                                }
                                // y is rebuilt from the base height parameters[1] plus sin(phase)
                                // × parameters[3], so the bob never drifts.
                                mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1] + Mathf.Sin(mechanics.paraf[0]) * (float)mechanics.parameters[3];
                            }
                            else
                            {
                                // The sign convention here is the reverse of kind 8: paraf[1] goes
                                // negative and is added to y, so the object falls faster on each
                                // call.
                                mechanics.paraf[1] -= 7347.0f * sFixedTime;
                                mechanics.topLeft.y = mechanics.topRight.y = mechanics.topLeft.y + mechanics.paraf[1] * sFixedTime;
                            }
                        }
                        break;
                    case 37:
                    case 38:
                        // parameters[0] == 1 runs a repeating hop cycle. Any other positive value
                        // makes the object fall as in kind 9.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.topLeft.x += mechanics.parameters[2] * sFixedTime;
                            mechanics.topRight.x += mechanics.parameters[2] * sFixedTime;
                            if (mechanics.parameters[0] == 1)
                            {
                                // parameters[6] counts calls since the last landing. When it
                                // reaches parameters[3], the hop begins.
                                mechanics.parameters[4]++;
                                mechanics.parameters[6]++;
                                if (mechanics.parameters[6] == mechanics.parameters[3])
                                {
                                    AudioManager.SeOut(SeDataIndex.SE_SPLASH);
                                    // paraf[2] holds the launch vertical speed, copied into
                                    // paraf[1] once per hop.
                                    mechanics.paraf[1] = mechanics.paraf[2];
                                }
                                else if (mechanics.parameters[6] > mechanics.parameters[3])
                                {
                                    // Subtracting 1500 × sFixedTime before multiplying by
                                    // sFixedTime gives the exact displacement for a constant
                                    // acceleration of 3000 per unit of time squared, which matches
                                    // the speed change on the next line.
                                    mechanics.topLeft.y += (mechanics.paraf[1] - 1500.0f * sFixedTime) * sFixedTime;
                                    mechanics.topRight.y = mechanics.topLeft.y;
                                    mechanics.paraf[1] -= 3000.0f * sFixedTime;
                                    // Tilt in degrees from MathUtil.Atan2 of the vertical speed
                                    // against twice the horizontal speed, both negated, scaled by
                                    // 57.29578 to convert radians to degrees. The object therefore
                                    // leans along its path.
                                    mechanics.paraf[0] = MathUtil.Atan2(-mechanics.paraf[1], -mechanics.parameters[2] * 2) * 57.29578f;
                                    // Landing at or below the base height parameters[1] resets the
                                    // hop counter and the tilt and snaps y to the base, so the
                                    // next hop waits another parameters[3] calls.
                                    if (mechanics.topLeft.y <= mechanics.parameters[1])
                                    {
                                        mechanics.parameters[6] = 0;
                                        mechanics.paraf[0] = 0.0f;
                                        mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1];
                                    }
                                }
                            }
                            else
                            {
                                // Falling as in kind 9.
                                mechanics.paraf[1] -= 7347.0f * sFixedTime;
                                mechanics.topLeft.y = mechanics.topRight.y = mechanics.topLeft.y + mechanics.paraf[1] * sFixedTime;
                            }
                        }
                        break;
                    case 10:
                        // Counts up by one per call once started. 0 or negative values stay put.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.parameters[0] += 1;
                        }
                        break;
                    case 11:
                        {
                            bool rotatingBlock_State;
                            // parameters[6] of 0 lets the block cycle. In DX3, parameters[8] must
                            // also be 0, and kind 2025 clears it.
                            rotatingBlock_State = mechanics.parameters[6] == 0;
                            if (MainGame.IsDX3)
                            {
                                rotatingBlock_State = rotatingBlock_State && mechanics.parameters[8] == 0;
                            }

                            if (rotatingBlock_State)
                            {
                                int phase;
                                if (MainGame.IsDX3)
                                {
                                    mechanics.parameters[9] += (int)(sFixedTime * 60.0f * 100f);
                                    // DX3 keeps its own clock in parameters[9], in hundredths of a
                                    // frame. Subtracting parameters[7] offsets this block's phase
                                    // from others, and & 63 wraps to 0..63 even when the
                                    // difference is negative: −1 & 63 = 63.
                                    phase = (int)(mechanics.parameters[9] * 0.01f - mechanics.parameters[7]) & 63;
                                }
                                else
                                {
                                    // Outside DX3, the shared clock drives the phase, so blocks
                                    // with the same parameters[7] move in step.
                                    phase = (int)(mechaMoveTiming - mechanics.parameters[7]) & 63;
                                }

                                // Below PRINCESS_PRECURE_FLORA, the offset climbs to the full
                                // parameters[4] and parameters[5] at the last phase below that
                                // constant. Phases that are neither below it nor above 20 leave
                                // the corners unchanged.
                                if (phase < PRINCESS_PRECURE_FLORA)
                                {
                                    offsetX = mechanics.parameters[4] * (phase + 1) / PRINCESS_PRECURE_FLORA;
                                    offsetY = mechanics.parameters[5] * (phase + 1) / PRINCESS_PRECURE_FLORA;
                                    mechanics.topLeft.x = mechanics.parameters[0] + offsetX;
                                    mechanics.topLeft.y = mechanics.parameters[1] + offsetY;
                                    mechanics.topRight.x = mechanics.parameters[2] + offsetX;
                                    mechanics.topRight.y = mechanics.parameters[3] + offsetY;
                                }
                                else if (phase > 20)
                                {
                                    // From phase 21 the offset falls back over 42 phases, reaching
                                    // zero at phase 63. The arithmetic is integer: with
                                    // parameters[4] = 10, phase 42 gives 210 / 42 = 5 and phase 50
                                    // gives 130 / 42 = 3.
                                    offsetX = mechanics.parameters[4] * (63 - phase) / 42;
                                    offsetY = mechanics.parameters[5] * (63 - phase) / 42;
                                    mechanics.topLeft.x = mechanics.parameters[0] + offsetX;
                                    mechanics.topLeft.y = mechanics.parameters[1] + offsetY;
                                    mechanics.topRight.x = mechanics.parameters[2] + offsetX;
                                    mechanics.topRight.y = mechanics.parameters[3] + offsetY;
                                }

                                // The sound plays only on the phase-0 step and only for blocks
                                // that actually move. In DX3, a phase that jumps past 0 plays
                                // nothing that cycle.
                                if (phase == 0)
                                {
                                    if (mechanics.parameters[4] != 0 || mechanics.parameters[5] != 0)
                                    {
                                        AudioManager.SeOut(SeDataIndex.SE_INTERPOSE_BLOCK);
                                    }
                                }
                            }
                            break;
                        }
                    case 12:
                        // One-shot slide. parameters[6] becomes 1 once the target is reached, and
                        // after that this case does nothing.
                        if (mechanics.parameters[6] == 0)
                        {
                            // parameters[7] counts calls. A negative starting value delays the
                            // slide until the count passes 0.
                            mechanics.parameters[7]++;
                            if (mechanics.parameters[7] > 0)
                            {
                                // settled starts at 1 and reaches 2 either when the offset is
                                // clamped at the target or when there is no target offset.
                                int settled = 1;
                                if (mechanics.parameters[5] != 0)
                                {
                                    // parameters[5] is the signed target offset and parameters[4]
                                    // is the speed per call. For example, with speed 3 and target
                                    // −10, the offsets are −3, −6 and −9, then −12 is clamped to
                                    // −10 on the fourth call and the slide stops.
                                    if (mechanics.parameters[5] < 0)
                                    {
                                        offsetY = (float)(mechanics.parameters[7] * -mechanics.parameters[4]);
                                        if (offsetY <= (float)mechanics.parameters[5])
                                        {
                                            offsetY = (float)mechanics.parameters[5];
                                            settled++;
                                        }
                                    }
                                    else
                                    {
                                        offsetY = (float)(mechanics.parameters[7] * mechanics.parameters[4]);
                                        if (offsetY >= (float)mechanics.parameters[5])
                                        {
                                            offsetY = (float)mechanics.parameters[5];
                                            settled++;
                                        }
                                    }
                                    // Each corner's y is its own base plus the offset, so a
                                    // slanted top keeps its slant.
                                    mechanics.topLeft.y = (float)mechanics.parameters[1] + offsetY;
                                    mechanics.topRight.y = (float)mechanics.parameters[3] + offsetY;
                                }
                                else
                                {
                                    settled++;
                                }
                                if (settled == 2)
                                {
                                    mechanics.parameters[6] = 1;
                                }
                            }
                        }
                        break;
                    case 13:
                    case 14:
                        // parameters[4] == 1 is the floating state. Values 2 to 10 sink, and
                        // values above 10 park the object far below.
                        if (mechanics.parameters[4] == 1)
                        {
                            // A negative parameters[8] delays the start by counting up to 0.
                            if (mechanics.parameters[8] >= 0)
                            {
                                // The sway angle is read before parameters[0] advances by
                                // parameters[2] degrees. Subtracting the old sine and adding the
                                // new one makes the horizontal move the change in parameters[7] ×
                                // sin(angle), plus a steady drift of parameters[5] × 0.1 per call.
                                angle = (float)mechanics.parameters[0] * 0.017453292f;
                                mechanics.parameters[0] += mechanics.parameters[2];
                                mechanics.parameters[1] += mechanics.parameters[3];
                                offsetX = -mechanics.parameters[7] * Mathf.Sin(angle) + (float)mechanics.parameters[5] * 0.1f;

                                angle = mechanics.parameters[0] * 0.017453292f;
                                offsetX += mechanics.parameters[7] * Mathf.Sin(angle);

                                mechanics.topLeft.x += offsetX;
                                mechanics.topRight.x += offsetX;

                                angle = mechanics.parameters[1] * 0.017453292f;
                                // The vertical speed swings between 0.4 and 1.6 times
                                // parameters[6] as parameters[1] advances by parameters[3] degrees
                                // per call. It is scaled by sFixedTime, and then a fixed 2 per
                                // call is added.
                                offsetY = mechanics.parameters[6] * Mathf.Cos(angle) * 0.6f + mechanics.parameters[6];
                                offsetY *= sFixedTime;
                                mechanics.topLeft.y += offsetY + 2.0f;
                                mechanics.topRight.y += offsetY + 2.0f;
                            }
                            else
                            {
                                // Counting up toward 0. The object stays still meanwhile.
                                mechanics.parameters[8]++;
                            }
                        }
                        else if (mechanics.parameters[4] > 10)
                        {
                            // Values above 10 are tested before the sinking branch, so after the
                            // ninth sink step the object is moved to −100000.
                            mechanics.topLeft.y = -100000.0f;
                            mechanics.topRight.y = -100000.0f;
                        }
                        else if (mechanics.parameters[4] > 1)
                        {
                            // Sinks by parameters[4] − 1 per call and speeds up: values 2 through
                            // 10 sink 1 through 9 units, 45 in total.
                            mechanics.topLeft.y -= (float)(mechanics.parameters[4] - 1);
                            mechanics.topRight.y -= (float)(mechanics.parameters[4] - 1);
                            mechanics.parameters[4]++;
                        }
                        break;
                    case 15:
                    case 16:
                        {
                            // Balance beam, active when parameters[4] is 1. parameters[2] is the
                            // tilt in tenths of a degree, kept within ±900, which is ±90 degrees.
                            if (mechanics.parameters[4] == 1)
                            {
                                // tilt is the height difference between the two ends for beam
                                // half-length parameters[1]. The two counting strips are raised or
                                // lowered by it.
                                float tilt = mechanics.parameters[1] * Mathf.Sin(mechanics.parameters[2] * 0.1f * 0.017453292f);
                                // Counts Seltabex riders within parameters[0] of each end, at
                                // heights shifted by the tilt.
                                int leftCount = mMainGame.CountSeltabex(mechanics.topLeft.x, mechanics.topLeft.x + mechanics.parameters[0], mechanics.topLeft.y - tilt);
                                int rightCount = mMainGame.CountSeltabex(mechanics.topRight.x - mechanics.parameters[0], mechanics.topRight.x, mechanics.topLeft.y + tilt);
                                // Each rider more on the left adds 10 to parameters[2], which is 1
                                // degree per call.
                                int countDiff = leftCount - rightCount;

                                if (countDiff != 0)
                                {
                                    mechanics.parameters[2] += countDiff * 10;
                                    if (mechanics.parameters[2] >= 900)
                                    {
                                        mechanics.parameters[2] = 900;
                                    }
                                    else if (mechanics.parameters[2] <= -900)
                                    {
                                        mechanics.parameters[2] = -900;
                                    }
                                    // Any imbalance resets the return speed to 2.
                                    mechanics.parameters[3] = 2;
                                    AudioManager.SeOut(SeDataIndex.SE_BALANCE);
                                }
                                else
                                {
                                    // Only kind 15 returns to level when balanced. Kind 16 holds
                                    // its tilt.
                                    if (mechanics.mechanicsId == 15)
                                    {
                                        if (mechanics.parameters[2] > 0)
                                        {
                                            // Moving toward zero by parameters[3] per call, with
                                            // one less each time zero is overshot. For example,
                                            // from 25 with speed 2 the values are 25, 23 … 1, −1,
                                            // which overshoots, so the speed becomes 1. The next
                                            // call gives 0 and the beam stops.
                                            mechanics.parameters[2] -= mechanics.parameters[3];
                                            if (mechanics.parameters[2] < 0)
                                            {
                                                mechanics.parameters[3]--;
                                            }
                                        }
                                        else if (mechanics.parameters[2] < 0)
                                        {
                                            mechanics.parameters[2] += mechanics.parameters[3];
                                            if (mechanics.parameters[2] > 0)
                                            {
                                                mechanics.parameters[3]--;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case 19:
                        // Counts up from 1 until it reaches parameters[1] + 12, then stays there.
                        if (mechanics.parameters[0] > 0 && mechanics.parameters[0] <= mechanics.parameters[1] + 11)
                        {
                            mechanics.parameters[0] += 1;
                        }
                        break;
                    case 32:
                    case 132:
                        // Runs only while parameters[8] is positive. There are four beam slots c,
                        // each flagged by parameters[4 + c], with paraf[3c] as x, paraf[3c + 1] as
                        // y and paraf[3c + 2] as length.
                        if (mechanics.parameters[8] > 0)
                        {
                            // parameters[3] counts calls since the last launch.
                            mechanics.parameters[3]++;
                            for (int c = 0; c < 4; c++)
                            {
                                if (mechanics.parameters[4 + c] != 0)
                                {
                                    // Each active beam moves by parameters[1] per call, with its
                                    // length changed by the same amount the other way, capped at
                                    // parameters[2].
                                    mechanics.paraf[c * 3] += (float)mechanics.parameters[1];
                                    mechanics.paraf[c * 3 + 2] -= (float)mechanics.parameters[1];
                                    if (mechanics.paraf[c * 3 + 2] > (float)mechanics.parameters[2])
                                    {
                                        mechanics.paraf[c * 3 + 2] = (float)mechanics.parameters[2];
                                    }
                                    // A beam is retired once its far end, x plus length, is more
                                    // than 100 left of startX.
                                    if (mechanics.paraf[c * 3] + mechanics.paraf[c * 3 + 2] < startX - 100.0f)
                                    {
                                        mechanics.parameters[4 + c] = 0;
                                    }
                                }
                            }
                            // Every parameters[0] calls, the timer restarts and a beam goes into
                            // the first free slot, checked in order 0 to 3. If all four are busy,
                            // no beam is fired and the timer still restarts.
                            if (mechanics.parameters[3] >= mechanics.parameters[0])
                            {
                                mechanics.parameters[3] = 0;
                                for (int c = 0; c < 4; c++)
                                {
                                    if (mechanics.parameters[4 + c] == 0)
                                    {
                                        AudioManager.SeOut(SeDataIndex.SE_LASER);
                                        mechanics.parameters[4 + c] = 1;
                                        // New beams start 144 left of the emitter's left edge at
                                        // its top, with length 36.
                                        mechanics.paraf[c * 3] = mechanics.topLeft.x - 144.0f;
                                        mechanics.paraf[c * 3 + 1] = mechanics.topLeft.y;
                                        mechanics.paraf[c * 3 + 2] = 36f;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    case 36:
                        {
                            // A repeating five-phase height cycle in parameters[0]. parameters[10]
                            // must be 0 for time to pass, and kind 2025 clears it. parameters[9]
                            // counts calls regardless.
                            if (mechanics.parameters[0] > 0)
                            {
                                mechanics.parameters[9]++;
                                if (mechanics.parameters[10] == 0)
                                {
                                    // paraf[0] is time in the current phase, counted in frames at
                                    // 60 per unit of time, and parameters[8] is its whole part.
                                    mechanics.paraf[0] += 60.0f * sFixedTime;
                                    mechanics.parameters[8] = (int)mechanics.paraf[0];
                                    // A travel distance of 0 in parameters[3] keeps the timer at
                                    // zero, so the phases never advance.
                                    if (mechanics.parameters[3] == 0)
                                    {
                                        mechanics.paraf[0] = 0.0f;
                                    }
                                    else if (mechanics.parameters[0] == 1)
                                    {
                                        // Phase 1 waits parameters[2] frames. Subtracting the
                                        // phase length instead of zeroing keeps the leftover
                                        // fraction, so no time is lost across transitions.
                                        if (mechanics.parameters[8] >= mechanics.parameters[2])
                                        {
                                            mechanics.parameters[0]++;
                                            mechanics.paraf[0] -= (float)mechanics.parameters[2];
                                            // Each transition also places y for the leftover time
                                            // so that the next phase starts smoothly.
                                            mechanics.topLeft.y = mechanics.topRight.y = mechanics.parameters[1] + mechanics.parameters[3] * mechanics.paraf[0] / mechanics.parameters[4];
                                        }
                                    }
                                    else if (mechanics.parameters[0] == 2)
                                    {
                                        // Phase 2 moves from base parameters[1] to base plus
                                        // parameters[3] over parameters[4] frames. With
                                        // parameters[4] = 30, at frame 15 it is halfway.
                                        if (mechanics.parameters[8] >= mechanics.parameters[4])
                                        {
                                            mechanics.parameters[0]++;
                                            mechanics.paraf[0] -= (float)mechanics.parameters[4];
                                            mechanics.topLeft.y = mechanics.topRight.y = mechanics.parameters[1] + mechanics.parameters[3];
                                        }
                                        else
                                        {
                                            mechanics.topLeft.y = mechanics.topRight.y = mechanics.parameters[1] + mechanics.parameters[3] * mechanics.paraf[0] / mechanics.parameters[4];
                                        }
                                    }
                                    else if (mechanics.parameters[0] == 3)
                                    {
                                        // Phase 3 holds at the far end for parameters[5] frames.
                                        if (mechanics.parameters[8] >= mechanics.parameters[5])
                                        {
                                            mechanics.parameters[0]++;
                                            mechanics.paraf[0] -= (float)mechanics.parameters[5];
                                            mechanics.topLeft.y = mechanics.topRight.y = mechanics.parameters[1] + mechanics.parameters[3] * (mechanics.parameters[6] - mechanics.paraf[0]) / mechanics.parameters[6];
                                        }
                                    }
                                    else if (mechanics.parameters[0] == 4)
                                    {
                                        // Phase 4 returns to the base over parameters[6] frames.
                                        if (mechanics.parameters[8] >= mechanics.parameters[6])
                                        {
                                            mechanics.parameters[0]++;
                                            mechanics.paraf[0] -= (float)mechanics.parameters[6];
                                            mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1];
                                        }
                                        else
                                        {
                                            mechanics.topLeft.y = mechanics.topRight.y = mechanics.parameters[1] + mechanics.parameters[3] * (mechanics.parameters[6] - mechanics.paraf[0]) / mechanics.parameters[6];
                                        }
                                    }
                                    else if (mechanics.parameters[0] == 5 && (mechanics.parameters[8] >= mechanics.parameters[4]))
                                    {
                                        // Phase 5 waits parameters[4] frames, plays its sound and
                                        // then loops back to phase 2, so phase 1 runs only once.
                                        if (mechanics.parameters[3] != 0)
                                        {
                                            AudioManager.SeOut(SeDataIndex.SE_BLAZE);
                                        }
                                        mechanics.parameters[0] = 2;
                                        mechanics.paraf[0] -= (float)mechanics.parameters[4];
                                    }
                                }
                            }
                            break;
                        }
                    case 100:
                    case 101:
                        // A 24-step counter that advances only during fever or when parameters[1]
                        // is 0.
                        if (isFever || mechanics.parameters[1] == 0)
                        {
                            mechanics.parameters[0] = (mechanics.parameters[0] + 1) % 24;
                        }
                        break;
                    case 102:
                    case 103:
                    case 104:
                    case 105:
                    case 106:
                    case 107:
                    case 111:
                    case 112:
                    case 113:
                    case 114:
                    case 115:
                    case 116:
                        // A 24-step counter that advances on every call.
                        mechanics.parameters[0] = (mechanics.parameters[0] + 1) % 24;
                        break;
                    case 180:
                        // A 32-step counter.
                        mechanics.parameters[0] = (mechanics.parameters[0] + 1) % 32;
                        break;
                    case 251:
                        {
                            // Pairs of (state, duration). parameters[0] is the state shown,
                            // parameters[1] the frame within the step and parameters[2] the step
                            // index, which must stay within the table.
                            animTable = new int[]
                            {
                            0, 12,
                            1, 6,
                            2, 6,
                            3, 6,
                            2, 6,
                            1, 6
                            };
                            // Each step lasts its duration plus one calls, because the frame must
                            // exceed the duration before the step changes. For example, the first
                            // step of this table holds for 13 calls and each 6-frame step holds
                            // for 7, making a 48-call loop.
                            state = mechanics.parameters[0];
                            frame = mechanics.parameters[1] + 1;
                            step = mechanics.parameters[2];
                            if (frame > animTable[step * 2 + 1])
                            {
                                frame = 0;
                                // The step wraps by the number of pairs, and the state switches on
                                // the same call that the frame resets to 0.
                                step = (step + 1) % (animTable.Length / 2);
                                state = animTable[step * 2 + 0];
                            }
                            mechanics.parameters[0] = state;
                            mechanics.parameters[1] = frame;
                            mechanics.parameters[2] = step;
                            break;
                        }
                    case 252:
                        {
                            // Same stepping as kind 251, with a four-step loop of 7 calls per
                            // step.
                            animTable = new int[]
                            {
                            1, 6,
                            2, 6,
                            3, 6,
                            2, 6
                            };
                            state = mechanics.parameters[0];
                            frame = mechanics.parameters[1] + 1;
                            step = mechanics.parameters[2];
                            if (frame > animTable[step * 2 + 1])
                            {
                                frame = 0;
                                step = (step + 1) % (animTable.Length / 2);
                                state = animTable[step * 2 + 0];
                            }
                            mechanics.parameters[0] = state;
                            mechanics.parameters[1] = frame;
                            mechanics.parameters[2] = step;
                            break;
                        }
                    case 253:
                        {
                            // Same stepping as kind 251 over a different four-step table.
                            animTable = new int[]
                            {
                            3, 6,
                            4, 6,
                            5, 6,
                            4, 6
                            };
                            state = mechanics.parameters[0];
                            frame = mechanics.parameters[1] + 1;
                            step = mechanics.parameters[2];
                            if (frame > animTable[step * 2 + 1])
                            {
                                frame = 0;
                                step = (step + 1) % (animTable.Length / 2);
                                state = animTable[step * 2 + 0];
                            }
                            mechanics.parameters[0] = state;
                            mechanics.parameters[1] = frame;
                            mechanics.parameters[2] = step;
                            break;
                        }
                    case 400:
                    case 401:
                        // Plain call counter with no bound.
                        mechanics.parameters[1] += 1;
                        break;
                    case 1600:
                        // Works only while parameters[0] is 0 and parameters[6] is nonzero.
                        // parameters[7] counts calls.
                        if (mechanics.parameters[0] == 0 && mechanics.parameters[6] != 0)
                        {
                            mechanics.parameters[7]++;
                            if (mechanics.parameters[7] >= 30)
                            {
                                mechanics.parameters[7] = 0;
                                if (mechanics.parameters[6] < 0)
                                {
                                    // A negative parameters[6] toggles parameters[5] between 0 and
                                    // 1 every 30 calls.
                                    mechanics.parameters[5] = (mechanics.parameters[5] + 1) & 1;
                                }
                                else
                                {
                                    // A positive parameters[6] sets parameters[5] to 1 after the
                                    // first 30 calls, and it stays 1.
                                    mechanics.parameters[5] = 1;
                                }
                            }
                        }
                        break;
                    case 1500:
                        // parameters[0] == 1 moves the object. 2 stops it.
                        if (mechanics.parameters[0] == 1)
                        {
                            // paraf[0] is the vertical speed and grows by parameters[3] per unit
                            // of time. parameters[1] is a fixed horizontal speed.
                            mechanics.paraf[0] += mechanics.parameters[3] * sFixedTime;
                            mechanics.topLeft.x += mechanics.parameters[1] * sFixedTime;
                            mechanics.topRight.x += mechanics.parameters[1] * sFixedTime;
                            mechanics.topLeft.y += mechanics.paraf[0] * sFixedTime;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            // With parameters[4] == 1, paraf[1] is a countdown in frames at 60 per
                            // unit of time.
                            if (mechanics.parameters[4] == 1)
                            {
                                mechanics.paraf[1] -= 60.0f * sFixedTime;
                                if (mechanics.paraf[1] <= 0.0f)
                                {
                                    // When the countdown ends, the corners shift so that topLeft.x
                                    // is 0 and topRight.x equals the width, and the object stops.
                                    mechanics.topRight.x = mechanics.topRight.x - mechanics.topLeft.x;
                                    mechanics.topLeft.x = 0.0f;
                                    mechanics.parameters[0] = 2;
                                }
                            }
                        }
                        break;
                    case 1501:
                        // Runs while parameters[9] is 1. paraf[0] is a frame clock at 60 per unit
                        // of time.
                        if (mechanics.parameters[9] == 1)
                        {
                            mechanics.paraf[0] += sFixedTime * 60.0f;
                            // Half a cycle takes parameters[8] frames.
                            angle = mechanics.paraf[0] * 3.1415927f / mechanics.parameters[8];
                            float sinValue = Mathf.Sin(angle);
                            float cosValue = Mathf.Cos(angle);
                            // The offset is sin × (parameters[4], parameters[5]) plus cos ×
                            // (parameters[6], parameters[7]). At time 0 it equals the second
                            // vector, and after parameters[8] / 2 frames it equals the first. The
                            // path is an ellipse spanned by the two vectors.
                            offsetX = sinValue * mechanics.parameters[4] + cosValue * mechanics.parameters[6];
                            offsetY = sinValue * mechanics.parameters[5] + cosValue * mechanics.parameters[7];
                            // Corners are rebuilt from the base corners in parameters[0] to
                            // parameters[3] on every call.
                            mechanics.topLeft.x = mechanics.parameters[0] + offsetX;
                            mechanics.topLeft.y = mechanics.parameters[1] + offsetY;
                            mechanics.topRight.x = mechanics.parameters[2] + offsetX;
                            mechanics.topRight.y = mechanics.parameters[3] + offsetY;
                        }
                        break;
                    case 1502:
                    case 1503:
                        // A negative parameters[1] starts the sequence. It keeps counting down on
                        // every call, so −parameters[1] runs 1, 2, 3 and so on.
                        if (mechanics.parameters[1] < 0)
                        {
                            // paraf[0] is a shake countdown in frames. While it is at 0 or above,
                            // the object jitters as in kinds 2 and 3.
                            mechanics.paraf[0] -= sFixedTime * 60.0f;
                            if (mechanics.paraf[0] < 0.0f)
                            {
                                // After the shake, the object falls with speed paraf[1] decreasing
                                // by 1569.6 per unit of time.
                                mechanics.paraf[1] += -1569.6f * sFixedTime;
                                float fallY = mechanics.paraf[1] * sFixedTime;
                                mechanics.topLeft.y += fallY;
                                mechanics.topRight.y += fallY;
                                // x is reset to the corners saved in paraf[2] and paraf[3], which
                                // removes whatever offset the shake left.
                                mechanics.topLeft.x = mechanics.paraf[2];
                                mechanics.topRight.x = mechanics.paraf[3];
                            }
                            else
                            {
                                // Same jitter offsets as kinds 2 and 3: −4, +4, +12 and −12, with
                                // the sound at counts 1, 6, 11 and so on.
                                int shake = -mechanics.parameters[1];
                                if (shake % 5 == 1)
                                {
                                    AudioManager.SeOut(SeDataIndex.SE_BRIDGE);
                                }
                                shake = (shake & 3) * 8 - 12;
                                mechanics.topLeft.x += shake;
                                mechanics.topRight.x += shake;
                            }
                            mechanics.parameters[1]--;
                        }
                        break;
                    case 1506:
                        {
                            // parameters[1] is the list index of the base mechanic. A negative
                            // value turns this off.
                            int baseIndex = mechanics.parameters[1];
                            if (baseIndex >= 0)
                            {
                                Mechanics baseMechanics = this.mechanics[baseIndex];
                                // The reference point is the base's top-left minus the offset
                                // stored in paraf[0] and paraf[1].
                                float baseX = baseMechanics.topLeft.x - mechanics.paraf[0];
                                float baseY = baseMechanics.topLeft.y - mechanics.paraf[1];
                                // Up to seven followers, whose indices are in parameters[2] to
                                // parameters[8] and whose offsets are in paraf[2d] and paraf[2d +
                                // 1]. The first negative index ends the list.
                                for (int d = 1; d < 8; d++)
                                {
                                    int linkedIndex = mechanics.parameters[d + 1];
                                    if (linkedIndex < 0)
                                    {
                                        break;
                                    }
                                    Mechanics linked = this.mechanics[linkedIndex];
                                    // A kind-101 follower whose parameters[1] is nonzero is
                                    // released through isConstrained instead of moved.
                                    if (linked.mechanicsId == 101 && linked.parameters[1] != 0)
                                    {
                                        linked.isConstrained = false;
                                    }
                                    else
                                    {
                                        // The follower's top-left is placed at the reference point
                                        // plus its own offset.
                                        float linkedX = baseX + mechanics.paraf[d * 2 + 0];
                                        float linkedY = baseY + mechanics.paraf[d * 2 + 1];
                                        // topRight is shifted before topLeft is overwritten so
                                        // that the old top-left gives the size. For example,
                                        // corners (100, 50) and (160, 50) moved to (130, 70) give
                                        // a top-right of (190, 70).
                                        linked.topRight.x = linked.topRight.x - linked.topLeft.x + linkedX;
                                        linked.topRight.y = linked.topRight.y - linked.topLeft.y + linkedY;
                                        linked.topLeft.x = linkedX;
                                        linked.topLeft.y = linkedY;
                                    }
                                }
                            }
                            break;
                        }
                    case 1508:
                    case 175:
                        // parameters[0] == 1 is the rolling state. The sign convention is the
                        // reverse of kind 8: positive paraf[1] raises y.
                        if (mechanics.parameters[0] == 1)
                        {
                            // paraf[3] is a lifetime in frames. When it runs out, parameters[0]
                            // becomes 2, but this call still finishes the step.
                            mechanics.paraf[3] -= sFixedTime*60.0f;
                            if (mechanics.paraf[3] < 0.0f)
                            {
                                mechanics.parameters[0] = 2;
                            }

                            // paraf[0] is the horizontal speed and grows by parameters[3] per unit
                            // of time.
                            mechanics.paraf[0] += mechanics.parameters[3]*sFixedTime;

                            // The vertical speed takes the extra acceleration parameters[4] plus a
                            // fixed −156.96 per unit of time.
                            mechanics.paraf[1] += mechanics.parameters[4]*sFixedTime;

                            mechanics.paraf[1] += -156.96f*sFixedTime;

                            // panel is the radius, half of parameters[9]. posX and posY are the
                            // centre.
                            float panel = (float)mechanics.parameters[9] * 0.5f;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - panel;
                            // The contact tolerance grows while falling. For example, a drop of 5
                            // this step makes it 35.
                            float landRange = 30.0f - mechanics.paraf[1] * sFixedTime;
                            int checkOffset = 20;

                            // Probe 20 above the centre. A result above 10000 leads to a retry 40
                            // above.
                            offsetY = GetDistance(posX, posY + checkOffset, false);
                            if (offsetY > 10000.0f)
                            {
                                checkOffset = 40;
                                offsetY = GetDistance(posX, posY + checkOffset, false);
                            }
                            // For kind 175 with its centre below 10, the distance is replaced by
                            // the probe offset itself, 20 or 40. The landing branch then keeps y
                            // where it is, so the rock is treated as grounded at its current
                            // height whenever the offset fits within the tolerance.
                            if (mechanics.mechanicsId == 175 && posY < 10.0f)
                            {
                                offsetY = posY + checkOffset - mechanics.topLeft.y + panel;
                            }
                            if (offsetY >= 0.0f && offsetY <= landRange)
                            {
                                // On contact, y is placed so that the probe touches the ground,
                                // and the slope angle is read at the new centre.
                                mechanics.topLeft.y = posY + (float)checkOffset - offsetY + panel;
                                posY = mechanics.topLeft.y - panel;
                                angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                // Bit 0 of parameters[10] marks ground contact on the previous
                                // step. It is set here and cleared in the air branch, so only the
                                // first step of each contact applies the impact response.
                                if ((mechanics.parameters[10] & 1) == 0)
                                {
                                    mechanics.parameters[10] |= 1;
                                    // The normal is the slope angle plus 90 degrees. dot is the
                                    // speed into the surface, so adding dot × normal removes the
                                    // normal part (slide), and adding it twice mirrors the speed
                                    // (reflect).
                                    float normalX = Mathf.Cos(angle + 1.5707964f);
                                    float normalY = Mathf.Sin(angle + 1.5707964f);
                                    float dot = -(mechanics.paraf[0] * normalX + mechanics.paraf[1] * normalY);
                                    float slideX = mechanics.paraf[0] + dot * normalX;
                                    float slideY = mechanics.paraf[1] + dot * normalY;
                                    float reflectY = mechanics.paraf[1] + 2f * dot * normalY;
                                    // parameters[11] allows the impact response only on the first
                                    // two contacts. Later landings keep their speed as it is.
                                    if (mechanics.parameters[11] < 2) {
                                        mechanics.parameters[11]++;
                                        if (mechanics.paraf[1] < 0f) {
                                            // For a falling rock whose reflected speed points up,
                                            // the horizontal speed becomes the slide value and the
                                            // vertical speed is reversed and scaled by
                                            // parameters[7] percent. On flat ground with speed
                                            // (200, −300) and parameters[7] = 50, the result is
                                            // (200, 150).
                                            if (reflectY > 0f) {
                                                mechanics.paraf[0] = slideX;
                                                // A reflected speed that still points down keeps the
                                                // slide speed along the surface.
                                                mechanics.paraf[1] *= (float)mechanics.parameters[7] * -0.01f;
                                            } else {
                                                mechanics.paraf[0] = slideX;
                                                mechanics.paraf[1] = slideY;
                                            }
                                            offsetX = mechanics.paraf[0] * sFixedTime;
                                        }
                                    }
                                } else {
                                    // On continued contact, the horizontal speed is pulled
                                    // downhill by 156.8 × sin(slope), and the vertical speed is
                                    // held at 0.
                                    mechanics.paraf[0] -= 156.8f * Mathf.Sin(angle) * sFixedTime;
                                    mechanics.paraf[1] = 0f;
                                }

                                float wallY = posY;
                                // Moving right, a wall from GetWall between the centre and the
                                // leading edge that is nearer than the edge cancels the move.
                                if (offsetX > 0f)
                                {
                                    float frontX = posX + offsetX + panel;
                                    float wallX = GetWall(posX, frontX, posY, wallY, MainGame.IsTankMode);
                                    if (wallX < frontX)
                                    {
                                        offsetX = 0f;
                                    }
                                }
                                else if (offsetX < 0f)
                                {
                                    // Moving left, GetRightWallForRock is searched from the
                                    // trailing edge back to the centre, and a result left of the
                                    // centre cancels the move.
                                    float backX = posX + offsetX - panel;
                                    float wallX = GetRightWallForRock(backX, posX, posY, wallY);
                                    if (wallX < posX)
                                    {
                                        offsetX = 0f;
                                    }
                                }
                                posX += offsetX;
                                // The height at the new position is applied only if it lifts the
                                // rock, as in kind 8.
                                offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - panel + panel * Mathf.Cos(angle);
                                if (offsetY > posY)
                                {
                                    mechanics.topLeft.y = offsetY + panel;
                                }
                                // Spin speed in radians per unit of time is −distance / time /
                                // radius. In the air this value is not updated, so the rock keeps
                                // spinning at its last ground rate.
                                mechanics.paraf[2] = -offsetX / sFixedTime / panel;

                            }
                            else
                            {
                                // & −2 clears only bit 0, which marks the rock as airborne while
                                // leaving the other flag bits.
                                mechanics.parameters[10] &= -2;
                                float wallY = posY;
                                if (offsetX > 0f)
                                {
                                    float frontX = posX + offsetX + panel;
                                    float wallX = GetWall(posX, frontX, posY, wallY, MainGame.IsTankMode);
                                    if (wallX < frontX)
                                    {
                                        offsetX = 0f;
                                    }
                                }
                                else if (offsetX < 0f)
                                {
                                    float backX = posX + offsetX - panel;
                                    float wallX = GetRightWallForRock(backX, posX, posY, wallY);
                                    if (wallX < posX)
                                    {
                                        offsetX = 0f;
                                    }
                                }
                                // While airborne, the same wall checks can cancel the horizontal
                                // move, and y follows the vertical speed.
                                mechanics.topLeft.y += mechanics.paraf[1] * sFixedTime;
                            }
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            // 57.295776 converts radians to degrees. For example, a spin of −12
                            // for 1/60 gives about −11.46 degrees.
                            mechanics.angle += mechanics.paraf[2] * sFixedTime * 57.295776f;
                            if (mechanics.topLeft.y < -100000.0f)
                            {
                                mechanics.topLeft.y = -100000.0f;
                                mechanics.topRight.y = -100000.0f;
                            }
                        }
                        break;
                    case 1509:
                        // With parameters[2] == 1, the same frame countdown as kind 1500 runs on
                        // paraf[0] and ends with the corners shifted to x = 0 and parameters[0] =
                        // 2.
                        if (mechanics.parameters[0] == 1 && mechanics.parameters[2] == 1)
                        {
                            mechanics.paraf[0] -= 60.0f*sFixedTime;
                            if (mechanics.paraf[0] <= 0.0f)
                            {
                                mechanics.topRight.x = mechanics.topRight.x - mechanics.topLeft.x;
                                mechanics.topLeft.x = 0.0f;
                                mechanics.parameters[0] = 2;
                            }
                        }
                        // Up to two linked indices, in parameters[4] and parameters[5]. The first
                        // negative one ends the scan.
                        for (int k = 0; k < 2; k++)
                        {
                            int linkedIndex = mechanics.parameters[k + 4];
                            if (linkedIndex < 0)
                            {
                                break;
                            }
                            Mechanics linked = this.mechanics[linkedIndex];
                            if (linked.mechanicsId == 1512)
                            {
                                // While this mechanic is in state 1, a negative parameters[1] on a
                                // kind-1512 link is reset to 0. In any other state, a link at 0 or
                                // above is set to −1.
                                if (mechanics.parameters[0] == 1)
                                {
                                    if (linked.parameters[1] < 0)
                                    {
                                        linked.parameters[1] = 0;
                                    }
                                }
                                else if (linked.parameters[1] >= 0)
                                {
                                    linked.parameters[1] = -1;
                                }
                            }
                        }
                        break;
                    case 2000:
                        // Runs while parameters[9] is 1. parameters[3] is a start delay that
                        // counts down to 0.
                        if (mechanics.parameters[9] == 1)
                        {
                            if (mechanics.parameters[3] > 0)
                            {
                                mechanics.parameters[3]--;
                            }
                            // parameters[6] must be 1 to move. parameters[4] is 0 while dropping
                            // and 1 once stuck.
                            if (mechanics.parameters[3] <= 0 && mechanics.parameters[6] == 1)
                            {
                                if (mechanics.parameters[4] == 0)
                                {
                                    // parameters[2] is the drop speed in hundredths and grows by
                                    // parameters[1] per call. For example, with parameters[1] =
                                    // 50, y drops 0.5, then 1.0, then 1.5.
                                    mechanics.parameters[2] += mechanics.parameters[1];
                                    // parameters[8] keeps the integer part of y before this step's
                                    // drop, for the layer comparison and the stick position below.
                                    mechanics.parameters[8] = (int)mechanics.topLeft.y;
                                    mechanics.topLeft.y -= (float)mechanics.parameters[2] / 100.0f;
                                    mechanics.topRight.y = mechanics.topLeft.y;
                                    // The falling sound plays once, when the speed first exceeds 4
                                    // hundredths, and the parameters[10] latch blocks any repeat.
                                    if (mechanics.parameters[10] == 0 && Mathf.Abs(mechanics.parameters[2]) > 4)
                                    {
                                        mechanics.parameters[10] = 1;
                                        AudioManager.SeOut(SeDataIndex.SE_MECHA_FALLDOWN);
                                    }
                                }
                                // All probes are taken at x + 99.9.
                                posX = mechanics.topLeft.x + 99.9f;
                                posY = mechanics.topLeft.y;
                                if (mechanics.parameters[4] == 0)
                                {
                                    GetDistance(posX, posY + 125.0f, false);
                                    GetHeightLayer(useLayer, posX, posY + 125.0f, false, false);
                                    GetDistance(posX, mechanics.parameters[8] + 125, false);
                                    // A height is sampled at the previous position. Only a result
                                    // above −10000 leads to the layer comparison.
                                    float prevHeight = GetHeightLayer(useLayer, posX, mechanics.parameters[8] + 125, false, false);
                                    if (prevHeight > -10000.0f)
                                    {
                                        // useLayer is read straight after each GetDistance call,
                                        // once for the current position and once for the previous
                                        // one.
                                        GetDistance(posX, posY + 125.0f, false);
                                        int currentLayer = useLayer;
                                        GetDistance(posX, mechanics.parameters[8] + 125, false);
                                        int prevLayer = useLayer;
                                        // A layer change between the previous and current
                                        // positions makes it stick: speeds are zeroed and it
                                        // switches to state 1.
                                        if (currentLayer != prevLayer)
                                        {
                                            AudioManager.SeOut(SeDataIndex.SE_MECHA_ICICLE_STICKIN);
                                            mechanics.parameters[1] = 0;
                                            mechanics.parameters[2] = 0;
                                            mechanics.parameters[4] = 1;
                                            // parameters[2] is 0 here, so y becomes exactly the
                                            // integer-truncated height from before this step's
                                            // drop.
                                            mechanics.topLeft.y = mechanics.topRight.y = mechanics.parameters[8] + mechanics.parameters[2] / 100.0f * 0.5f;
                                        }
                                    }
                                }
                                else if (mechanics.parameters[4] == 1)
                                {
                                    // When stuck, y is adjusted so that posY + 150 minus the
                                    // sampled height comes out at 25. For example, a gap of 40
                                    // lowers y by 15, and a gap of 10 raises it by 15.
                                    GetDistance(posX, posY + 150f, false);
                                    offsetY = GetHeightLayer(useLayer, posX, posY + 150f, false, false);
                                    offsetY = posY + 150f - offsetY;
                                    if (offsetY < 25.0f)
                                    {
                                        mechanics.topLeft.y = (mechanics.topRight.y = mechanics.topLeft.y + (25.0f - offsetY));
                                    }
                                    else if (offsetY > 25.0f)
                                    {
                                        mechanics.topLeft.y = (mechanics.topRight.y = mechanics.topLeft.y - (offsetY - 25.0f));
                                    }
                                }
                            }
                        }
                        break;
                    case 2001:
                        // Only the first kind-2001 mechanic that sees the flag set clears it. If
                        // the flag was set when the pass reached the first such mechanic, the
                        // on-ice and jump flags are kept. Otherwise, every kind-2001 mechanic
                        // clears them.
                        if (GetIsIceSheetFlag())
                        {
                            SetIsIceSheetFlag(false);
                            iceSheetHandled = true;
                        }
                        else if (!iceSheetHandled)
                        {
                            SetOnIceSheetFlag(false);
                            SetOnIceSheetJumpFlag(false);
                        }
                        break;
                    case 2002:
                        // Runs while parameters[13] and parameters[0] are both 1. parameters[11]
                        // is a delay before the steps start.
                        if (mechanics.parameters[13] == 1 && mechanics.parameters[0] == 1)
                        {
                            if (mechanics.parameters[11] > 0)
                            {
                                mechanics.parameters[11]--;
                            }
                            // Moves in parameters[7] equal steps, counted by parameters[10].
                            // parameters[12] is set to 1 once stepping starts.
                            if (mechanics.parameters[11] <= 0 && mechanics.parameters[10] < mechanics.parameters[7])
                            {
                                mechanics.parameters[10]++;
                                mechanics.parameters[12] = 1;
                                // The width is kept while the left corner moves.
                                offsetX = mechanics.topRight.x - mechanics.topLeft.x;
                                // The totals in parameters[8] and parameters[9] are in tenths and
                                // are split by integer division. For example, 1000 over 3 steps
                                // gives 333 per step, so x advances 33.3 per step and 99.9 in all.
                                mechanics.parameters[5] += mechanics.parameters[8] / mechanics.parameters[7];
                                mechanics.topLeft.x += (float)(mechanics.parameters[8] / mechanics.parameters[7]) / 10.0f;
                                mechanics.topRight.x = mechanics.topLeft.x + offsetX;
                                mechanics.parameters[6] += mechanics.parameters[9] / mechanics.parameters[7];
                                mechanics.topLeft.y += (float)(mechanics.parameters[9] / mechanics.parameters[7]) / 10.0f;
                                mechanics.topRight.y = mechanics.topLeft.y;
                                // paraf[0] to paraf[3] get the moved corners with parameters[1]
                                // subtracted from each y.
                                mechanics.paraf[0] = mechanics.topLeft.x;
                                mechanics.paraf[1] = mechanics.topLeft.y - mechanics.parameters[1];
                                mechanics.paraf[2] = mechanics.topRight.x;
                                mechanics.paraf[3] = mechanics.topRight.y - mechanics.parameters[1];
                            }
                        }
                        break;
                    case 2003:
                    case 2004:
                        {
                            // Same rolling, launch and fall steps as kind 8, gated by
                            // parameters[8] == 1. There is no floor at −100000.
                            if (mechanics.parameters[8] == 1 && mechanics.parameters[0] > 0)
                            {
                                mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                                float moveX = mechanics.paraf[0] * sFixedTime;
                                float centerX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                                float centerY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                                float distance = GetDistance(centerX, centerY + 25.0f, false);
                                if (mechanics.parameters[0] >= 2)
                                {
                                    if (mechanics.parameters[0] == 2)
                                    {
                                        mechanics.paraf[1] = -2500.0f;
                                        mechanics.parameters[0] = 3;
                                    }
                                    mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                    mechanics.paraf[1] += 7347.0f * sFixedTime;
                                    moveX = 1000.0f * sFixedTime;
                                }
                                else if (distance >= 0.0f && distance <= 30.0f + mechanics.paraf[1] * sFixedTime)
                                {
                                    mechanics.topLeft.y = centerY + 25.0f - distance + mechanics.parameters[3] * 0.5f;
                                    centerY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                                    mechanics.paraf[1] = 0.0f;
                                    angle = GetAngleLayer(useLayer, centerX, centerY) * 0.017453292f;
                                    moveX *= Mathf.Cos(angle);
                                    centerX += moveX + (float)mechanics.parameters[3] * Mathf.Sin(angle) * 0.5f;
                                    distance = GetHeightLayer(useLayer, centerX, centerY, false, false) - (float)mechanics.parameters[3] * 0.5f + (float)mechanics.parameters[3] * 0.5f * Mathf.Cos(angle);
                                    if (distance > centerY)
                                    {
                                        mechanics.topLeft.y = distance + (float)mechanics.parameters[3] * 0.5f;
                                    }
                                }
                                else
                                {
                                    mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                    mechanics.paraf[1] += 7347.0f * sFixedTime;
                                }
                                mechanics.topLeft.x += moveX;
                                mechanics.topRight.x += moveX;
                                mechanics.topRight.y = mechanics.topLeft.y;
                                mechanics.angle -= moveX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                            }
                            break;
                        }
                    case 2005:
                        // Bouncing ball. Ground contact does not snap y. It sets an upward speed
                        // that the air branch then applies.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                            offsetY = GetDistance(posX, posY + 25.0f, false);
                            // The tolerance grows with this step's fall, as in kind 8.
                            if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                float value = GetAngleLayer(useLayer, mechanics.topLeft.x, mechanics.topLeft.y);
                                // The launch speed is parameters[7] × (1 − sin(slope)), made
                                // negative so that y rises. On flat ground it is the full
                                // parameters[7]. The slope is read at the top-left corner, not the
                                // centre.
                                mechanics.paraf[1] = (float)mechanics.parameters[7] * (1.0f - Mathf.Sin(0.017453292f * value));
                                mechanics.paraf[1] *= -1.0f;
                            }
                            else
                            {
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                // The acceleration is 7347 per unit of time scaled by
                                // parameters[8] / 1000. For example, parameters[8] = 500 gives
                                // 3673.5.
                                mechanics.paraf[1] += 7347.0f * sFixedTime * ((float)mechanics.parameters[8] / 1000.0f);
                            }
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                        }
                        break;
                    case 2006:
                        // Hopping walker, active when parameters[14] is 1 and parameters[0] is
                        // positive. parameters[12] is 1 while airborne, and parameters[11] is the
                        // cooldown between hops.
                        if (mechanics.parameters[14] == 1 && mechanics.parameters[0] > 0)
                        {
                            // The cooldown runs down only while the walker is on the ground.
                            if (mechanics.parameters[12] == 0 && mechanics.parameters[11] > 0)
                            {
                                mechanics.parameters[11]--;
                            }
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = mechanics.topLeft.x;
                            posY = mechanics.topLeft.y;
                            // Ground is probed directly at the top-left corner, with a tolerance
                            // of 5 plus this step's fall.
                            offsetY = GetDistance(posX, posY, false);
                            if (mechanics.parameters[0] >= 2)
                            {
                                if (mechanics.parameters[0] == 2)
                                {
                                    mechanics.paraf[1] = -2500.0f;
                                    mechanics.parameters[0] = 3;
                                }
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                offsetX = 1000.0f * sFixedTime;
                            }
                            else if (offsetY >= 0.0f && offsetY <= 5.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                // Hop start: the cooldown is reset to parameters[10], the
                                // horizontal speed is set to parameters[9] and the vertical speed
                                // to −parameters[8]. The walker leaves the contact test on the
                                // next step only if parameters[8] × sFixedTime exceeds 5. For
                                // example, 600 at 1/60 makes the tolerance −5.
                                if (mechanics.parameters[12] == 0 && mechanics.parameters[11] <= 0)
                                {
                                    AudioManager.SeOut(SeDataIndex.SE_MECHA_KOBITO_STOMP);
                                    mechanics.parameters[11] = mechanics.parameters[10];
                                    mechanics.parameters[12] = 1;
                                    mechanics.parameters[13] = 1;
                                    mechanics.paraf[0] = mechanics.parameters[9];
                                    mechanics.paraf[1] = mechanics.parameters[8];
                                    mechanics.paraf[1] *= -1.0f;
                                }
                                else if (mechanics.parameters[12] == 1)
                                {
                                    // Landing: speeds and this step's move are zeroed, and y is
                                    // set 1 above the ground height.
                                    posX = mechanics.topLeft.x;
                                    posY = mechanics.topLeft.y;
                                    mechanics.parameters[12] = 0;
                                    mechanics.parameters[13] = 0;
                                    mechanics.paraf[0] = 0.0f;
                                    offsetX = 0.0f;
                                    mechanics.paraf[1] = 0.0f;
                                    offsetY = GetHeightLayer(useLayer, posX, posY, false, false);
                                    mechanics.topLeft.y = offsetY + 1.0f;
                                }
                            }
                            else
                            {
                                // In the air, parameters[13] becomes 2 while |paraf[1]| is below
                                // 1000, and 3 once the fall speed reaches 1000 or more.
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                if (mechanics.paraf[1] > -1000.0f && 1000.0f > mechanics.paraf[1])
                                {
                                    mechanics.parameters[13] = 2;
                                }
                                else if (mechanics.paraf[1] > 0.0f)
                                {
                                    mechanics.parameters[13] = 3;
                                }
                            }
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                        }
                        break;
                    case 2007:
                        // Runs while parameters[8] and parameters[0] are both 1, after the delay
                        // in parameters[1] has run out.
                        if (mechanics.parameters[8] == 1 && mechanics.parameters[0] == 1)
                        {
                            if (mechanics.parameters[1] > 0)
                            {
                                mechanics.parameters[1]--;
                            }
                            if (mechanics.parameters[1] <= 0)
                            {
                                // parameters[6] counts 0 to 3, and each wrap advances
                                // parameters[5] through 0 to 3. parameters[5] therefore changes
                                // every fourth call.
                                mechanics.parameters[6]++;
                                if (mechanics.parameters[6] > 3)
                                {
                                    mechanics.parameters[6] = 0;
                                    mechanics.parameters[5]++;
                                    if (mechanics.parameters[5] > 3)
                                    {
                                        mechanics.parameters[5] = 0;
                                    }
                                }
                                // parameters[7] == 1 is flight. Any of the three hit tests below
                                // sets it to 2, which stops the motion on later calls.
                                if (mechanics.parameters[7] == 1)
                                {
                                    // The tip is 100 along the heading plus 180 degrees
                                    // horizontally. Vertically it uses sin(p2 + 90°), which equals
                                    // cos(p2), times 40.
                                    float tipX = mechanics.topLeft.x + Mathf.Cos(0.017453292f * (float)(mechanics.parameters[2] + 180)) * 100f;
                                    float tipY = mechanics.topLeft.y + Mathf.Sin(0.017453292f * (float)(mechanics.parameters[2] + 180 - 90)) * 40f;
                                    // A ground distance below 50 at the tip counts as a hit.
                                    float hitValue = GetDistance(tipX, tipY, false);
                                    if (hitValue < 50.0f)
                                    {
                                        mechanics.parameters[7] = 2;
                                    }
                                    // The ceiling counts as a hit only while the heading is
                                    // between 0 and −90 degrees and the tip is within 50 below it
                                    // or past it.
                                    hitValue = GetCeiling(tipX, tipY);
                                    if (tipY >= hitValue - 50.0f && hitValue < tipY + 999.0f && mechanics.parameters[2] < 0 && mechanics.parameters[2] > -90)
                                    {
                                        mechanics.parameters[7] = 2;
                                    }
                                    // A wall from GetRightWall that lies between the two corners
                                    // counts as a hit.
                                    hitValue = GetRightWall(mechanics.topRight.x - 100.0f, mechanics.topLeft.x, mechanics.topLeft.y, mechanics.topLeft.y + 1.0f);
                                    if (hitValue > mechanics.topRight.x && hitValue < mechanics.topLeft.x)
                                    {
                                        mechanics.parameters[7] = 2;
                                    }
                                    // The vertical speed grows by 7347 × 0.05 × parameters[4] /
                                    // 100 per unit of time. For example, parameters[4] = 100 gives
                                    // 367.35.
                                    mechanics.paraf[1] += 7347.0f * sFixedTime * (0.05f * ((float)mechanics.parameters[4] * 0.01f));
                                    float value2 = mechanics.paraf[0];
                                    float value3 = mechanics.paraf[1];
                                    // The heading is atan of vertical over horizontal speed,
                                    // truncated to whole degrees. A zero horizontal speed gives an
                                    // infinite ratio in float and ±90 degrees, not an exception.
                                    mechanics.parameters[2] = (int)(Mathf.Atan(value3 / value2) * 180.0f / 3.1415927f);
                                    mechanics.topLeft.x -= mechanics.paraf[0] * sFixedTime;
                                    mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                    // topRight is rebuilt 150 from topLeft along the heading plus
                                    // 180 degrees, so the two corners form a line along the path.
                                    mechanics.topRight.x = mechanics.topLeft.x + Mathf.Cos(0.017453292f * (float)(mechanics.parameters[2] + 180)) * 150f;
                                    mechanics.topRight.y = mechanics.topLeft.y + Mathf.Sin(0.017453292f * (float)(mechanics.parameters[2] + 180)) * 150f;
                                }
                            }
                        }
                        break;
                    case 2008:
                        // parameters[5] steps 1, 2, 3. At 3, parameters[12] drops by 10 per call
                        // until it reaches 0.
                        if (mechanics.parameters[0] == 1)
                        {
                            if (mechanics.parameters[5] == 1 || mechanics.parameters[5] == 2)
                            {
                                mechanics.parameters[5]++;
                            }
                            else if (mechanics.parameters[5] == 3 && mechanics.parameters[12] > 0)
                            {
                                mechanics.parameters[12] -= 10;
                                if (mechanics.parameters[12] < 0)
                                {
                                    mechanics.parameters[12] = 0;
                                }
                            }
                            // Angles are kept in tenths of a degree and wrap at 3600. The value
                            // before the increment is used, so the first call uses the starting
                            // angle.
                            angle = (float)mechanics.parameters[10] / 10.0f * 3.1415927f / 180f;
                            mechanics.parameters[10] += mechanics.parameters[3];
                            mechanics.parameters[10] %= 3600;
                            // x follows cos(angle) × parameters[1] around the bases in
                            // parameters[6] and parameters[8]. For example, parameters[3] = 30
                            // gives one full turn every 120 calls.
                            offsetX = Mathf.Cos(angle) * (float)mechanics.parameters[1];
                            mechanics.topLeft.x = mechanics.parameters[6] + offsetX;
                            mechanics.topRight.x = mechanics.parameters[8] + offsetX;
                            // y follows its own angle in parameters[11], at rate parameters[4] and
                            // amplitude parameters[2], around the bases in parameters[7] and
                            // parameters[9], so the x and y cycles can differ.
                            angle = (float)mechanics.parameters[11] / 10.0f * 3.1415927f / 180f;
                            mechanics.parameters[11] += mechanics.parameters[4];
                            mechanics.parameters[11] %= 3600;
                            offsetY = Mathf.Sin(angle) * (float)mechanics.parameters[2];
                            mechanics.topLeft.y = mechanics.parameters[7] + offsetY;
                            mechanics.topRight.y = mechanics.parameters[9] + offsetY;
                        }
                        break;
                    case 2009:
                        // Kind 2009 has no step of its own. Kinds 4, 5, 2029, 2030, 2031, 2045,
                        // 2046 and 2047 detect it through IsMechanics.
                        break;
                    case 2010: // snowball
                        {
                            // Every snowball in range adds to the shared sound counter on each
                            // call, even before it starts rolling.
                            snowBallSoundTime++;
                            bool onGround = false;
                            // parameters[4] is the diameter in tenths and grows by parameters[5]
                            // per call up to 20000, a diameter of 2000.
                            if (mechanics.parameters[0] > 0)
                            {
                                mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                                mechanics.parameters[4] += mechanics.parameters[5];
                                if (mechanics.parameters[4] > 20000)
                                {
                                    mechanics.parameters[4] = 20000;
                                }
                                // topLeft.x is placed parameters[4] / 20 left of the current
                                // midpoint, because parameters[3] cancels out. topRight.x is then
                                // placed parameters[4] / 20 right of the midpoint of the old right
                                // edge and this new left edge.
                                mechanics.topLeft.x = (mechanics.topRight.x + mechanics.topLeft.x) * 0.5f - (float)mechanics.parameters[3] * 0.5f * (mechanics.parameters[4] / 10.0f / mechanics.parameters[3]);
                                mechanics.topRight.x = (mechanics.topRight.x + mechanics.topLeft.x) * 0.5f + (float)mechanics.parameters[3] * 0.5f * (mechanics.parameters[4] / 10.0f / mechanics.parameters[3]);
                                offsetX = mechanics.paraf[0] * sFixedTime;
                                posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                                // The rest follows kind 8, with parameters[4] / 10 as the diameter
                                // wherever kind 8 uses parameters[3].
                                posY = mechanics.topLeft.y - (float)mechanics.parameters[4] / 10.0f * 0.5f;
                                offsetY = GetDistance(posX, posY + 25.0f, false);
                                if (mechanics.parameters[0] >= 2)
                                {
                                    if (mechanics.parameters[0] == 2)
                                    {
                                        mechanics.paraf[1] = -2500.0f;
                                        mechanics.parameters[0] = 3;
                                    }
                                    mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                    mechanics.paraf[1] += 7347.0f * sFixedTime;
                                    offsetX = 1000.0f * sFixedTime;
                                }
                                else if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                                {
                                    mechanics.topLeft.y = posY + 25.0f - offsetY + (float)mechanics.parameters[4] / 10.0f * 0.5f;
                                    posY = mechanics.topLeft.y - (float)mechanics.parameters[4] / 10.0f * 0.5f;
                                    mechanics.paraf[1] = 0.0f;
                                    angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                    offsetX *= Mathf.Cos(angle);
                                    posX += offsetX + (float)mechanics.parameters[4] / 10.0f * Mathf.Sin(angle) * 0.5f;
                                    offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - (float)mechanics.parameters[4] / 10.0f * 0.5f + (float)mechanics.parameters[4] / 10.0f * 0.5f * Mathf.Cos(angle);
                                    if (offsetY > posY)
                                    {
                                        mechanics.topLeft.y = offsetY + (float)mechanics.parameters[4] / 10.0f * 0.5f;
                                    }
                                    // Marks the snowball as touching ground for the sound check
                                    // below.
                                    onGround = true;
                                }
                                else
                                {
                                    mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                    mechanics.paraf[1] += 7347.0f * sFixedTime;
                                }
                                mechanics.topLeft.x += offsetX;
                                mechanics.topRight.x += offsetX;
                                mechanics.topRight.y = mechanics.topLeft.y;
                                // Travelling π × diameter turns it 360 degrees, as in kind 8.
                                mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[4] / 10.0f);
                                if (mechanics.topLeft.y < -100000.0f)
                                {
                                    mechanics.topLeft.y = -100000.0f;
                                    mechanics.topRight.y = -100000.0f;
                                }
                            }

                            // The rolling sound starts only when the snowball is rolling, touching
                            // ground, within 800 of m_cameraX and the shared latch is clear. The
                            // latch then blocks every snowball until the counter at the top of
                            // this method clears it.
                            if (mechanics.parameters[0] > 0 && onGround && !isSnowBallSound)
                            {
                                if (mechanics.topLeft.x < m_cameraX + 800 && mechanics.topLeft.x > m_cameraX - 800)
                                {
                                    AudioManager.SeOut(SeDataIndex.SE_MECHA_SNOW_BALL_ROLLING);
                                    isSnowBallSound = true;
                                }
                            }

                            break;
                        }
                    case 2011: // crossinggate
                        // Runs while parameters[10] and parameters[0] are both 1. parameters[8] is
                        // the wait before each swing, and parameters[6] is the current angle in
                        // tenths of a degree.
                        if (mechanics.parameters[10] == 1 && mechanics.parameters[0] == 1)
                        {
                            if (mechanics.parameters[8] > 0)
                            {
                                mechanics.parameters[8]--;
                            }
                            if (mechanics.parameters[8] <= 0)
                            {
                                // parameters[7] == 1 swings toward parameters[3] at parameters[4]
                                // per call. parameters[7] == 2 swings toward parameters[2] at
                                // parameters[5] per call.
                                if (mechanics.parameters[7] == 1)
                                {
                                    // parameters[9] holds the number of calls left in the swing.
                                    // It is worked out only when it is 0, which covers the first
                                    // swing. Later swings get it at the moment of arrival below.
                                    if (mechanics.parameters[9] == 0)
                                    {
                                        // The four branches allow for passing through 0/3600. For
                                        // example, from 3000 to 600 at +50 gives (600 + 600) / 50
                                        // = 24 calls, and from 300 to 3300 at −50 gives (300 +
                                        // 300) / 50 = 12. Equal angles match no branch and arrive
                                        // on the next step.
                                        if (mechanics.parameters[3] > mechanics.parameters[6] && mechanics.parameters[4] > 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[3] - mechanics.parameters[6]) / mechanics.parameters[4];
                                        }
                                        else if (mechanics.parameters[3] > mechanics.parameters[6] && mechanics.parameters[4] < 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[6] + (3600 - mechanics.parameters[3])) / -mechanics.parameters[4];
                                        }
                                        else if (mechanics.parameters[3] < mechanics.parameters[6] && mechanics.parameters[4] > 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[3] + (3600 - mechanics.parameters[6])) / mechanics.parameters[4];
                                        }
                                        else if (mechanics.parameters[3] < mechanics.parameters[6] && mechanics.parameters[4] < 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[6] - mechanics.parameters[3]) / -mechanics.parameters[4];
                                        }
                                    }
                                    // parameters[6] is not wrapped while it moves, so it can pass
                                    // 3600. The snap to the target on arrival brings it back into
                                    // range.
                                    mechanics.parameters[6] += mechanics.parameters[4];
                                    mechanics.parameters[9]--;
                                    if (mechanics.parameters[9] <= 0)
                                    {
                                        AudioManager.SeOut(SeDataIndex.SE_MECHA_CROSSING_GATE_SWITCHING);
                                        mechanics.parameters[6] = mechanics.parameters[3];
                                        mechanics.parameters[7] = 2;
                                        mechanics.parameters[8] = mechanics.parameters[1];
                                        // On arrival, the direction flips, the wait is reloaded
                                        // from parameters[1] and the call count for the return
                                        // swing is worked out right away.
                                        if (mechanics.parameters[2] > mechanics.parameters[6] && mechanics.parameters[5] > 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[2] - mechanics.parameters[6]) / mechanics.parameters[5];
                                        }
                                        else if (mechanics.parameters[2] > mechanics.parameters[6] && mechanics.parameters[5] < 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[6] + (3600 - mechanics.parameters[2])) / -mechanics.parameters[5];
                                        }
                                        else if (mechanics.parameters[2] < mechanics.parameters[6] && mechanics.parameters[5] > 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[2] + (3600 - mechanics.parameters[6])) / mechanics.parameters[5];
                                        }
                                        else if (mechanics.parameters[2] < mechanics.parameters[6] && mechanics.parameters[5] < 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[6] - mechanics.parameters[2]) / -mechanics.parameters[5];
                                        }
                                    }
                                }
                                else if (mechanics.parameters[7] == 2)
                                {
                                    // The return swing uses the count prepared on arrival, then
                                    // prepares the next forward swing the same way.
                                    mechanics.parameters[6] += mechanics.parameters[5];
                                    mechanics.parameters[9]--;
                                    if (mechanics.parameters[9] <= 0)
                                    {
                                        AudioManager.SeOut(SeDataIndex.SE_MECHA_CROSSING_GATE_SWITCHING);
                                        mechanics.parameters[6] = mechanics.parameters[2];
                                        mechanics.parameters[7] = 1;
                                        mechanics.parameters[8] = mechanics.parameters[1];
                                        if (mechanics.parameters[3] > mechanics.parameters[6] && mechanics.parameters[4] > 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[3] - mechanics.parameters[6]) / mechanics.parameters[4];
                                        }
                                        else if (mechanics.parameters[3] > mechanics.parameters[6] && mechanics.parameters[4] < 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[6] + (3600 - mechanics.parameters[3])) / -mechanics.parameters[4];
                                        }
                                        else if (mechanics.parameters[3] < mechanics.parameters[6] && mechanics.parameters[4] > 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[3] + (3600 - mechanics.parameters[6])) / mechanics.parameters[4];
                                        }
                                        else if (mechanics.parameters[3] < mechanics.parameters[6] && mechanics.parameters[4] < 0)
                                        {
                                            mechanics.parameters[9] = (mechanics.parameters[6] - mechanics.parameters[3]) / -mechanics.parameters[4];
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case 2012:
                        if (mechanics.parameters[4] == 1 && mechanics.parameters[0] == 1)
                        {
                            // The angle in tenths advances by parameters[2] while parameters[4]
                            // and parameters[0] are both 1, and wraps once it reaches 3600.
                            mechanics.parameters[3] += mechanics.parameters[2];
                            if (mechanics.parameters[3] >= 3600)
                            {
                                mechanics.parameters[3] -= 3600;
                            }
                        }
                        break;
                    case 2013:
                        // Runs while parameters[5] is 1. On every call it reads the slope under
                        // the top-left corner into paraf[2] and snaps y to the ground height
                        // whenever that height is above −100000.
                        if (mechanics.parameters[5] == 1)
                        {
                            GetDistance(mechanics.topLeft.x, mechanics.topLeft.y, false);
                            mechanics.paraf[2] = GetAngleLayer(useLayer, mechanics.topLeft.x, mechanics.topLeft.y);
                            offsetY = GetHeightLayer(useLayer, mechanics.topLeft.x, mechanics.topLeft.y, false, false);
                            if (offsetY > -100000.0f)
                            {
                                mechanics.topLeft.y = offsetY;
                            }
                            if (mechanics.parameters[0] == 1)
                            {
                                // The whistle plays on the call where the delay goes from 1 to 0.
                                // A delay that starts at 0 never whistles.
                                if (mechanics.parameters[1] == 1)
                                {
                                    AudioManager.SeOut(SeDataIndex.SE_MECHA_STEAM_LOCOMOTIVE_WHISTLE);
                                }
                                if (mechanics.parameters[1] > 0)
                                {
                                    mechanics.parameters[1]--;
                                }
                                if (mechanics.parameters[1] <= 0)
                                {
                                    // After the delay, paraf[0] is the speed and grows by
                                    // parameters[3] per unit of time. The step is split along the
                                    // slope angle.
                                    mechanics.paraf[0] += mechanics.parameters[3] * sFixedTime;
                                    offsetX = mechanics.paraf[0] * sFixedTime;
                                    mechanics.topLeft.x += offsetX * Mathf.Cos(0.017453292f * mechanics.paraf[2]);
                                    mechanics.topRight.x += offsetX * Mathf.Cos(0.017453292f * mechanics.paraf[2]);
                                    mechanics.topLeft.y += offsetX * Mathf.Sin(0.017453292f * mechanics.paraf[2]);
                                    mechanics.topRight.y += offsetX * Mathf.Sin(0.017453292f * mechanics.paraf[2]);
                                    // The wheel angle in paraf[1] turns 360 degrees per 433.5398
                                    // units travelled and is wrapped back into 0 to 360.
                                    mechanics.paraf[1] -= offsetX * 360.0f / 433.5398f;
                                    if (mechanics.paraf[1] > 360.0f)
                                    {
                                        mechanics.paraf[1] -= 360.0f;
                                    }
                                    else if (mechanics.paraf[1] < 0.0f)
                                    {
                                        mechanics.paraf[1] += 360.0f;
                                    }
                                }
                            }
                        }
                        break;
                    case 2014:
                        if (mechanics.parameters[5] == 1)
                        {
                            GetDistance(mechanics.topLeft.x, mechanics.topLeft.y, false);
                            mechanics.paraf[1] = GetAngleLayer(useLayer, mechanics.topLeft.x, mechanics.topLeft.y);
                            offsetY = GetHeightLayer(useLayer, mechanics.topLeft.x, mechanics.topLeft.y, false, false);
                            if (offsetY > -100000.0f)
                            {
                                mechanics.topLeft.y = offsetY;
                            }
                            if (mechanics.parameters[0] == 1)
                            {
                                if (mechanics.parameters[1] == 1)
                                {
                                    AudioManager.SeOut(SeDataIndex.SE_MECHA_STEAM_LOCOMOTIVE_WHISTLE);
                                }
                                if (mechanics.parameters[1] > 0)
                                {
                                    mechanics.parameters[1]--;
                                }
                                if (mechanics.parameters[1] <= 0)
                                {
                                    mechanics.paraf[0] += mechanics.parameters[3] * sFixedTime;
                                    offsetX = mechanics.paraf[0] * sFixedTime;
                                    mechanics.topLeft.x += offsetX * Mathf.Cos(0.017453292f * mechanics.paraf[1]);
                                    mechanics.topRight.x += offsetX * Mathf.Cos(0.017453292f * mechanics.paraf[1]);
                                    mechanics.topLeft.y += offsetX * Mathf.Sin(0.017453292f * mechanics.paraf[1]);
                                    mechanics.topRight.y += offsetX * Mathf.Sin(0.017453292f * mechanics.paraf[1]);
                                    // Kind 2014 keeps its wheel angle as an integer and subtracts
                                    // the truncated step, so 1 unit turns it 1 degree and steps
                                    // below 1 do not turn it.
                                    mechanics.parameters[4] -= (int)offsetX;
                                    if (mechanics.parameters[4] > 360)
                                    {
                                        mechanics.parameters[4] -= 360;
                                    }
                                    else if (mechanics.parameters[4] < 0)
                                    {
                                        mechanics.parameters[4] += 360;
                                    }
                                }
                            }
                        }
                        break;
                    case 2015:
                        // Same chain passes as kind 1, with links 102 long and an angle step that
                        // shrinks by 0.85 per turned link.
                        if (mechanics.parameters[1] == 1)
                        {
                            int chainCount = mechanics.parameters[3];
                            mechanics.paraf[3] += 4.0f;
                            mechanics.paraf[8 + chainCount * 3] -= mechanics.paraf[3];
                            mechanics.paraf[9 + chainCount * 3]++;
                            posX = mechanics.paraf[4];
                            posY = mechanics.paraf[5];

                            float swing = 3.5f;
                            for (int c = 0; c < mechanics.parameters[2]; c++)
                            {
                                if (mechanics.paraf[6 + c * 3] > -90.0f)
                                {
                                    mechanics.paraf[6 + c * 3] -= swing;
                                    // The angle step runs 3.5, 2.975, 2.529 and so on.
                                    swing *= 0.85f;
                                    if (swing < 0.0f)
                                    {
                                        swing = 0.0f;
                                    }
                                    if (mechanics.paraf[6 + c * 3] < -90.0f)
                                    {
                                        mechanics.paraf[6 + c * 3] = -90.0f;
                                    }
                                }
                                posX += 102f * Mathf.Cos(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                posY += 102f * Mathf.Sin(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                mechanics.paraf[7 + c * 3] = posX;
                                mechanics.paraf[8 + c * 3] = posY;
                            }

                            posX = mechanics.paraf[4 + chainCount * 3];
                            posY = mechanics.paraf[5 + chainCount * 3];

                            swing = 3.5f;
                            for (int c = chainCount - 1; c > mechanics.parameters[2]; c--)
                            {
                                if (mechanics.paraf[6 + c * 3] < 90.0f)
                                {
                                    mechanics.paraf[6 + c * 3] += swing;
                                    swing *= 0.85f;
                                    if (swing < 0.0f)
                                    {
                                        swing = 0.0f;
                                    }
                                    if (mechanics.paraf[6 + c * 3] > 90.0f)
                                    {
                                        mechanics.paraf[6 + c * 3] = 90.0f;
                                    }
                                }
                                posX -= 102f * Mathf.Cos(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                posY -= 102f * Mathf.Sin(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                mechanics.paraf[4 + c * 3] = posX;
                                mechanics.paraf[5 + c * 3] = posY;
                            }
                        }
                        break;
                    case 2016:
                        // Identical to kind 2015.
                        if (mechanics.parameters[1] == 1)
                        {
                            int chainCount = mechanics.parameters[3];
                            mechanics.paraf[3] += 4.0f;
                            mechanics.paraf[8 + chainCount * 3] -= mechanics.paraf[3];
                            mechanics.paraf[9 + chainCount * 3]++;
                            posX = mechanics.paraf[4];
                            posY = mechanics.paraf[5];

                            float swing = 3.5f;
                            for (int c = 0; c < mechanics.parameters[2]; c++)
                            {
                                if (mechanics.paraf[6 + c * 3] > -90.0f)
                                {
                                    mechanics.paraf[6 + c * 3] -= swing;
                                    swing *= 0.85f;
                                    if (swing < 0.0f)
                                    {
                                        swing = 0.0f;
                                    }
                                    if (mechanics.paraf[6 + c * 3] < -90.0f)
                                    {
                                        mechanics.paraf[6 + c * 3] = -90.0f;
                                    }
                                }
                                posX += 102f * Mathf.Cos(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                posY += 102f * Mathf.Sin(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                mechanics.paraf[7 + c * 3] = posX;
                                mechanics.paraf[8 + c * 3] = posY;
                            }

                            posX = mechanics.paraf[4 + chainCount * 3];
                            posY = mechanics.paraf[5 + chainCount * 3];

                            swing = 3.5f;
                            for (int c = chainCount - 1; c > mechanics.parameters[2]; c--)
                            {
                                if (mechanics.paraf[6 + c * 3] < 90.0f)
                                {
                                    mechanics.paraf[6 + c * 3] += swing;
                                    swing *= 0.85f;
                                    if (swing < 0.0f)
                                    {
                                        swing = 0.0f;
                                    }
                                    if (mechanics.paraf[6 + c * 3] > 90.0f)
                                    {
                                        mechanics.paraf[6 + c * 3] = 90.0f;
                                    }
                                }
                                posX -= 102f * Mathf.Cos(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                posY -= 102f * Mathf.Sin(mechanics.paraf[6 + c * 3] * 0.017453292f);
                                mechanics.paraf[4 + c * 3] = posX;
                                mechanics.paraf[5 + c * 3] = posY;
                            }
                        }
                        break;
                    case 2017:
                        break;
                    case 2018:
                        // With a kind-7 boss present, the parameters[2] trigger is used up at
                        // once. parameters[3] makes sure MakeSeltabexAttack is called only once
                        // for this mechanic.
                        if (mechanics.parameters[2] == 1 && m_boss != null && m_boss.GetComponent<Boss>().GetBOSS_TYPEID() == 7)
                        {
                            mechanics.parameters[2] = 0;
                            if (mechanics.parameters[3] == 0)
                            {
                                m_boss.GetComponent<Boss>().MakeSeltabexAttack(mechanics);
                                mechanics.parameters[3] = 1;
                            }
                        }
                        // Because the boss branch has already cleared parameters[2], this 20-step
                        // counter advances only when that branch did not fire.
                        if (mechanics.parameters[2] == 1)
                        {
                            mechanics.parameters[1]++;
                            mechanics.parameters[1] %= 20;
                        }
                        break;
                    case 2019:
                        // parameters[9] cycles 0 to 19 on every call.
                        mechanics.parameters[9]++;
                        mechanics.parameters[9] %= 20;
                        // A four-phase cycle in parameters[10], active while parameters[1] and
                        // parameters[0] are both 1. parameters[3] is the countdown of the current
                        // phase.
                        if (mechanics.parameters[1] == 1 && mechanics.parameters[0] == 1)
                        {
                            if (mechanics.parameters[3] > 0)
                            {
                                mechanics.parameters[3]--;
                            }
                            // Phase lengths come from parameters[4] for phase 2, parameters[7] for
                            // phase 3, parameters[5] for phase 4 and parameters[6] for phase 1. A
                            // phase value outside 1 to 4 never changes.
                            if (mechanics.parameters[3] <= 0)
                            {
                                if (mechanics.parameters[10] == 1)
                                {
                                    mechanics.parameters[10] = 2;
                                    mechanics.parameters[3] = mechanics.parameters[4];
                                }
                                else if (mechanics.parameters[10] == 2)
                                {
                                    mechanics.parameters[10] = 3;
                                    mechanics.parameters[3] = mechanics.parameters[7];
                                }
                                else if (mechanics.parameters[10] == 3)
                                {
                                    mechanics.parameters[10] = 4;
                                    mechanics.parameters[3] = mechanics.parameters[5];
                                }
                                else if (mechanics.parameters[10] == 4)
                                {
                                    mechanics.parameters[10] = 1;
                                    mechanics.parameters[3] = mechanics.parameters[6];
                                }
                            }
                            // Phase 2 raises y by parameters[11] spread over parameters[4] calls.
                            // Phase 4 lowers it by the same total over parameters[5] calls. For
                            // example, 120 over 30 calls is 4 per call.
                            if (mechanics.parameters[10] == 2)
                            {
                                mechanics.topLeft.y += mechanics.parameters[11] / (float)mechanics.parameters[4];
                            }
                            else if (mechanics.parameters[10] == 4)
                            {
                                mechanics.topLeft.y -= mechanics.parameters[11] / (float)mechanics.parameters[5];
                            }
                        }
                        break;
                    case 2020:
                        if (mechanics.parameters[0] == 1)
                        {
                            // parameters[2] is the direction, ±1, and parameters[1] the speed per
                            // call, not scaled by time. The width is fixed at 100.
                            mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            mechanics.topRight.x = mechanics.topLeft.x + 100.0f;
                            // parameters[3] is a spin angle that turns 12 degrees per call against
                            // the direction of travel.
                            mechanics.parameters[3] += -mechanics.parameters[2] * 12;
                            if (mechanics.parameters[3] < 0)
                            {
                                mechanics.parameters[3] += 360;
                            }
                            else if (mechanics.parameters[3] > 360)
                            {
                                mechanics.parameters[3] -= 360;
                            }
                            // While moving left, a right wall at any of three heights that lies
                            // left of the probe's far end turns it to the right.
                            float wallX = GetRightWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y + 45f, mechanics.topLeft.y + 46f);
                            // A left hit sets the direction to 1 before the right-moving checks
                            // run, so those checks can still turn it back in the same call.
                            if (wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] < 0)
                            {
                                AudioManager.SeOut(SeDataIndex.SE_SELTABEX_RIDER_POWERUP);
                                mechanics.parameters[2] = 1;
                            }
                            wallX = GetRightWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y, mechanics.topLeft.y);
                            if (wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] < 0)
                            {
                                AudioManager.SeOut(SeDataIndex.SE_SELTABEX_RIDER_POWERUP);
                                mechanics.parameters[2] = 1;
                            }
                            wallX = GetRightWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y - 45f, mechanics.topLeft.y - 46f);
                            if (wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] < 0)
                            {
                                AudioManager.SeOut(SeDataIndex.SE_SELTABEX_RIDER_POWERUP);
                                mechanics.parameters[2] = 1;
                            }
                            // While moving right, a wall strictly inside the probe span, at
                            // heights 50 lower than the left-side probes, turns it left and steps
                            // it back by one speed unit. Each such hit sets the direction to −1,
                            // so only the first of the three can fire in a call.
                            wallX = GetWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y + 45f - 50f, mechanics.topLeft.y + 46f - 50f, false);
                            if (mechanics.topLeft.x - 50f < wallX && wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] > 0)
                            {
                                AudioManager.SeOut(SeDataIndex.SE_SELTABEX_RIDER_POWERUP);
                                mechanics.parameters[2] = -1;
                                mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            }
                            wallX = GetWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y - 50f, mechanics.topLeft.y - 50f, false);
                            if (mechanics.topLeft.x - 50f < wallX && wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] > 0)
                            {
                                AudioManager.SeOut(SeDataIndex.SE_SELTABEX_RIDER_POWERUP);
                                mechanics.parameters[2] = -1;
                                mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            }
                            wallX = GetWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y - 45f - 50f, mechanics.topLeft.y - 46f - 50f, false);
                            if (mechanics.topLeft.x - 50f < wallX && wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] > 0)
                            {
                                AudioManager.SeOut(SeDataIndex.SE_SELTABEX_RIDER_POWERUP);
                                mechanics.parameters[2] = -1;
                                mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            }
                            // When GetCameraOffset returns exactly 1, the speed is set to 1.
                            float cameraOffset = mMainGame.GetMySeltabex().GetCameraOffset();
                            if (cameraOffset == 1f)
                            {
                                mechanics.parameters[1] = (int)cameraOffset;
                            }
                            // Once it is more than 3000 right of the main camera while moving
                            // right, its speed is zeroed and it is moved 10000 to the left.
                            if (mechanics.parameters[2] > 0 && mMainGame.cameraX + 3000f < mechanics.topLeft.x)
                            {
                                mechanics.parameters[1] = 0;
                                mechanics.topLeft.x -= 10000f;
                                mechanics.topRight.x -= 10000f;
                            }

                        }
                        break;
                    case 2021:
                        // Same rolling, launch and fall steps as kind 8, with no hold flag.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                            offsetY = GetDistance(posX, posY + 25.0f, false);
                            if (mechanics.parameters[0] >= 2)
                            {
                                if (mechanics.parameters[0] == 2)
                                {
                                    mechanics.paraf[1] = -2500.0f;
                                    mechanics.parameters[0] = 3;
                                }
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                offsetX = 1000.0f * sFixedTime;
                            }
                            else if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                mechanics.topLeft.y = posY + 25.0f - offsetY + (float)mechanics.parameters[3] * 0.5f;
                                posY = mechanics.topLeft.y - (float)mechanics.parameters[3] * 0.5f;
                                mechanics.paraf[1] = 0.0f;
                                angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                offsetX *= Mathf.Cos(angle);
                                posX += offsetX + (float)mechanics.parameters[3] * Mathf.Sin(angle) * 0.5f;
                                offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - (float)mechanics.parameters[3] * 0.5f + (float)mechanics.parameters[3] * 0.5f * Mathf.Cos(angle);
                                if (offsetY > posY)
                                {
                                    mechanics.topLeft.y = offsetY + (float)mechanics.parameters[3] * 0.5f;
                                }
                            }
                            else
                            {
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                            }
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                            if (mechanics.topLeft.y < -100000.0f)
                            {
                                mechanics.topLeft.y = -100000.0f;
                                mechanics.topRight.y = -100000.0f;
                            }
                        }
                        break;
                    case 2022:
                        // Same four-phase cycle as kind 2019, except that parameters[9] counts
                        // only while the cycle is active.
                        if (mechanics.parameters[1] == 1 && mechanics.parameters[0] == 1)
                        {
                            mechanics.parameters[9]++;
                            mechanics.parameters[9] %= 20;
                            // The sound plays each time the 20-step counter wraps to 0, once per
                            // 20 active calls.
                            if (mechanics.parameters[9] == 0)
                            {
                                AudioManager.SeOut(SeDataIndex.SE_MECHA_PACPAC_FLOWER_BITES);
                            }
                            if (mechanics.parameters[3] > 0)
                            {
                                mechanics.parameters[3]--;
                            }
                            if (mechanics.parameters[3] <= 0)
                            {
                                if (mechanics.parameters[10] == 1)
                                {
                                    mechanics.parameters[10] = 2;
                                    mechanics.parameters[3] = mechanics.parameters[4];
                                }
                                else if (mechanics.parameters[10] == 2)
                                {
                                    mechanics.parameters[10] = 3;
                                    mechanics.parameters[3] = mechanics.parameters[7];
                                }
                                else if (mechanics.parameters[10] == 3)
                                {
                                    mechanics.parameters[10] = 4;
                                    mechanics.parameters[3] = mechanics.parameters[5];
                                }
                                else if (mechanics.parameters[10] == 4)
                                {
                                    mechanics.parameters[10] = 1;
                                    mechanics.parameters[3] = mechanics.parameters[6];
                                }
                            }
                            if (mechanics.parameters[10] == 2)
                            {
                                mechanics.topLeft.y += mechanics.parameters[11] / (float)mechanics.parameters[4];
                            }
                            else if (mechanics.parameters[10] == 4)
                            {
                                mechanics.topLeft.y -= mechanics.parameters[11] / (float)mechanics.parameters[5];
                            }
                        }
                        break;
                    case 2023:
                        // Same five-phase height cycle as kind 36, with explicit float arithmetic.
                        // parameters[10] is its hold flag, and kind 2025 clears it.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.parameters[9]++;
                            if (mechanics.parameters[10] == 0)
                            {
                                mechanics.paraf[0] += 60.0f * sFixedTime;
                                mechanics.parameters[8] = (int)mechanics.paraf[0];
                                if (mechanics.parameters[3] == 0)
                                {
                                    mechanics.paraf[0] = 0.0f;
                                }
                                else if (mechanics.parameters[0] == 1)
                                {
                                    if (mechanics.parameters[8] >= mechanics.parameters[2])
                                    {
                                        mechanics.parameters[0]++;
                                        mechanics.paraf[0] -= (float)mechanics.parameters[2];
                                        mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1] + (float)mechanics.parameters[3] * mechanics.paraf[0] / (float)mechanics.parameters[4];
                                    }
                                }
                                else if (mechanics.parameters[0] == 2)
                                {
                                    if (mechanics.parameters[8] >= mechanics.parameters[4])
                                    {
                                        mechanics.parameters[0]++;
                                        mechanics.paraf[0] -= (float)mechanics.parameters[4];
                                        mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1] + (float)mechanics.parameters[3];
                                    }
                                    else
                                    {
                                        mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1] + (float)mechanics.parameters[3] * mechanics.paraf[0] / (float)mechanics.parameters[4];
                                    }
                                }
                                else if (mechanics.parameters[0] == 3)
                                {
                                    if (mechanics.parameters[8] >= mechanics.parameters[5])
                                    {
                                        mechanics.parameters[0]++;
                                        mechanics.paraf[0] -= (float)mechanics.parameters[5];
                                        mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1] + (float)mechanics.parameters[3] * (float)(mechanics.parameters[6] - mechanics.paraf[0]) / (float)mechanics.parameters[6];
                                    }
                                }
                                else if (mechanics.parameters[0] == 4)
                                {
                                    if (mechanics.parameters[8] >= mechanics.parameters[6])
                                    {
                                        mechanics.parameters[0]++;
                                        mechanics.paraf[0] -= (float)mechanics.parameters[6];
                                        mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1];
                                    }
                                    else
                                    {
                                        mechanics.topLeft.y = mechanics.topRight.y = (float)mechanics.parameters[1] + (float)mechanics.parameters[3] * (float)(mechanics.parameters[6] - mechanics.paraf[0]) / (float)mechanics.parameters[6];
                                    }
                                }
                                else if (mechanics.parameters[0] == 5 && mechanics.parameters[8] >= mechanics.parameters[4])
                                {
                                    if (mechanics.parameters[3] != 0)
                                    {
                                        AudioManager.SeOut(SeDataIndex.SE_BLAZE);
                                    }
                                    mechanics.parameters[0] = 2;
                                    mechanics.paraf[0] -= (float)mechanics.parameters[4];
                                }
                            }
                        }
                        break;
                    case 2024:
                        break;
                    case 2026:
                        // Same rolling, launch and fall steps as kind 8, gated by parameters[8] ==
                        // 1 and with no floor at −100000.
                        if (mechanics.parameters[8] == 1 && mechanics.parameters[0] > 0)
                        {
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                            offsetY = GetDistance(posX, posY + 25.0f, false);
                            if (mechanics.parameters[0] >= 2)
                            {
                                if (mechanics.parameters[0] == 2)
                                {
                                    mechanics.paraf[1] = -2500.0f;
                                    mechanics.parameters[0] = 3;
                                }
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                offsetX = 1000.0f * sFixedTime;
                            }
                            else if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                mechanics.topLeft.y = posY + 25.0f - offsetY + (float)mechanics.parameters[3] * 0.5f;
                                posY = mechanics.topLeft.y - (float)mechanics.parameters[3] * 0.5f;
                                mechanics.paraf[1] = 0.0f;
                                angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                offsetX *= Mathf.Cos(angle);
                                posX += offsetX + (float)mechanics.parameters[3] * Mathf.Sin(angle) * 0.5f;
                                offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - (float)mechanics.parameters[3] * 0.5f + (float)mechanics.parameters[3] * 0.5f * Mathf.Cos(angle);
                                if (offsetY > posY)
                                {
                                    mechanics.topLeft.y = offsetY + (float)mechanics.parameters[3] * 0.5f;
                                }
                            }
                            else
                            {
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                            }
                            // Horizontal motion and spin are applied only when parameters[9] is 0
                            // or below, or after launch. Kind 2025 clears parameters[9]. y is
                            // updated in every case.
                            if (mechanics.parameters[9] <= 0 || mechanics.parameters[0] >= 2)
                            {
                                mechanics.topLeft.x += offsetX;
                                mechanics.topRight.x += offsetX;
                                mechanics.topRight.y = mechanics.topLeft.y;
                                mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                            }
                        }
                        break;
                    case 2025:
                        // parameters[0] at 0 or below means idle.
                        if (mechanics.parameters[0] <= 0)
                        {
                            break;
                        }
                        // Above 1, it counts down while both corners are pinned to camera_x.
                        if (mechanics.parameters[0] >= 2)
                        {
                            mechanics.parameters[0]--;
                            // Both corners at camera_x give it zero width.
                            mechanics.topLeft.x = (mechanics.topRight.x = camera_x);
                            break;
                        }
                        // On reaching 1, it clears the hold field of every mechanic from mechaPtr
                        // onward. Each field cleared is the one that kinds 4, 5, 8, 11, 36, 2023
                        // and 2026 in this method require to be 0 before they move.
                        if (mechanics.parameters[0] == 1)
                        {
                            mechanics.parameters[0] = 0;
                            // This runs in the middle of the main pass, so mechanics later in the
                            // list are released in this same call and earlier ones on the next.
                            for (int mk = mechaPtr; mk < this.mechanics.Count; mk++)
                            {
                                if (this.mechanics[mk] != null)
                                {
                                    // Kinds 4 and 18 both have parameters[5] cleared.
                                    switch (this.mechanics[mk].mechanicsId)
                                    {
                                        case 4:
                                            this.mechanics[mk].parameters[5] = 0;
                                            break;
                                        case 18:
                                            this.mechanics[mk].parameters[5] = 0;
                                            break;
                                        case 5:
                                            this.mechanics[mk].parameters[9] = 0;
                                            break;
                                        case 8:
                                            this.mechanics[mk].parameters[4] = 0;
                                            break;
                                        case 11:
                                            this.mechanics[mk].parameters[8] = 0;
                                            break;
                                        case 36:
                                            this.mechanics[mk].parameters[10] = 0;
                                            break;
                                        case 2023:
                                            this.mechanics[mk].parameters[10] = 0;
                                            break;
                                        case 2026:
                                            this.mechanics[mk].parameters[9] = 0;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        }
                        break;
                    case 2027:
                        break;
                    case 2028:
                        break;
                    case 2029:
                        {
                            // Moves like kind 4 outside DX3, but only while parameters[0] is 1.
                            // Touching a kind-2009 mechanic latches parameters[3].
                            if (mechanics.parameters[0] == 1)
                            {
                                mechanics.topLeft.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topRight.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topLeft.y += mechanics.parameters[2] * sFixedTime;
                                mechanics.topRight.y = mechanics.topLeft.y;
                            }
                            Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                            if (other != null && other.mechanicsId == 2009)
                            {
                                mechanics.parameters[3] = 1;
                            }
                            break;
                        }
                    case 2030:
                        {
                            if (mechanics.parameters[0] == 1)
                            {
                                mechanics.topLeft.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topRight.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topLeft.y += mechanics.parameters[2] * sFixedTime;
                                mechanics.topRight.y = mechanics.topLeft.y;
                            }
                            Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                            if (other != null && other.mechanicsId == 2009)
                            {
                                mechanics.parameters[3] = 1;
                            }
                            break;
                        }
                    case 2031:
                        {
                            // Same as kind 5's DX3 ellipse, with no mode check. The hold flag in
                            // parameters[9] is not in kind 2025's list.
                            if (mechanics.parameters[7] == 1 && mechanics.parameters[9] == 0)
                            {
                                mechanics.parameters[10] += (int)(sFixedTime*60.0f*100f);
                                angle = mechanics.parameters[10] * 0.01f * 3.1415927f / mechanics.parameters[6];
                                offsetX = Mathf.Cos(angle) * mechanics.parameters[4];
                                offsetY = Mathf.Sin(angle) * mechanics.parameters[5];
                                mechanics.topLeft.x = mechanics.parameters[0] + offsetX;
                                mechanics.topLeft.y = mechanics.parameters[1] + offsetY;
                                mechanics.topRight.x = mechanics.parameters[2] + offsetX;
                                mechanics.topRight.y = mechanics.parameters[3] + offsetY;
                            }
                            Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                            if (other != null && other.mechanicsId == 2009)
                            {
                                mechanics.parameters[8] = 1;
                            }
                            break;
                        }
                    case 2032:
                        break;
                    case 2033:
                        break;
                    case 2034:
                        break;
                    case 2035:
                        // Same fever-gated 24-step counter as kinds 100 and 101.
                        if (isFever || mechanics.parameters[1] == 0)
                        {
                            mechanics.parameters[0] = (mechanics.parameters[0] + 1) % 24;
                        }
                        break;
                    case 2036:
                        break;
                    case 2037:
                        break;
                    case 2038:
                        break;
                    case 2040:
                        break;
                    case 2043:
                        break;
                    case 2039:
                        // When the left edge is more than 2000 behind camera_x, parameters[0] and
                        // parameters[2] are set to HANAMIZU_DEPTH. Unless parameters[6] is 4, both
                        // corners are also moved to camera_x.
                        if (mechanics.topLeft.x < camera_x - 2000.0f)
                        {
                            mechanics.parameters[0] = HANAMIZU_DEPTH;
                            mechanics.parameters[2] = HANAMIZU_DEPTH;
                            if (mechanics.parameters[6] != 4)
                            {
                                mechanics.topLeft.x = (mechanics.topRight.x = camera_x);
                            }
                        }
                        // parameters[0] == 1 moves it along an arc: horizontal speed
                        // parameters[11] and vertical speed parameters[12], both per call, with
                        // the vertical speed losing 1 on each call.
                        if (mechanics.parameters[0] == 1)
                        {
                            mechanics.parameters[12]--;
                            mechanics.topLeft.x += mechanics.parameters[11];
                            mechanics.topRight.x += mechanics.parameters[11];
                            mechanics.topLeft.y += mechanics.parameters[12];
                            mechanics.topRight.y += mechanics.parameters[12];
                            // The spin angle turns 20 degrees per call and is wrapped only below
                            // 0.
                            mechanics.parameters[13] -= 20;
                            if (mechanics.parameters[13] < 0)
                            {
                                mechanics.parameters[13] += 360;
                            }
                        }
                        // In state 1, parameters[3] rises by 10 to 150 and parameters[4] by 12 to
                        // 255. From 0 they reach their caps on calls 15 and 22.
                        if (mechanics.parameters[2] == 1)
                        {
                            mechanics.parameters[3] += 10;
                            if (mechanics.parameters[3] > 150)
                            {
                                mechanics.parameters[3] = 150;
                            }
                            mechanics.parameters[4] += 12;
                            if (mechanics.parameters[4] > 255)
                            {
                                mechanics.parameters[4] = 255;
                            }
                            if (mechanics.parameters[3] >= 150 && mechanics.parameters[4] >= 255)
                            {
                                // The post-increment compares the old value, so state 2 begins on
                                // the 32nd call after both values have reached their caps,
                                // counting from a parameters[5] of 0.
                                if (mechanics.parameters[5]++ > 30)
                                {
                                    mechanics.parameters[2] = 2;
                                }
                            }
                        }
                        else if (mechanics.parameters[2] == 2)
                        {
                            // In state 2, parameters[4] falls by 2 per call to 0.
                            mechanics.parameters[4] -= 2;
                            if (mechanics.parameters[4] < 0)
                            {
                                mechanics.parameters[4] = 0;
                            }
                        }
                        // During stages 1 to 3 of parameters[6], the camera position is stored in
                        // tenths in parameters[9] and parameters[10].
                        if (mechanics.parameters[6] >= 1 && mechanics.parameters[6] <= 3)
                        {
                            mechanics.parameters[9] = (int)(camera_x * 10.0f);
                            mechanics.parameters[10] = (int)(camera_y * 10.0f);
                        }
                        // Stage 1 raises parameters[8] by 2 up to 170. From 0, the cap is reached
                        // on the 86th call and the stage becomes 2.
                        if (mechanics.parameters[6] == 1)
                        {
                            mechanics.parameters[8] += 2;
                            if (mechanics.parameters[8] > 170)
                            {
                                mechanics.parameters[8] = 170;
                                mechanics.parameters[6] = 2;
                            }
                        }
                        else if (mechanics.parameters[6] == 2)
                        {
                            // Stage 2 holds until the post-incremented parameters[7] passes 180.
                            // From 0, that is the 182nd call.
                            if (mechanics.parameters[7]++ > 180)
                            {
                                mechanics.parameters[6] = 3;
                            }
                        }
                        else if (mechanics.parameters[6] == 3)
                        {
                            // Stage 3 lowers parameters[8] by 2. When it goes below 0 it is set to
                            // 0 and the stage becomes 4, which also stops the corners being moved
                            // to the camera above.
                            mechanics.parameters[8] -= 2;
                            if (mechanics.parameters[8] < 0)
                            {
                                mechanics.parameters[8] = 0;
                                mechanics.parameters[6] = 4;
                            }
                        }
                        break;
                    case 2041:
                        // Same rolling, launch and fall steps as kind 8, with no hold flag.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                            offsetY = GetDistance(posX, posY + 25.0f, false);
                            if (mechanics.parameters[0] >= 2)
                            {
                                if (mechanics.parameters[0] == 2)
                                {
                                    mechanics.paraf[1] = -2500.0f;
                                    mechanics.parameters[0] = 3;
                                }
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                offsetX = 1000.0f * sFixedTime;
                            }
                            else if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                mechanics.topLeft.y = posY + 25.0f - offsetY + (float)mechanics.parameters[3] * 0.5f;
                                posY = mechanics.topLeft.y - (float)mechanics.parameters[3] * 0.5f;
                                mechanics.paraf[1] = 0.0f;
                                angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                offsetX *= Mathf.Cos(angle);
                                posX += offsetX + (float)mechanics.parameters[3] * Mathf.Sin(angle) * 0.5f;
                                offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - (float)mechanics.parameters[3] * 0.5f + (float)mechanics.parameters[3] * 0.5f * Mathf.Cos(angle);
                                if (offsetY > posY)
                                {
                                    mechanics.topLeft.y = offsetY + (float)mechanics.parameters[3] * 0.5f;
                                }
                            }
                            else
                            {
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                            }
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                            if (mechanics.topLeft.y < -100000.0f)
                            {
                                mechanics.topLeft.y = -100000.0f;
                                mechanics.topRight.y = -100000.0f;
                            }
                        }
                        break;
                    case 2042:
                        // Same movement, wall reversals, speed rule and distance reset as kind
                        // 2020, without the sounds.
                        if (mechanics.parameters[0] == 1)
                        {
                            mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            mechanics.topRight.x = mechanics.topLeft.x + 100.0f;
                            mechanics.parameters[3] += -mechanics.parameters[2] * 12;
                            if (mechanics.parameters[3] < 0)
                            {
                                mechanics.parameters[3] += 360;
                            }
                            else if (mechanics.parameters[3] > 360)
                            {
                                mechanics.parameters[3] -= 360;
                            }
                            float wallX = GetRightWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y + 45f, mechanics.topLeft.y + 46f);
                            if (wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] < 0)
                            {
                                mechanics.parameters[2] = 1;
                            }
                            wallX = GetRightWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y, mechanics.topLeft.y);
                            if (wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] < 0)
                            {
                                mechanics.parameters[2] = 1;
                            }
                            wallX = GetRightWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y - 45f, mechanics.topLeft.y - 46f);
                            if (wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] < 0)
                            {
                                mechanics.parameters[2] = 1;
                            }
                            wallX = GetWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y + 45f - 50f, mechanics.topLeft.y + 46f - 50f, false);
                            if (mechanics.topLeft.x - 50f < wallX && wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] > 0)
                            {
                                mechanics.parameters[2] = -1;
                                mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            }
                            wallX = GetWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y - 50f, mechanics.topLeft.y - 50f, false);
                            if (mechanics.topLeft.x - 50f < wallX && wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] > 0)
                            {
                                mechanics.parameters[2] = -1;
                                mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            }
                            wallX = GetWall(mechanics.topLeft.x - 50f, mechanics.topRight.x - 50f, mechanics.topLeft.y - 45f - 50f, mechanics.topLeft.y - 46f - 50f, false);
                            if (mechanics.topLeft.x - 50f < wallX && wallX < mechanics.topRight.x - 50f && mechanics.parameters[2] > 0)
                            {
                                mechanics.parameters[2] = -1;
                                mechanics.topLeft.x += mechanics.parameters[1] * mechanics.parameters[2];
                            }
                            float cameraOffset2 = mMainGame.GetMySeltabex().GetCameraOffset();
                            if (cameraOffset2 == 1f)
                            {
                                mechanics.parameters[1] = (int)cameraOffset2;
                            }
                            if (mechanics.parameters[2] > 0 && mMainGame.cameraX + 3000f < mechanics.topLeft.x)
                            {
                                mechanics.parameters[1] = 0;
                                mechanics.topLeft.x -= 10000f;
                                mechanics.topRight.x -= 10000f;
                            }
                        }
                        break;
                    case 2044:
                        break;
                    case 2045:
                        {
                            // Same as kind 2029.
                            if (mechanics.parameters[0] == 1)
                            {
                                mechanics.topLeft.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topRight.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topLeft.y += mechanics.parameters[2] * sFixedTime;
                                mechanics.topRight.y = mechanics.topLeft.y;
                            }
                            Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                            if (other != null && other.mechanicsId == 2009)
                            {
                                mechanics.parameters[3] = 1;
                            }
                            break;
                        }
                    case 2046:
                        {
                            if (mechanics.parameters[0] == 1)
                            {
                                mechanics.topLeft.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topRight.x += mechanics.parameters[1] * sFixedTime;
                                mechanics.topLeft.y += mechanics.parameters[2] * sFixedTime;
                                mechanics.topRight.y = mechanics.topLeft.y;
                            }
                            Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                            if (other != null && other.mechanicsId == 2009)
                            {
                                mechanics.parameters[3] = 1;
                            }
                            break;
                        }
                    case 2047:
                        {
                            // Same as kind 2031.
                            if (mechanics.parameters[7] == 1 && mechanics.parameters[9] == 0)
                            {
                                mechanics.parameters[10] += (int)(sFixedTime*60.0f*100f);
                                angle = mechanics.parameters[10] * 0.01f * 3.1415927f / mechanics.parameters[6];
                                offsetX = Mathf.Cos(angle) * mechanics.parameters[4];
                                offsetY = Mathf.Sin(angle) * mechanics.parameters[5];
                                mechanics.topLeft.x = mechanics.parameters[0] + offsetX;
                                mechanics.topLeft.y = mechanics.parameters[1] + offsetY;
                                mechanics.topRight.x = mechanics.parameters[2] + offsetX;
                                mechanics.topRight.y = mechanics.parameters[3] + offsetY;
                            }
                            Mechanics other = IsMechanics(mechanics.topLeft.x, mechanics.topLeft.y, 0.0f, 0.0f, false, false);
                            if (other != null && other.mechanicsId == 2009)
                            {
                                mechanics.parameters[8] = 1;
                            }
                            break;
                        }
                    case 2048:
                        // Same rolling, launch and fall steps as kind 8, with no hold flag.
                        if (mechanics.parameters[0] > 0)
                        {
                            mechanics.paraf[0] += mechanics.parameters[2] * sFixedTime;
                            offsetX = mechanics.paraf[0] * sFixedTime;
                            posX = (mechanics.topLeft.x + mechanics.topRight.x) * 0.5f;
                            posY = mechanics.topLeft.y - mechanics.parameters[3] * 0.5f;
                            offsetY = GetDistance(posX, posY + 25.0f, false);
                            if (mechanics.parameters[0] >= 2)
                            {
                                if (mechanics.parameters[0] == 2)
                                {
                                    mechanics.paraf[1] = -2500.0f;
                                    mechanics.parameters[0] = 3;
                                }
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                                offsetX = 1000.0f * sFixedTime;
                            }
                            else if (offsetY >= 0.0f && offsetY <= 30.0f + mechanics.paraf[1] * sFixedTime)
                            {
                                mechanics.topLeft.y = posY + 25.0f - offsetY + (float)mechanics.parameters[3] * 0.5f;
                                posY = mechanics.topLeft.y - (float)mechanics.parameters[3] * 0.5f;
                                mechanics.paraf[1] = 0.0f;
                                angle = GetAngleLayer(useLayer, posX, posY) * 0.017453292f;
                                offsetX *= Mathf.Cos(angle);
                                posX += offsetX + (float)mechanics.parameters[3] * Mathf.Sin(angle) * 0.5f;
                                offsetY = GetHeightLayer(useLayer, posX, posY, false, false) - (float)mechanics.parameters[3] * 0.5f + (float)mechanics.parameters[3] * 0.5f * Mathf.Cos(angle);
                                if (offsetY > posY)
                                {
                                    mechanics.topLeft.y = offsetY + (float)mechanics.parameters[3] * 0.5f;
                                }
                            }
                            else
                            {
                                mechanics.topLeft.y -= mechanics.paraf[1] * sFixedTime;
                                mechanics.paraf[1] += 7347.0f * sFixedTime;
                            }
                            mechanics.topLeft.x += offsetX;
                            mechanics.topRight.x += offsetX;
                            mechanics.topRight.y = mechanics.topLeft.y;
                            mechanics.angle -= offsetX * 360.0f / (3.1415927f * mechanics.parameters[3]);
                            if (mechanics.topLeft.y < -100000.0f)
                            {
                                mechanics.topLeft.y = -100000.0f;
                                mechanics.topRight.y = -100000.0f;
                            }
                        }
                        break;
                    case 2051:
                        break;
                    case 2049:
                    case 2050:
                        // Plain call counter with no bound.
                        mechanics.parameters[1] += 1;
                        break;
                    case 2052:
                        // While parameters[0] is 1, it stays 30 right of the Seltabex, 48 wide, at
                        // a vertical offset stored in paraf[1].
                        if (mechanics.parameters[0] == 1)
                        {
                            mechanics.topLeft.x = mMainGame.GetMySeltabex().GetPosX() + 30f;
                            mechanics.topRight.x = mechanics.topLeft.x + 48f;
                            // The offset grows by paraf[0] per call, and paraf[0] drops by 0.1 per
                            // call down to 0, so the rise slows and then stops.
                            mechanics.paraf[1] += mechanics.paraf[0];
                            mechanics.topLeft.y = mMainGame.GetMySeltabex().GetPosY() + mechanics.paraf[1];

                            mechanics.paraf[0] -= 0.1f;
                            if (mechanics.paraf[0] < 0.0f)
                            {
                                mechanics.paraf[0] = 0.0f;
                            }
                            // Once the rise speed is below 0.3, parameters[1] drops by 20 per
                            // call. Going below 0 ends the effect with parameters[0] = 2. For
                            // example, 255 takes 13 calls.
                            if (mechanics.paraf[0] < 0.3)
                            {
                                mechanics.parameters[1] -= 20;
                                if (mechanics.parameters[1] < 0)
                                {
                                    mechanics.parameters[0] = 2;
                                    mechanics.parameters[1] = 0;
                                }
                            }
                        }
                        break;
                    case 2053:
                        // Same as kind 2052.
                        if (mechanics.parameters[0] == 1)
                        {
                            mechanics.topLeft.x = mMainGame.GetMySeltabex().GetPosX() + 30f;
                            mechanics.topRight.x = mechanics.topLeft.x + 48f;
                            mechanics.paraf[1] += mechanics.paraf[0];
                            mechanics.topLeft.y = mMainGame.GetMySeltabex().GetPosY() + mechanics.paraf[1];
                            mechanics.paraf[0] -= 0.1f;
                            if (mechanics.paraf[0] < 0.0f)
                            {
                                mechanics.paraf[0] = 0.0f;
                            }
                            if (mechanics.paraf[0] < 0.3)
                            {
                                mechanics.parameters[1] -= 20;
                                if (mechanics.parameters[1] < 0)
                                {
                                    mechanics.parameters[0] = 2;
                                    mechanics.parameters[1] = 0;
                                }
                            }
                        }
                        break;
                    case 2054:
                        // Same as kind 2052.
                        if (mechanics.parameters[0] == 1)
                        {
                            mechanics.topLeft.x = mMainGame.GetMySeltabex().GetPosX() + 30f;
                            mechanics.topRight.x = mechanics.topLeft.x + 48f;
                            mechanics.paraf[1] += mechanics.paraf[0];
                            mechanics.topLeft.y = mMainGame.GetMySeltabex().GetPosY() + mechanics.paraf[1];
                            mechanics.paraf[0] -= 0.1f;
                            if (mechanics.paraf[0] < 0.0f)
                            {
                                mechanics.paraf[0] = 0.0f;
                            }
                            if (mechanics.paraf[0] < 0.3)
                            {
                                mechanics.parameters[1] -= 20;
                                if (mechanics.parameters[1] < 0)
                                {
                                    mechanics.parameters[0] = 2;
                                    mechanics.parameters[1] = 0;
                                }
                            }
                        }
                        break;
                    case 2055:
                        break;
                    case 2056:
                        // Once started, parameters[0] advances every 6 calls, when parameters[1]
                        // passes 5, and stops at 3.
                        if (mechanics.parameters[0] >= 1)
                        {
                            mechanics.parameters[1]++;
                            if (mechanics.parameters[1] > 5)
                            {
                                mechanics.parameters[0]++;
                                mechanics.parameters[1] = 0;
                                if (mechanics.parameters[0] > 3)
                                {
                                    mechanics.parameters[0] = 3;
                                }
                            }
                        }
                        break;
                    case 2057:
                        // Counts parameters[2] down by 10 per call to 0.
                        if (mechanics.parameters[2] > 0)
                        {
                            mechanics.parameters[2] -= 10;
                            if (mechanics.parameters[2] < 0)
                            {
                                mechanics.parameters[2] = 0;
                            }
                        }
                        break;
                    case 2058:
                        break;
                    case 2059:
                        break;
                    case 2060:
                        break;
                }
            }
            // Stops the whole pass at the first skipOkay mechanic whose left edge lies beyond the
            // extended right bound. The check runs after the switch, so that mechanic has already
            // been stepped in this call.
            if (mechanics.skipOkay && mechanics.topLeft.x > endX + bossMargin)
            {
                break;
            }
        }
	}
}
