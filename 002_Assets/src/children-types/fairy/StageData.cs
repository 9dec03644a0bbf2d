/*
 * Holds a course outline and a list of mechanics, and answers two per-position queries against
 * them. IsCoin scans the mechanics from mechaPtr and uses the mechanicsId to choose a hit test: a
 * box, a circle or a right-edge check. It returns the first mechanic that matches, and some
 * matches also write into parameters. GetHeightLayerZero interpolates a height along the course1
 * polyline from course1ptr. Both lists must be assigned before either query runs, because each
 * method reads Count first.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class StageData : MonoBehaviour {
		
		/// <summary>
		/// Read only to compare GetTheme() against the three theme constants that gate ids 2058 to
		/// 2060.
		/// </summary>
		public MainGame mMainGame;
		
		/// <summary>
		/// Starting index for GetHeightLayerZero; points before it are never examined.
		/// </summary>
		private int course1ptr;
		/// <summary>
		/// Starting index for the IsCoin scan, except for the orgel branch, which walks the whole
		/// list from 0.
		/// </summary>
		private int mechaPtr;
		
		private const int HANAMIZU_DEPTH = 100;
		private const int PRINCESS_PRECURE_FLORA = 16;
		private const int PRINCESS_PRECURE_MERMAID = 17;
		private const int PRINCESS_PRECURE_TWINKLE = 18;
		
		public GameObject m_boss;
		
		private List<Vector2> course1;
		private List <Mechanics> mechanics;
		
		public Mechanics IsCoin(float x, float y, float r) {
			if (mechanics.Count > 0) {
				for (int i = mechaPtr; i < mechanics.Count; i++) {
					Mechanics m = mechanics[i];
					int MID = m.mechanicsId - HANAMIZU_DEPTH;
					// MID 98 is id 198, which matches as soon as its left edge is at most 50 to
					// the right of x, whatever the y.
					if (MID == 98) {
						if (m.topLeft.x <= x + 50.0f) {
							return m;
						}
					} else if (MID == 75) {
						// Box test around the top edge: 50 of slack on each side in x, and in y
						// from 100 below to 110 above the point.
						if (m.topLeft.x <= x + 50.0f && 
							m.topRight.x >= x - 50.0f && 
							y + 50.0f + 50.0f >= m.topLeft.y && 
							y - 50.0f - 50.0f - 10.0f <= m.topLeft.y) {
							return m;
						}
					} else if ((MID >= 0 && MID < 200)) {
						if (MID == 99) {
							MID = 4;
						} else if (MID >= 80) {
							MID = 3;
						} else if (MID >= 2) {
							MID = 2;
						}
						if (m.topLeft.x <= x + 50.0f && 
							m.topRight.x >= x - 50.0f && 
							y + 50.0f + 50.0f >= m.topLeft.y && 
							y - 50.0f - 50.0f <= m.topLeft.y) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2005) {
						Vector2 c;
						// Circle test whose radius is half of parameters[3] plus 50; for example,
						// parameters[3] = 100 gives a threshold of 100.
						float d = m.parameters[3];
						c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
						c.y = m.topLeft.y;
						if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y - c.y) * (y - c.y)) < d * 0.5f + 50.0f) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2018) {
						// ミニボス
						Vector2 c;
						// The centre sits 100 right and 100 below topLeft, with a 200 radius. A
						// hit calls the boss component when m_boss is set, then clears
						// parameters[2] before returning.
						c.x = m.topLeft.x + 100.0f;
						c.y = m.topLeft.y + 100.0f;
						float dx;
						float dy;
						dx = c.x - x;
						dy = c.y - y;
						if (Mathf.Sqrt(dx * dx + dy * dy) < 200.0f) {
							if (m_boss != null) {
								m_boss.GetComponent<Boss>().MakeSeltabexAttack(m);		
							}
							m.parameters[2] = 0;
							return m;
						}
						
					} else if (MID + HANAMIZU_DEPTH == 2025) {
						// オルゴール
						float s = m.topRight.x - m.topLeft.x;
						Vector2 c;
						c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
						// The centre lies half the width below the top edge, and the point's y is
						// shifted by 50. With topLeft (0,0) and topRight (200,0), the centre is
						// (100,100), so the point (100,50) hits at distance 0.
						c.y = m.topLeft.y + s * 0.5f;
						if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
							// A hit sets parameters[0] to 300, then sets a flag slot to 1 on every
							// mechanic in the list whose id is listed below; the slot index
							// depends on the id.
							m.parameters[0] = 300;
							
							int i2;
							for (i2 = 0; i2 < mechanics.Count; i2++) {
								switch (mechanics[i2].mechanicsId) {
								case 4:
									mechanics[i2].parameters[5] = 1;	
									break;
								case 18:
									mechanics[i2].parameters[5] = 1;	
									break;
								case 5:
									mechanics[i2].parameters[9] = 1;	
									break;
								case 8:
									mechanics[i2].parameters[4] = 1;	
									break;
								case 11:
									mechanics[i2].parameters[8] = 1;	
									break;
								case 36:
									mechanics[i2].parameters[10] = 1;	
									break;
								case 2023:
									mechanics[i2].parameters[10] = 1;	
									break;
								case 2026:
									mechanics[i2].parameters[9] = 1;	
									break;
								default :
									break;
								}
							}
							return m;						
						}
					} else if (MID + HANAMIZU_DEPTH == 2027) {
						// 遅格好
						float s = m.topRight.x - m.topLeft.x;
						Vector2 c;
						c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
						c.y = m.topLeft.y + s * 0.5f;
						if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 60.0f - c.y) * (y + 60.0f - c.y)) < 90.0f) {
							return m;						
						}
					} else if (MID + HANAMIZU_DEPTH == 2028) {
						// 特急
						float s = m.topRight.x - m.topLeft.x;
						Vector2 c;
						c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
						c.y = m.topLeft.y + s * 0.5f;
						if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
							return m;						
						}
					} else if (MID + HANAMIZU_DEPTH == 2035) {
						// 地面壊れ
						if (m.parameters[3] == 1 && 
							m.topLeft.x <= x + 50.0f && 
							m.topRight.x >= x - 50.0f && 
							y + 50.0f + 50.0f >= m.topLeft.y && 
							y - 50.0f - 50.0f <= m.topLeft.y) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2036) {
						// うろこ
						if (m.parameters[0] != HANAMIZU_DEPTH && 
							m.topLeft.x - 50.0f <= x &&
							m.topRight.x + 50.0f >= x  && 
							y >= m.topLeft.y - 20.0f && 
							y <= m.topLeft.y + 200.0f) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2037) {
						// ヒレ
						if (m.parameters[0] != HANAMIZU_DEPTH && 
							m.topLeft.x - 50.0f <= x &&
							m.topRight.x + 50.0f >= x  && 
							y >= m.topLeft.y - 20.0f && 
							y <= m.topLeft.y + 200.0f) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2038) {
						// トサカ
						if (m.parameters[0] != HANAMIZU_DEPTH && 
							m.topLeft.x - 50.0f <= x &&
							m.topRight.x + 50.0f >= x  && 
							y >= m.topLeft.y - 20.0f && 
							y <= m.topLeft.y + 200.0f) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2040) {
						// お薬箱
						if (m.parameters[0] != HANAMIZU_DEPTH && 
							m.topLeft.x - 50.0f <= x &&
							m.topRight.x + 50.0f >= x  && 
							y >= m.topLeft.y - 20.0f && 
							y <= m.topLeft.y + 200.0f) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2043) {
						// ミッションバッヂ
						if (m.parameters[0] != HANAMIZU_DEPTH && 
							m.topLeft.x - 50.0f <= x &&
							m.topRight.x + 50.0f >= x  && 
							y >= m.topLeft.y - 20.0f && 
							y <= m.topLeft.y + 200.0f) {
							return m;
						}
					} else if (MID + HANAMIZU_DEPTH == 2052) {
						// アローン
						if (m.parameters[0] == 0) {
							float s = m.topRight.x - m.topLeft.x;
							Vector2 c;
							c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
							c.y = m.topLeft.y + s * 0.5f;
							if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
								return m;						
							}
						}
					} else if (MID + HANAMIZU_DEPTH == 2053) {
						// オワターレ
						if (m.parameters[0] == 0) {
							float s = m.topRight.x - m.topLeft.x;
							Vector2 c;
							c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
							c.y = m.topLeft.y + s * 0.5f;
							if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
								return m;						
							}
						}
					} else if (MID + HANAMIZU_DEPTH == 2054) {
						// ラビリンス
						if (m.parameters[0] == 0) {
							float s = m.topRight.x - m.topLeft.x;
							Vector2 c;
							c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
							c.y = m.topLeft.y + s * 0.5f;
							if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
								return m;						
							}
						}
					} else if (MID + HANAMIZU_DEPTH == 2055) {
						// 「本物」のクイーン・ベタープリキュアー
					} else if (MID + HANAMIZU_DEPTH == 2058 && mMainGame.GetTheme() == PRINCESS_PRECURE_FLORA) {
						// キュアフローラ
						float s = m.topRight.x - m.topLeft.x;
						Vector2 c;
						c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
						c.y = m.topLeft.y + s * 0.5f;
						if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
							return m;						
						}
					} else if (MID + HANAMIZU_DEPTH == 2059 && mMainGame.GetTheme() == PRINCESS_PRECURE_MERMAID) {
						// キュアマーメイド
						float s = m.topRight.x - m.topLeft.x;
						Vector2 c;
						c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
						c.y = m.topLeft.y + s * 0.5f;
						if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
							return m;						
						}
					} else if (MID + HANAMIZU_DEPTH == 2060 && mMainGame.GetTheme() == PRINCESS_PRECURE_TWINKLE) {
						// キュアトゥインクル
						float s = m.topRight.x - m.topLeft.x;
						Vector2 c;
						c.x = (m.topRight.x + m.topLeft.x) * 0.5f;
						c.y = m.topLeft.y + s * 0.5f;
						if (Mathf.Sqrt((x - c.x) * (x - c.x) + (y + 50.0f - c.y) * (y + 50.0f - c.y)) < 100.0f) {
							return m;						
						}
					}
					// Reached only when this mechanic missed. The scan stops at a skippable
					// mechanic whose left edge lies more than r to the right of x, so entries
					// after it are not checked.
					if (m.skipOkay && m.topLeft.x > x + r) {
						break;
					}
				}
			}
			// Also returned when the list is empty.
			return null;
		}

		
		/// <summary>
		/// Returns the course height at x by linear interpolation on the first segment from
		/// course1ptr that spans x. It returns -100000 when there are fewer than two points or no
		/// segment spans x.
		/// </summary>
		private float GetHeightLayerZero(float x, float y) {
			float y2 = -100000.0f;
			if (course1.Count >= 2) {
				for (int i = course1ptr; i < course1.Count - 1; i++) {
					if (course1[i].x <= x) {
						if (course1[i + 1].x >= x) {
							float dx = course1[i + 1].x - course1[i].x;
							float dy = course1[i + 1].y - course1[i].y;
							if (dx == 0.0f) {
								y2 = course1[i].y;
							} else {
								// For example, with points (0,0) and (100,50) and x = 40, the
								// result is 0 + 50 * 40 / 100 = 20. A shared endpoint resolves to
								// the earlier segment.
								y2 = course1[i].y + dy * (x - course1[i].x) / dx;
							}
							break;
						}
					}
				}
			}
			return y2;
		}
}
