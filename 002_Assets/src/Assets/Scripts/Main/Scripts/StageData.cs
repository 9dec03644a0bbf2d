/*
 * Finds the ground height under a point (x, y) on one of several stage layers, for use by the
 * caller's landing and collision logic. It starts from a course polyline or from GetHeight. It
 * then scans the mechanics list from mechaPtr and raises the result to the highest surface the
 * point may stand on. The scan also changes state as a side effect: it lowers some mechanics, sets
 * flags, arms or triggers other mechanics, adds rivals and plays a sound. Before returning, it
 * adds a small bump from dekoBoko. It sets the shared field useLayer, reads
 * course1ptr/course2ptr/course3ptr and mechaPtr as scan starts, and reads sFixedTime and
 * mMainGame.
 */
using JsonFx.Json;
using LitJson;

public partial class StageData : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Returns -100000 when no surface is found, so callers can tell "no ground" apart from a real
	/// height. seltabexF is passed on to GetHeight and gates mechanics id 2057. isBoss turns off
	/// ids 2010, 175 and one trigger target.
	/// </summary>
	public float GetHeightLayer(int layer, float x, float y, bool seltabexF, bool isBoss = false)
	{
		// The requested layer is stored in shared state on every call, even when nothing is found.
		useLayer = layer;
		// Both start at the sentinel. Every acceptance test below keeps a candidate only if it is
		// higher than height, so any real surface beats the sentinel.
		float height = -100000f;
		float maxHeight = -100000f;
		float dx;
		float dy;
		// Layers 0, 1 and 2 each read their own polyline (course1, course2, course3) in the same
		// way: find the first segment whose x span contains x, then interpolate linearly.
		if (layer == 0)
		{
			if (course1.Count >= 2)
			{
				// The scan starts at course1ptr, not 0, so segments before that index are never
				// consulted. With fewer than two points, or no matching segment, height stays at
				// the sentinel.
				for (int i = course1ptr; i < course1.Count - 1; i++)
				{
					if (course1[i].x <= x)
					{
						if (course1[i + 1].x >= x)
						{
							dx = course1[i + 1].x - course1[i].x;
							dy = course1[i + 1].y - course1[i].y;
							// A vertical segment (equal x values) would divide by zero, so its
							// first point's y is used instead.
							if (dx == 0.0f)
							{
								height = course1[i].y;
							}
							else
							{
								// For example, points (100, 50) and (200, 150) with x = 150 give
								// 50 + 100 * 50 / 100 = 100.
								height = course1[i].y + dy * (x - course1[i].x) / dx;
							}
							break;
						}
					}
				}
			}
		}
		else if (layer == 1)
		{
			// Same lookup as layer 0, on course2 starting at course2ptr.
			if (course2.Count >= 2)
			{
				for (int i = course2ptr; i < course2.Count - 1; i++)
				{
					if (course2[i].x <= x)
					{
						if (course2[i + 1].x >= x)
						{
							dx = course2[i + 1].x - course2[i].x;
							dy = course2[i + 1].y - course2[i].y;
							if (dx == 0.0f)
							{
								height = course2[i].y;
							}
							else
							{
								height = course2[i].y + dy * (x - course2[i].x) / dx;
							}
							break;
						}
					}
				}
			}
		}
		else if (layer == 2)
		{
			// Same lookup as layer 0, on course3 starting at course3ptr.
			if (course3.Count >= 2)
			{
				for (int i = course3ptr; i < course3.Count - 1; i++)
				{
					if (course3[i].x <= x)
					{
						if (course3[i + 1].x >= x)
						{
							dx = course3[i + 1].x - course3[i].x;
							dy = course3[i + 1].y - course3[i].y;
							if (dx == 0.0f)
							{
								height = course3[i].y;
							}
							else
							{
								height = course3[i].y + dy * (x - course3[i].x) / dx;
							}
							break;
						}
					}
				}
			}
		}
		// This is a separate if, not part of the chain above. Layer 4 delegates the base height to
		// GetHeight. Any other layer value, such as 3, starts the mechanics pass from the
		// sentinel.
		if (layer == 4)
		{
			height = GetHeight(x, y, seltabexF);
		}
		// Mechanics are skipped entirely when the list is empty or when y is at or below -30000.
		if (mechanics.Count > 0 && y > -30000f)
		{
			// Counts down the beam mechanics still to be passed. The early exit at the end of the
			// loop is allowed only once this count reaches zero.
			int backCount = mMainGame.beamMechaCount;
			// The scan starts at mechaPtr, so entries before it are ignored.
			for (int i = mechaPtr; i < mechanics.Count; i++)
			{
				Mechanics cMechanics = mechanics[i];
				// The first branch chain handles mechanics whose x span covers x and whose id is
				// below HANAMIZU_DEPTH, or that are flagged isSameAsUnder100. Every other mechanic
				// falls to the id-specific chain further down, where each branch does its own
				// range checks.
				if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x && ((cMechanics.mechanicsId < HANAMIZU_DEPTH) || (cMechanics.isSameAsUnder100)))
				{
					// Id 1 is a multi-segment path stored in paraf. Point k is (paraf[4 + 3k],
					// paraf[5 + 3k]), and parameters[3] is the segment count. The first segment
					// whose x span holds x gives the candidate.
					if (cMechanics.mechanicsId == 1)
					{
						maxHeight = -100000f;
						// maxHeight was reset just above, so a miss on every segment leaves the
						// sentinel and nothing is accepted.
						for (int j = 0; j < cMechanics.parameters[3]; j++)
						{
							if (x >= cMechanics.paraf[4 + j * 3] && x <= cMechanics.paraf[7 + j * 3])
							{
								// When parameters[1] is 1, the segment at index parameters[2] is
								// replaced by a single height. That height is the entry just after
								// the last path point, and it counts only within 50 units of that
								// entry's x.
								if (j == cMechanics.parameters[2] && cMechanics.parameters[1] == 1)
								{
									if (x >= cMechanics.paraf[7 + cMechanics.parameters[3] * 3] - 50.0f && x <= cMechanics.paraf[7 + cMechanics.parameters[3] * 3] + 50.0f)
									{
										maxHeight = cMechanics.paraf[8 + cMechanics.parameters[3] * 3];
									}
								}
								else
								{
									dx = cMechanics.paraf[7 + j * 3] - cMechanics.paraf[4 + j * 3];
									dy = cMechanics.paraf[8 + j * 3] - cMechanics.paraf[5 + j * 3];
									// Segments narrower than one unit use their start height, so
									// the division below never meets a near-zero width.
									if (dx < 1.0f)
									{
										maxHeight = cMechanics.paraf[5 + j * 3];
									}
									else
									{
										// For example, points (0, 0) and (100, 50) with x = 40
										// give 0 + 50 * 40 / 100 = 20.
										maxHeight = cMechanics.paraf[5 + j * 3] + dy * (x - cMechanics.paraf[4 + j * 3]) / dx;
									}
								}
								break;
							}
						}
						// This is the common acceptance rule. A surface counts only if it is at
						// most 25 above y, which allows a small step up, and higher than the best
						// so far. With y = 100, a surface at 120 is taken and one at 130 is not.
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if (cMechanics.mechanicsId == 4)
					{
						// Id 4 is a surface only while parameters[3] is 0.
						if (cMechanics.parameters[3] == 0)
						{
							maxHeight = cMechanics.topLeft.y;
							// The tolerance grows by parameters[2] * sFixedTime + 10. For example,
							// parameters[2] = 120 with sFixedTime = 1/60 allows a surface up to 37
							// above y instead of 25.
							if (maxHeight - cMechanics.parameters[2] * sFixedTime - 10.0f <= y + 25.0f && maxHeight > height)
							{
								height = maxHeight;
							}
						}
					}
					else if ((cMechanics.mechanicsId == 5) || (cMechanics.mechanicsId == 35))
					{
						// yy and yy2 are the sine offsets at steps parameters[7] and parameters[7]
						// - 1, where parameters[6] steps cover half a turn and parameters[5] is
						// the amplitude. The difference widens the tolerance.
						float rad = cMechanics.parameters[7] * 3.1415926535897931f / (float)cMechanics.parameters[6];
						float yy = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5];
						rad = (cMechanics.parameters[7] - 1) * 3.1415926535897931f / (float)cMechanics.parameters[6];
						float yy2 = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5];
						maxHeight = cMechanics.topLeft.y;
						// For example, with parameters[6] = 60, parameters[5] = 100 and
						// parameters[7] = 30, yy is 100 and yy2 is about 99.86, so the extra
						// margin is about 10.14.
						if (maxHeight - yy + yy2 - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if (((cMechanics.mechanicsId == 8) || (cMechanics.mechanicsId == 60)) || ((cMechanics.mechanicsId == 72) || (cMechanics.mechanicsId == 1508 && cMechanics.parameters[0] == 1)))
					{
						// These ids form a semicircular top. Half the width is the radius, fx1 is
						// x's offset from the centre, and the height is topLeft.y + sqrt(r² -
						// fx1²). With width 200, x at the centre gives +100, and 60 off the centre
						// gives +80.
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dx *= 0.5f;
						float fx1 = x - cMechanics.topLeft.x - dx;
						float fx2 = (dx * dx) - (fx1 * fx1);
						// A negative fx2 means x lies outside the span, so this test alone limits
						// the shape to the mechanic's width.
						if (fx2 >= 0.0f)
						{
							maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(fx2);
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								// Each accepted query moves both top corners of the mechanic down
								// by one unit. Repeated calls therefore keep changing its stored
								// geometry.
								cMechanics.topLeft.y -= 1;
								cMechanics.topRight.y -= 1;
								height = maxHeight;
							}
						}
					}
					else if ((cMechanics.mechanicsId == 9) || (cMechanics.mechanicsId == 37) || (cMechanics.mechanicsId == 38) || (cMechanics.mechanicsId == 39))
					{
					}
					else if ((cMechanics.mechanicsId == 12) || (cMechanics.mechanicsId == PRINCESS_PRECURE_MERMAID) || (cMechanics.mechanicsId == 30) || (cMechanics.mechanicsId == 71))
					{
						// These ids are straight sloped tops through the two corners, interpolated
						// at x. The corners must differ in x for the division to be meaningful.
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dy = cMechanics.topRight.y - cMechanics.topLeft.y;
						maxHeight = cMechanics.topLeft.y + dy * (x - cMechanics.topLeft.x) / dx;
						if (cMechanics.mechanicsId == 71)
						{
							// Id 71 uses the same slope lowered by 100.
							maxHeight -= 100.0f;
						}
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if (cMechanics.mechanicsId == 13)
					{
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						// Id 13 is a circle whose radius is 0.45 of the width and whose top is
						// shifted down by half the width. With width 200, the radius is 90, so x
						// at the centre gives topLeft.y + 90 - 100 = topLeft.y - 10.
						float radius = dx * 0.45f;
						float fx1 = x - cMechanics.topLeft.x - dx * 0.5f;
						if (fx1 * fx1 <= radius * radius)
						{
							maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(radius * radius - fx1 * fx1) - dx * 0.5f;
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								cMechanics.topLeft.y -= 1;
								cMechanics.topRight.y -= 1;
								height = maxHeight;
							}
						}
					}
					else if (cMechanics.mechanicsId == 14)
					{
						// continue skips the beam countdown and the early-exit test at the bottom
						// of the loop for this entry.
						continue;
					}
					else if ((cMechanics.mechanicsId == 15) || (cMechanics.mechanicsId == PRINCESS_PRECURE_FLORA))
					{
						// The tilt comes from parameters[2] in tenths of a degree, scaled by
						// parameters[1]. For example, parameters[2] = 300 (30°) with parameters[1]
						// = 40 gives 20.
						float localHeighy = cMechanics.parameters[1] * UnityEngine.Mathf.Sin((cMechanics.parameters[2] * 0.1f) * 0.0174532924f);
						// Only the outer parameters[0]-wide strips carry a surface. The left strip
						// is lowered by the tilt, the right strip is raised by it, and the middle
						// is treated as empty.
						if (x <= cMechanics.topLeft.x + cMechanics.parameters[0])
						{
							maxHeight = cMechanics.topLeft.y - localHeighy;
						}
						else if (x >= cMechanics.topRight.x - cMechanics.parameters[0])
						{
							maxHeight = cMechanics.topLeft.y + localHeighy;
						}
						else
						{
							maxHeight = -100000f;
						}

						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if (cMechanics.mechanicsId == 19)
					{
						// Id 19 is solid only while parameters[0] does not exceed parameters[1].
						if (cMechanics.parameters[0] <= cMechanics.parameters[1])
						{
							maxHeight = cMechanics.topLeft.y;
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								height = maxHeight;
							}
						}
					}
					else if ((cMechanics.mechanicsId == 21) || (cMechanics.mechanicsId == 22))
					{
						// Like id 14, these also bypass the beam countdown and the early-exit
						// test.
						continue;
					}
					else if (cMechanics.mechanicsId == 32)
					{
						// Id 32 stands 35 above its stored top.
						maxHeight = cMechanics.topLeft.y + 35.0f;
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if ((cMechanics.mechanicsId == 34) || (cMechanics.mechanicsId == 36) || (cMechanics.mechanicsId == 47))
					{
					}
					else if (cMechanics.mechanicsId == 50)
					{
						float dis = 0.0f;
						float maxHeight1 = cMechanics.topLeft.y - dis;
						float maxHeight2 = cMechanics.topLeft.y;
						bool isOn = maxHeight1 <= y && y + 25.0f <= maxHeight2;
						// Id 50 widens the step-up tolerance by 10 and then applies the usual
						// higher-than-best test.
						if (((maxHeight2 - 10.0f) <= y + 25.0f) || isOn)
						{
							if (maxHeight2 > height)
							{
								height = maxHeight2;
							}
						}

					}
					else if (cMechanics.mechanicsId == 1500)
					{
						maxHeight = cMechanics.topLeft.y;
						// This works like id 4, but the growth rate comes from paraf[0] instead of
						// parameters[2].
						if (maxHeight - cMechanics.paraf[0] * sFixedTime - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if (cMechanics.mechanicsId == 1501)
					{
						// The phase comes from paraf[0], with parameters[8] steps per half turn.
						// The offset combines sine (parameters[5]) and cosine (parameters[7])
						// terms.
						float rad = cMechanics.paraf[0] * 3.1415926535897931f / (float)cMechanics.parameters[8];
						float yy = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5] + UnityEngine.Mathf.Cos(rad) * cMechanics.parameters[7];
						// The second sample is taken at the phase sFixedTime * 60 earlier, and the
						// difference between the two samples widens the tolerance.
						rad = (cMechanics.paraf[0] - sFixedTime * 60.0f) * 3.1415926535897931f / (float)cMechanics.parameters[8];
						float yy2 = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5] + UnityEngine.Mathf.Cos(rad) * cMechanics.parameters[7];
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight - yy + yy2 - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if ((cMechanics.mechanicsId == 1502) || (cMechanics.mechanicsId == 1503) || (cMechanics.mechanicsId == 1509))
					{
						// Ids 1502, 1503 and 1509 are flat tops at topLeft.y.
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
					else if (MainGame.IsTankMode && cMechanics.mechanicsId == 6)
					{
						// In tank mode, id 6 is ignored completely and, like the other continue
						// cases, skips the countdown.
						continue;
					}
					else
					{
						// Every id not listed above is a flat top at topLeft.y.
						maxHeight = cMechanics.topLeft.y;
						if (cMechanics.mechanicsId == 6)
						{
							// Outside tank mode, id 6 is a flat top lowered by 98.
							maxHeight -= 98.0f;
						}
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2000)
				{
					// Id 2000's top is raised by parameters[7].
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						maxHeight = cMechanics.topLeft.y + cMechanics.parameters[7];
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2001)
				{
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dy = cMechanics.topRight.y - cMechanics.topLeft.y;
						// Ids 2001 and 2002 interpolate linearly between the two top corners, in
						// the same way as id 12.
						maxHeight = cMechanics.topLeft.y + dy * (x - cMechanics.topLeft.x) / dx;
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2002)
				{
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dy = cMechanics.topRight.y - cMechanics.topLeft.y;
						maxHeight = cMechanics.topLeft.y + dy * (x - cMechanics.topLeft.x) / dx;
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if ((cMechanics.mechanicsId == 2003) || (cMechanics.mechanicsId == 2004))
				{
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dx *= 0.5f;
						float fx1 = x - cMechanics.topLeft.x - dx;
						float fx2 = (dx * dx) - (fx1 * fx1);
						// Same semicircle as ids 8/60/72, including lowering the mechanic by one
						// on each accepted query.
						if (fx2 >= 0.0f)
						{
							maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(fx2);
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								cMechanics.topLeft.y -= 1;
								cMechanics.topRight.y -= 1;
								height = maxHeight;
							}
						}
					}
				}
				else if (cMechanics.mechanicsId == 2006)
				{
					// Id 2006 is active only when parameters[0] is 1. It is excluded when x equals
					// topLeft.x exactly or y equals topLeft.y exactly.
					if ((cMechanics.parameters[0] == 1) && (cMechanics.topLeft.x != x) && (cMechanics.topLeft.y != y) && (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x))
					{
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dx *= 0.5f;
						float fx1 = x - cMechanics.topLeft.x - dx;
						float fx2 = (dx * dx) - (fx1 * fx1);
						if (fx2 >= 0.0f)
						{
							// The semicircle sits 96 above topLeft.y.
							maxHeight = cMechanics.topLeft.y + 96.0f + UnityEngine.Mathf.Sqrt(fx2);
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								cMechanics.topLeft.y -= 1;
								cMechanics.topRight.y -= 1;
								height = maxHeight;
							}
						}
					}
				}
				else if (cMechanics.mechanicsId == 2007)
				{
				}
				else if (cMechanics.mechanicsId == 2008)
				{
					// Id 2008 is ignored once parameters[5] reaches 3.
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x && cMechanics.parameters[5] < 3)
					{
						maxHeight = cMechanics.topLeft.y;
						// Unlike most branches, this sets height without the higher-than-best
						// comparison, so it overrides any earlier result. It also allows 10 extra
						// units of step-up.
						if (maxHeight - 10.0f <= y + 25.0f)
						{
							height = maxHeight;
						}

						// A point within 10 of the top marks the mechanic by setting parameters[5]
						// to 1.
						if (maxHeight - 10.0f <= y && y <= maxHeight + 10.0f)
						{
							cMechanics.parameters[5] = 1;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2009)
				{
					// 変位しない
				}
				else if (cMechanics.mechanicsId == 2010)
				{
					// Boss queries pass through id 2010.
					if (isBoss == false)
					{
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dx *= 0.5f;
						float fx1 = x - cMechanics.topLeft.x - dx;
						float fx2 = (dx * dx) - (fx1 * fx1);
						if (fx2 >= 0.0f)
						{
							maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(fx2);
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								cMechanics.topLeft.y -= 1;
								cMechanics.topRight.y -= 1;
								height = maxHeight;
							}
						}
					}
				}
				else if (cMechanics.mechanicsId == 2011)
				{
					//〇パス
					{
						// Id 2011 is a tilted plank active while parameters[8] > 0. parameters[6]
						// holds its angle in tenths of a degree, and the plank's length is the
						// width minus 50.
						if (cMechanics.parameters[8] > 0)
						{
							if (cMechanics.topRight.x - 50.0f < x && x < cMechanics.topRight.x && (maxHeight - 10.0f) <= y + 25.0f)
							{
								height = maxHeight;
							}

							// dx is the horizontal extent of the tilted plank. min and max bound
							// the x range and are swapped when the tilt makes dx negative.
							dx = UnityEngine.Mathf.Cos(0.0174532924f * ((cMechanics.parameters[6] / 10.0f))) * (cMechanics.topRight.x - cMechanics.topLeft.x - 50.0f);
							float EnemyWidth = ((cMechanics.topRight.x - cMechanics.topLeft.x - 50.0f));
							float min = cMechanics.topRight.x + UnityEngine.Mathf.Cos(0.0174532924f * ((cMechanics.parameters[6] / 100.0f))) * -25.0f;
							float max = cMechanics.topRight.x + UnityEngine.Mathf.Cos(0.0174532924f * ((cMechanics.parameters[6] / 100.0f))) * -25.0f + dx;
							float temp;
							if (min > max)
							{
								temp = min;
								min = max;
								max = temp;
							}
							// (min - x) / (min - max) runs from 0 at min to 1 at max. Two quarters
							// of the turn use that fraction directly and the other two use one
							// minus it.
							if (min <= x && x <= max)
							{
								// Radius between 0 and 360
								if (cMechanics.parameters[6] >= 0 && cMechanics.parameters[6] < 900)
								{
									// For example, parameters[6] = 300 (30°) with a plank length
									// of 200 gives a rise of sin 30° * 200 = 100 at the far end,
									// scaled by the fraction at x.
									maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * ((cMechanics.parameters[6] / 10.0f))) * (EnemyWidth) * ((min - x) / (min - max));
								}
								else if (cMechanics.parameters[6] >= 900 && cMechanics.parameters[6] < 1800)
								{
									maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * ((cMechanics.parameters[6] / 10.0f))) * (EnemyWidth) * (1.0f - (min - x) / (min - max));
								}
								else if (cMechanics.parameters[6] >= 1800 && cMechanics.parameters[6] < 2700)
								{
									maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * ((cMechanics.parameters[6] / 10.0f))) * (EnemyWidth) * (1.0f - (min - x) / (min - max));
								}
								else if (cMechanics.parameters[6] >= 2700 && cMechanics.parameters[6] < 3600)
								{
									maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * ((cMechanics.parameters[6] / 10.0f))) * (EnemyWidth) * ((min - x) / (min - max));
								} // Radius between 0 and 360

								// This takes the plank height with a 10-unit extra tolerance and
								// overrides earlier results without comparing them.
								if (maxHeight - 10.0f <= y + 25.0f)
								{
									height = maxHeight;
								}
							}
						}
					}
				}
				else if (cMechanics.mechanicsId == 2012)
				{
					// 大型シャンデリー

					float vt = cMechanics.parameters[5] - 180;

					// Id 2012 is a swinging platform 320 wide. wy is its angle in degrees: 270
					// plus a swing of parameters[1] * 0.1 degrees scaled by the cosine of
					// parameters[3] tenths of a degree. vt, which is parameters[5] - 180, moves
					// the platform along that angle.
					float wx = 640.0f / 2;
					float wy = 270.0f + cMechanics.parameters[1] * 0.1f * UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.parameters[3] * 0.1f));

					// 初期値
					float vLeftX = (cMechanics.topLeft.x);
					// The two ends lie 160 units either side of the centre, perpendicular to the
					// angle. For example, with parameters[1] = 0, wy is 270, the ends are at
					// topLeft.x ± 160, and both are at topLeft.y - vt.
					vLeftX += UnityEngine.Mathf.Cos(0.0174532924f * wy) * vt;
					vLeftX -= UnityEngine.Mathf.Cos(0.0174532924f * (wy + 90.0f)) * (wx * 0.5f);

					float vLeftXMax = (cMechanics.topLeft.x);
					vLeftXMax += UnityEngine.Mathf.Cos(0.0174532924f * wy) * vt;
					vLeftXMax += UnityEngine.Mathf.Cos(0.0174532924f * (wy + 90.0f)) * (wx * 0.5f);

					float vLeftY = (cMechanics.topLeft.y);
					vLeftY += UnityEngine.Mathf.Sin(0.0174532924f * wy) * vt;
					vLeftY -= UnityEngine.Mathf.Sin(0.0174532924f * (wy + 90.0f)) * (wx * 0.5f);

					float vLeftYMax = (cMechanics.topLeft.y);
					vLeftYMax += UnityEngine.Mathf.Sin(0.0174532924f * wy) * vt;
					vLeftYMax += UnityEngine.Mathf.Sin(0.0174532924f * (wy + 90.0f)) * (wx * 0.5f);

					// Both formulas give the same line between the two ends. If wy drops below
					// 180, neither runs, and maxHeight keeps whatever value it already held.
					if (wy >= 270.0f)
					{
						maxHeight = vLeftY + (vLeftYMax - vLeftY) * ((x - vLeftX) / (vLeftXMax - vLeftX));
					}
					else if (wy >= 180.0f)
					{
						maxHeight = vLeftYMax + (vLeftY - vLeftYMax) * (1.0f - (x - vLeftX) / (vLeftXMax - vLeftX));
					}

					// The point must be within 10 vertically of the platform. When it is, height
					// is overwritten without comparison.
					if (vLeftX <= x && x <= vLeftXMax && (maxHeight - 10.0f) <= y && y <= maxHeight + 10.0f)
					{
						// parameters[6] acts as a once-only latch, so the landing sound plays on
						// the first contact only.
						if (cMechanics.parameters[6] == 0)
						{
							AudioManager.SeOut(SeDataIndex.SE_MECHA_LAND_ON_CHANDELIER);
							cMechanics.parameters[6] = 1;
						}
						height = maxHeight;
					}
				}
				else if (cMechanics.mechanicsId == 2013)
				{
					bool isOkay = false;
					// Id 2013 has three straight segments in a frame rotated by paraf[2] degrees
					// around topLeft. Each end is found by moving along angle + 90 and then along
					// angle + 180 or angle. At angle 0, the first segment runs flat from topLeft.x
					// - 720 to topLeft.x - 200 at topLeft.y + 255.
					float d2 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 255.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 180.0f)) * 720.0f;
					float d3 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 255.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 180.0f)) * 720.0f;
					float d4 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 255.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 180.0f)) * 200.0f;
					float d5 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 255.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 180.0f)) * 200.0f;
					dx = d4 - d2;
					dy = d5 - d3;
					float d2x = x - d2;
					float d3y = d2x / dx;
					float d4y = d3 + dy * d3y;
					// The first segment needs y within ±10, while the later ones accept ±50. The
					// first segment that matches sets height by overwrite, and the isOkay checks
					// keep later segments from replacing it.
					if (d2 < x && x < d4 && d4y - 10.0f < y && y < d4y + 10.0f)
					{
						height = (d4y);
						isOkay = true;
					}
					if (!isOkay)
					{
						// The second segment runs from 400 back to 100 forward, at 470 out along
						// the perpendicular.
						float d5x = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 470.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 180.0f)) * 400.0f;
						float d6 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 470.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 180.0f)) * 400.0f;
						float d7 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 470.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 100.0f;
						float d8 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 470.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 100.0f;
						dx = d7 - d5x;
						dy = d8 - d6;
						float d5y = x - d5x;
						float d6y = d5y / dx;
						float d7y = d6 + dy * d6y;
						if (d5x < x && x < d7 && d7y - 50.0f < y && y < d7y + 50.0f)
						{
							height = (d7y);
							isOkay = true;
						}
					}

					if (!isOkay)
					{
						// The third segment starts 380 forward and extends a further 170, at 480
						// out along the perpendicular.
						float d9 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 480.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 380.0f;
						float d10 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 480.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 380.0f;
						float d11 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 480.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 380.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 170.0f;
						float d12 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 90.0f)) * 480.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 380.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[2] + 0.0f)) * 170.0f;
						dx = d11 - d9;
						dy = d12 - d10;
						float d9x = x - d9;
						float d10y = d9x / dx;
						float d11y = d10 + dy * d10y;
						if (d9 < x && x < d11 && d11y - 50.0f < y && y < d11y + 50.0f)
						{
							height = (d11y);
							isOkay = true;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2014)
				{
					bool isOkay = false;
					// Id 2014 uses the same scheme with angle paraf[1] and two segments. The first
					// is 1160 long at 480 out, and the second is 1440 long at 90 out.
					if (!isOkay)
					{
						float d5x = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 480.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 180.0f)) * 580.0f;
						float d6 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 480.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 180.0f)) * 580.0f;
						float d7 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 480.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 0.0f)) * 580.0f;
						float d8 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 480.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 0.0f)) * 580.0f;
						dx = d7 - d5x;
						dy = d8 - d6;
						float d5y = x - d5x;
						float d6y = d5y / dx;
						float d7y = d6 + dy * d6y;
						if (d5x < x && x < d7 && d7y - 50.0f < y && y < d7y + 50.0f)
						{
							height = (d7y);
							isOkay = true;
						}
					}

					if (!isOkay)
					{
						float d9 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 90.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 180.0f)) * 720.0f;
						float d10 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 90.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 180.0f)) * 720.0f;
						float d11 = cMechanics.topLeft.x + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 90.0f + UnityEngine.Mathf.Cos(0.0174532924f * (cMechanics.paraf[1] + 0.0f)) * 720.0f;
						float d12 = cMechanics.topLeft.y + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 90.0f)) * 90.0f + UnityEngine.Mathf.Sin(0.0174532924f * (cMechanics.paraf[1] + 0.0f)) * 720.0f;
						dx = d11 - d9;
						dy = d12 - d10;
						float d9x = x - d9;
						float d10y = d9x / dx;
						float d11y = d10 + dy * d10y;
						if (d9 < x && x < d11 && d11y - 50.0f < y && y < d11y + 50.0f)
						{
							height = (d11y);
							isOkay = true;
						}
					}
				}
				else if ((cMechanics.mechanicsId == 2015) || (cMechanics.mechanicsId == 2016))
				{
					// Ids 2015 and 2016 use the same paraf path layout and special-entry rule as
					// id 1.
					maxHeight = -100000f;
					for (int j = 0; j < cMechanics.parameters[3]; j++)
					{
						if (x >= cMechanics.paraf[4 + j * 3] && x <= cMechanics.paraf[7 + j * 3])
						{
							if (j == cMechanics.parameters[2] && cMechanics.parameters[1] == 1)
							{
								if (x >= cMechanics.paraf[7 + cMechanics.parameters[3] * 3] - 50.0f && x <= cMechanics.paraf[7 + cMechanics.parameters[3] * 3] + 50.0f)
								{
									maxHeight = cMechanics.paraf[8 + cMechanics.parameters[3] * 3];
								}
							}
							else
							{
								dx = cMechanics.paraf[7 + j * 3] - cMechanics.paraf[4 + j * 3];
								dy = cMechanics.paraf[8 + j * 3] - cMechanics.paraf[5 + j * 3];
								if (dx < 1.0f)
								{
									maxHeight = cMechanics.paraf[5 + j * 3];
								}
								else
								{
									maxHeight = cMechanics.paraf[5 + j * 3] + dy * (x - cMechanics.paraf[4 + j * 3]) / dx;
								}
							}
							break;
						}
					}
					if (maxHeight <= y + 25.0f && maxHeight > height)
					{
						height = maxHeight;
					}
				}
				else if (cMechanics.mechanicsId == 2017)
				{
				}
				else if (cMechanics.mechanicsId == 2018)
				{
				}
				else if (cMechanics.mechanicsId == 2019)
				{
				}
				else if (cMechanics.mechanicsId == 2020)
				{
				}
				else if (cMechanics.mechanicsId == 2021)
				{
					// This semicircle has no separate span check. The fx2 test already limits it
					// to the mechanic's width.
					dx = cMechanics.topRight.x - cMechanics.topLeft.x;
					dx *= 0.5f;
					float fx1 = x - cMechanics.topLeft.x - dx;
					float fx2 = (dx * dx) - (fx1 * fx1);
					if (fx2 >= 0.0f)
					{
						maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(fx2);
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							cMechanics.topLeft.y -= 1;
							cMechanics.topRight.y -= 1;
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2022)
				{
				}
				else if (cMechanics.mechanicsId == 2023)
				{
				}
				else if (cMechanics.mechanicsId == 2024)
				{
				}
				else if (cMechanics.mechanicsId == 2026)
				{
					//床
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						dx = cMechanics.topRight.x - cMechanics.topLeft.x;
						dx *= 0.5f;
						float fx1 = x - cMechanics.topLeft.x - dx;
						float fx2 = (dx * dx) - (fx1 * fx1);
						if (fx2 >= 0.0f)
						{
							//中央
							maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(fx2);
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								cMechanics.topLeft.y -= 1;
								cMechanics.topRight.y -= 1;
								height = maxHeight;
							}
						}
					}
				}
				else if (cMechanics.mechanicsId == 2029)
				{
					// Ids 2029 and 2030 match id 4's behaviour and also check the x span
					// themselves.
					if ((cMechanics.parameters[3] == 0) && (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x))
					{
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight - cMechanics.parameters[2] * sFixedTime - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2030)
				{
					if ((cMechanics.parameters[3] == 0) && (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x))
					{
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight - cMechanics.parameters[2] * sFixedTime - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2031)
				{
					// Id 2031 matches id 5's sine-step tolerance and also checks the x span.
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						float rad = cMechanics.parameters[7] * 3.1415926535897931f / (float)cMechanics.parameters[6];
						float yy = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5];
						rad = (cMechanics.parameters[7] - 1) * 3.1415926535897931f / (float)cMechanics.parameters[6];
						float yy2 = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5];
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight - yy + yy2 - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2032)
				{
				}
				else if (cMechanics.mechanicsId == 2033) {
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x) {
						maxHeight = cMechanics.topLeft.y;
						maxHeight -= 98.0f;
					}
				}
				else if (cMechanics.mechanicsId == 2034)
				{
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							height = cMechanics.topLeft.y;
							// Id 2034 is a switch floor. Its trigger logic runs on each accepted
							// query, but only when the player's own character is not a rival.
							if (mMainGame.GetMySeltabex().IsRival() == false)
							{
								Mechanics tMechanics = null;
								int off = 0;

								// parameters[1] chooses the mode. Mode 0 runs on every accepted
								// query without reading or clearing its own parameters[2].
								if (cMechanics.parameters[1] == 0) // 初めて床に触れたら起動
								{
									// The target ids in parameters[4] to parameters[8] are shifted
									// by -2 unless the position looked up for parameters[3] equals
									// this mechanic's id.
									int localMechanicsPosition = GetCourceMechanicsPosition(cMechanics.parameters[3]);
									if (localMechanicsPosition == cMechanics.id)
									{
										off = 0;
									}
									else if (localMechanicsPosition != cMechanics.id)
									{
										off = -2;
									}

									// Modes 0 and 1 arm the first listed target that is itself an
									// id 2034 by setting its parameters[2] to 1, then stop. Slots
									// holding 0 or less are skipped.
									for (int k = 0; k < 5; k++)
									{
										if (cMechanics.parameters[4 + k] > 0)
										{
											tMechanics = GetCourceMechanics(cMechanics.parameters[4 + k] + off);
											if (tMechanics != null && (tMechanics.mechanicsId == 2034))
											{
												tMechanics.parameters[2] = 1;
												break;
											}
										}
									}
								}
								else if (cMechanics.parameters[1] == 1) // 何度も可
								{
									// Mode 1 fires only while it is armed, and it disarms itself
									// first, so each arming produces one relay.
									if (cMechanics.parameters[2] == 1)
									{
										cMechanics.parameters[2] = 0;
										int localMechanicsPosition = GetCourceMechanicsPosition(cMechanics.parameters[3]);
										if (localMechanicsPosition == cMechanics.id)
										{
											off = 0;
										}
										else if (localMechanicsPosition != cMechanics.id)
										{
											off = -2;
										}

										for (int k = 0; k < 5; k++)
										{
											if (cMechanics.parameters[4 + k] > 0)
											{
												tMechanics = GetCourceMechanics(cMechanics.parameters[4 + k] + off);
												if (tMechanics != null && (tMechanics.mechanicsId == 2034))
												{
													tMechanics.parameters[2] = 1;
													break;
												}
											}
										}
									}
								}
								else if (cMechanics.parameters[1] == 2) // 2段階目
								{
									// Mode 2 also fires only when armed. It applies an activation
									// to every listed target, not just the first one.
									if (cMechanics.parameters[2] == 1)
									{
										cMechanics.parameters[2] = 0;

										int localMechanicsPosition = GetCourceMechanicsPosition(cMechanics.parameters[3]);

										if (localMechanicsPosition == cMechanics.id)
										{
											off = 0;
										}
										else if (localMechanicsPosition != cMechanics.id)
										{
											off = -2;
										}


										for (int k = 0; k < 5; k++)
										{
											if (cMechanics.parameters[4 + k] > 0)
											{
												// 対象物を変化させる
												tMechanics = GetCourceMechanics(cMechanics.parameters[4 + k] + off);
												if (tMechanics != null)
												{
													// The order of the checks matters. Exact ids are
													// tested first, then the ranges from highest to
													// lowest. For example, 2045 hits its own case, 2050
													// falls to the 2049-and-above rule, and 550 falls to
													// the 500-and-above rule.
													if (tMechanics.mechanicsId == 1)
													{
														tMechanics.parameters[1] = 1; // 動く床
													}
													else if ((tMechanics.mechanicsId == 4) || (tMechanics.mechanicsId == 8) || (tMechanics.mechanicsId == 60) || (tMechanics.mechanicsId == 72) || (tMechanics.mechanicsId == 1600))
													{
														tMechanics.parameters[0] = 0; // 遅延
													}
													else if (tMechanics.mechanicsId == 5)
													{
														// Id 5 targets are reset only when MainGame.IsDX3 is
														// set.
														if (MainGame.IsDX3)
														{
															tMechanics.parameters[7] = 0;
														}
													}
													else if (tMechanics.mechanicsId == 11)
													{
														tMechanics.parameters[6] = 0; // Awake
														// The timing is rounded half up. For example,
														// mechaMoveTiming = 2.5 stores 3.
														tMechanics.parameters[7] = (int)(mechaMoveTiming + 0.5f); // Timing
													}
													else if (tMechanics.mechanicsId == 12)
													{
														tMechanics.parameters[6] = 0; // Awake
														tMechanics.parameters[7] = 0; // Original Floor
													}
													else if ((tMechanics.mechanicsId == PRINCESS_PRECURE_MERMAID) || (tMechanics.mechanicsId == 71))
													{
														tMechanics.parameters[2] = 1; // activation
													}
													else if (tMechanics.mechanicsId == 600)
													{
														
													}
													else if (tMechanics.mechanicsId == 501) // ライバル 
													{
														// An exact 501 target adds a rival with the position
														// and settings stored on that target.
														mMainGame.AddRival(tMechanics.topLeft.x, tMechanics.topLeft.y, tMechanics.parameters[1], tMechanics.parameters[2], tMechanics.parameters[3]);
													}

													else if (tMechanics.mechanicsId == 2000) // 可動式ジャンプ台
													{
														tMechanics.parameters[6] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2002) // たん色マラコンビネーション
													{
														tMechanics.parameters[0] = 1; // in
														tMechanics.parameters[11] = 0; // Forced jump
													}
													else if ((tMechanics.mechanicsId == 2003) || (tMechanics.mechanicsId == 2004))// 黒骨＆だいだい骨
													{
														tMechanics.parameters[0] = 0; // in
													}
													else if (tMechanics.mechanicsId == 2008) // 回転する床
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if ((tMechanics.mechanicsId == 2010) && (isBoss == false)) // ばね
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2011) // 動く床
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2012) // 回転する床
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2013) // 動く骨
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2014) // 動く骨
													{
														tMechanics.parameters[0] = 1; // in
													}

													else if (tMechanics.mechanicsId == 2019) // 回転するアーチ
													{
														tMechanics.parameters[0] = 1; // in
													}

													else if (tMechanics.mechanicsId == 2021) // ばね
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2024) // 動くつる
													{
														tMechanics.parameters[1] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2029) // かめ
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2030) // かめかめ
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2031) // かめかめわ
													{
														tMechanics.parameters[7] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2035)
													{
														tMechanics.parameters[3] = 1;
													}
													else if (tMechanics.mechanicsId == 2041) // ばね付きのルパパト床
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2045) // かめ
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2046) // かめかめ
													{
														tMechanics.parameters[0] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2047) // かめかめわ
													{
														tMechanics.parameters[7] = 1; // in
													}
													else if (tMechanics.mechanicsId == 2048) // ばね付きのルパパト床
													{
														tMechanics.parameters[0] = 1; // in
													}

													else if (tMechanics.mechanicsId >= 2049)
													{
														// Targets with id 2049 or above that were not
														// matched earlier get parameters[3] cleared. Those
														// from 2000 to 2048 with no case of their own are
														// left unchanged.
														tMechanics.parameters[3] = 0;
													}
													else if ((tMechanics.mechanicsId >= 2000))
													{
													}
													else if (tMechanics.mechanicsId >= 500) // ライバル 
													{
														// Remaining ids from 500 to 1999 add a rival at the
														// target's corner with fixed settings 30, 300 and 2.
														mMainGame.AddRival(tMechanics.topLeft.x, tMechanics.topLeft.y, 30, 300, 2);
													}
													else if (tMechanics.mechanicsId >= 400)
													{
														// Ids 400 to 499 get parameters[3] cleared.
														tMechanics.parameters[3] = 0; // alpha方向
													}

													else if ((tMechanics.mechanicsId == 175) && (isBoss == false)) // 可動トビー二
													{
														// Id 175 is reset only for non-boss queries, and
														// only reaches this case because it lies below all
														// the range rules above.
														tMechanics.parameters[0] = 0; // not in
														tMechanics.parameters[13] = 0; // speed
													}
													else if (tMechanics.mechanicsId >= HANAMIZU_DEPTH)
													{
														tMechanics.parameters[1] = 0; // 変化解除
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
				else if (cMechanics.mechanicsId == 2035) {

				}
				else if (cMechanics.mechanicsId == 2036)
				{
				}
				else if (cMechanics.mechanicsId == 2037)
				{
				}
				else if (cMechanics.mechanicsId == 2038)
				{
				}
				else if (cMechanics.mechanicsId == 2040)
				{
				}
				else if (cMechanics.mechanicsId == 2043)
				{
				}
				else if (cMechanics.mechanicsId == 2039)
				{
				}
				else if (cMechanics.mechanicsId == 2041)
				{
					//床

					dx = cMechanics.topRight.x - cMechanics.topLeft.x;
					// Ids 2041 and 2048 are semicircles of the same form as id 2021, including the
					// one-unit lowering on each accepted query.
					dx *= 0.5f;
					float fx1 = x - cMechanics.topLeft.x - dx;
					float fx2 = (dx * dx) - (fx1 * fx1);
					if (fx2 >= 0.0f)
					{
						//中央
						maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(fx2);
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							cMechanics.topLeft.y -= 1;
							cMechanics.topRight.y -= 1;
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2042)
				{

				}
				else if (cMechanics.mechanicsId == 2044) // かめ
				{
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						maxHeight = cMechanics.topLeft.y;
						maxHeight -= 98.0f;
					}
				}
				else if (cMechanics.mechanicsId == 2045) // かめ
				{
					if ((cMechanics.parameters[3] == 0) && (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x))
					{
						// Ids 2045 and 2046 copy the id 4 rule with a span check, and id 2047
						// copies id 5.
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight - cMechanics.parameters[2] * sFixedTime - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2046) // かめかめ
				{
					if ((cMechanics.parameters[3] == 0) && (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x))
					{
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight - cMechanics.parameters[2] * sFixedTime - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2047) // かめかめか
				{
					if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
					{
						float rad = cMechanics.parameters[7] * 3.1415926535897931f / (float)cMechanics.parameters[6];
						float yy = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5];
						rad = (cMechanics.parameters[7] - 1) * 3.1415926535897931f / (float)cMechanics.parameters[6];
						float yy2 = UnityEngine.Mathf.Sin(rad) * cMechanics.parameters[5];
						maxHeight = cMechanics.topLeft.y;
						if (maxHeight - yy + yy2 - 10.0f <= y + 25.0f && maxHeight > height)
						{
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2048)
				{
					//床

					dx = cMechanics.topRight.x - cMechanics.topLeft.x;
					dx *= 0.5f;
					float fx1 = x - cMechanics.topLeft.x - dx;
					float fx2 = (dx * dx) - (fx1 * fx1);
					if (fx2 >= 0.0f)
					{
						//中央
						maxHeight = cMechanics.topLeft.y + UnityEngine.Mathf.Sqrt(dx * dx - fx1 * fx1);
						if (maxHeight <= y + 25.0f && maxHeight > height)
						{
							cMechanics.topLeft.y -= 1;
							cMechanics.topRight.y -= 1;
							height = maxHeight;
						}
					}
				}
				else if (cMechanics.mechanicsId == 2051)
				{

				}
				else if (cMechanics.mechanicsId == 2055)
				{
				}
				else if (cMechanics.mechanicsId == 2056)
				{
					// Id 2056 is solid only while the player's flora timer is positive.
					if (mMainGame.GetMySeltabex().GetPrincessPrecureCureFloraTimer() > 0.0f)
					{
						if (cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
						{
							maxHeight = cMechanics.topLeft.y;
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								height = cMechanics.topLeft.y;
								// The first contact within 50 above the top sets parameters[0] to
								// 1 and clears parameters[1]. Because of the parameters[0] == 0
								// test, this happens once per reset.
								if (maxHeight <= y + 25.0f && maxHeight + 50.0f >= y + 25.0f && cMechanics.parameters[0] == 0)
								{
									cMechanics.parameters[0] = 1;
									cMechanics.parameters[1] = 0;
								}
							}
						}
					}
				}
				else if (cMechanics.mechanicsId == 2057)
				{
					// Id 2057 is considered only when seltabexF is set.
					if (seltabexF)
					{
						if (mMainGame.GetMySeltabex().GetPrincessPrecureCureMermaidTimer() > 0.0f && cMechanics.topLeft.x <= x && cMechanics.topRight.x >= x)
						{
							maxHeight = cMechanics.topLeft.y;
							if (maxHeight <= y + 25.0f && maxHeight > height)
							{
								height = cMechanics.topLeft.y;
							}
							// A point within 25 below to 5 above the top marks the mechanic as
							// stood on (state 2, with parameters[2] set to 255). Leaving that band
							// afterwards drops the state to 1.
							if (maxHeight <= y + 25.0f && maxHeight >= y - 5.0f)
							{
								cMechanics.parameters[0] = 2;
								cMechanics.parameters[2] = 255;
							}
							else if (cMechanics.parameters[0] == 2)
							{
								// Withdrawn
								cMechanics.parameters[0] = 1;
							}
						}
						else
						{
							// With the timer expired or x outside the span, the state resets to 0.
							cMechanics.parameters[0] = 0;
						}
					}
				}
				// Every mechanic that reaches this point counts against the beam total. The
				// entries that ended with continue do not.
				if (cMechanics.isBeam)
				{
					backCount--;
				}
				// Once all beams have been passed, the scan stops at the first skippable mechanic
				// whose left edge is more than 110 beyond x. Later entries are not consulted.
				if (backCount <= 0 && cMechanics.skipOkay && cMechanics.topLeft.x > x + 110.0f)
				{
					break;
				}
			}
			
		}
		// The bump applies only when a real surface was found, so the sentinel is returned
		// unchanged.
		if (height > -10000.0f)
		{
			if (x > 0.0f)
			{
				// x is split into 140-unit cells, wrapped by the constant used as the modulus, to
				// pick a dekoBoko entry. For example, x = 300 falls in cell 2.
				int dekoIndex = ((int)(x / 140.0f)) % PRINCESS_PRECURE_FLORA;
				if (dekoIndex < 0)
				{
					dekoIndex = 0;
				}
				// Only a quarter of the stored value is added. For example, an entry of 8 raises
				// the height by 2.
				height += dekoBoko[dekoIndex] * 0.25f;
			}
		}
		// The result is the highest accepted surface plus the bump, or -100000 when nothing was
		// found.
		return height;
	}
}
