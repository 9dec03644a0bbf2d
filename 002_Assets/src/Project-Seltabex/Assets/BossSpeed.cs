using UnityEngine;

//
// BossSpeed
// ボスの調整テーブル（BOSS_ID - 1 で引く）
//
public class BossSpeed
{
	//!< START LIFE（ボスごとの開始ライフ）
	//   ばじゅ～えんぜろ、さとさんは3回（ライフ3/2/1で攻撃が変わる）、たいむとかぶるは9回（ライフ9～1）
	public static int[] StartLife = new int[]
	{
		3,	// BAJO
		3,	// ROCKY
		3,	// MILKY_BLACK
		3,	// YUKIDARUMAJIN
		3,	// SOUL_MAGE
		3,	// GHOST_SHIP
		3,	// FALSE_RABBIT
		3,	// STRATEGIST
		3,	// ANGELO
		9,	// TIME_TROUBLE
		3,	// GALMEVIK
	};

	//!< MEDAL OUT TABLE（このライフになったらメダルを出す。mCoinCounter 番目を見る。-1 は終端）
	//   たいむとかぶるは針が1本止まるごと（3回ごと）
	public static int[][] MedalOutTable = new int[][]
	{
		new int[] { 2, 1, 0, -1 },	// BAJO
		new int[] { 2, 1, 0, -1 },	// ROCKY
		new int[] { 2, 1, 0, -1 },	// MILKY_BLACK
		new int[] { 2, 1, 0, -1 },	// YUKIDARUMAJIN
		new int[] { 2, 1, 0, -1 },	// SOUL_MAGE
		new int[] { 2, 1, 0, -1 },	// GHOST_SHIP
		new int[] { 2, 1, 0, -1 },	// FALSE_RABBIT
		new int[] { 2, 1, 0, -1 },	// STRATEGIST
		new int[] { 2, 1, 0, -1 },	// ANGELO
		new int[] { 6, 3, 0, -1 },	// TIME_TROUBLE
		new int[] { 2, 1, 0, -1 },	// GALMEVIK
	};
}
