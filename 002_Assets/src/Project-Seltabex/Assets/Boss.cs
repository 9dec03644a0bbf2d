/*
 * Runs one boss fight as a Unity component: Init picks one of eleven bosses, then each Update
 * calls updateFrame, which hands the per-boss work to a static helper class (Bajo, Rocky,
 * Milkyblack and so on). The build order is Init, then SetUp (the helper's Init fills mParts and
 * mParameters), then ResetParam (effect slots, helper SetUpParams and ResetParam). Each frame
 * moves the vehicle-attack projectiles, tests them against the boss, runs the helper's animation
 * and red flashing, positions parts in SetPartsParameters, and starts attack sets when a stage
 * mechanic with mechanicsId 2017 is found; MakeMechanics then adds obstacles to the stage. State
 * is shared through public fields: per-part BossParts entries whose integer parameters slots act
 * as small state machines, mLife lowered only through DecreaseLife, and mCoinCounter indexing
 * BossSpeed.MedalOutTable.
 */
using UnityEngine;

//
// Boss
//
public class Boss : MonoBehaviour
{
	//
	// ENUM DEFINE
	//
	// BOSSID
	private enum PartsId
	{
		/// <summary>
		/// Members count up from 8, so package_boss11 is 18 and the last entry below is 21.
		/// </summary>
		package_boss01 = 8,
		package_boss02,
		package_boss03,
		package_boss04,
		package_boss05,
		package_boss06,
		package_boss07,
		package_boss08,
		package_boss09,
		package_boss10,
		package_boss11,

		package_rider_drive,
		package_hatsune_miku,
		package_kobitodukan,
	};

	// HorizontalPosition
	private enum HorizontalPosition
	{
		/// <summary>
		/// CENTER is 0 and each following member is one higher, so MAX is 3, the number of real
		/// positions before it.
		/// </summary>
		HORIZONTALPOSITION_CENTER = 0,
		HORIZONTALPOSITION_LEFT,
		HORIZONTALPOSITION_RIGHT,
		HORIZONTALPOSITION_MAX,
	};

	//VerticalPosition
	private enum VerticalPosition
	{
		/// <summary>
		/// Same layout as HorizontalPosition: CENTER 0, TOP 1, BOTTOM 2, and MAX 3 counts the three
		/// real positions.
		/// </summary>
		VERTICALPOSITION_CENTER = 0,
		VERTICALPOSITION_TOP,
		VERTICALPOSITION_BOTTOM,
		VERTICALPOSITION_MAX,
	};

	// EFFECT ID
	public enum EFFECT_ID
	{
		/// <summary>
		/// Every boss's hit effect is 0 and every *_EFFECT_NUM is 1, so members of different bosses
		/// share values and each boss gets exactly one effect slot; ResetParam and
		/// SetPartsParameters use the *_NUM value 1 as their loop bound, and a switch on this enum,
		/// as in MakeEffectBAJO, cannot tell bosses apart by value.
		/// </summary>
		BAJO_EFFECT_SELTABEX_ATTACK_HIT = 0,	//!< パーティクルばじゅ チャリアタック命中
		BAJO_EFFECT_NUM,					//!< パーティクルばじゅ数

		ROCKY_EFFECT_SELTABEX_ATTACK_HIT = 0,	//!< パーティクルろっきー チャリアタック命中
		ROCKY_EFFECT_NUM,					//!< パーティクルろっきー数

		MILKY_BLACK_EFFECT_SELTABEX_ATTACK_HIT = 0,	//!< パーティクルみるきーぶらっく
		MILKY_BLACK_EFFECT_NUM,						//!< パーティクルみるきーぶらっく数

		YUKIDARUMAJIN_EFFECT_SELTABEX_ATTACK_HIT = 0,	//!< パーティクルゆきだるまじん チャリアタック命中
		YUKIDARUMAJIN_EFFECT_NUM,					//!< パーティクルゆきだるまじん数

		SOUL_MAGE_EFFECT_SELTABEX_ATTACK_HIT = 0,		//!< パーティクルソウルメイジ チャリアタック命中
		SOUL_MAGE_EFFECT_NUM,						//!< パーティクルソウルメイジ数

		GHOST_SHIP_EFFECT_SELTABEX_ATTACK_HIT = 0,		//!< パーティクルゴーストしっぷ チャリアタック命中
		GHOST_SHIP_EFFECT_NUM,						//!< パーティクルゴーストしっぷ数

		STRATEGIST_EFFECT_SELTABEX_ATTACK_HIT = 0,		//!< パーティクルすとりゅ チャリアタック命中
		STRATEGIST_EFFECT_NUM,						//!< パーティクルすとりゅ数

		FALSE_RABBIT_EFFECT_SELTABEX_ATTACK_HIT = 0,	//!< パーティクルふぉうす チャリアタック命中
		FALSE_RABBIT_EFFECT_NUM,					//!< パーティクルふぉうす数

		ANGELO_EFFECT_SELTABEX_ATTACK_HIT = 0,		//!< パーティクルエンゼロ チャリアタック命中
		ANGELO_EFFECT_NUM,						//!< パーティクルエンゼロ数

		TIME_TROUBLE_EFFECT_SELTABEX_ATTACK_HIT = 0,	//!< パーティクルたいむとかぶる チャリアタック命中
		TIME_TROUBLE_EFFECT_NUM,					//!< パーティクルたいむとかぶる数

		GALMEVIK_EFFECT_SELTABEX_ATTACK_HIT = 0,	//!< パーティクルさとさん チャリアタック命中
		GALMEVIK_EFFECT_NUM,						//!< パーティクルさとさん数

	};

	// ANIM NO
	public enum BOSS_ANIM_NO
	{
		/// <summary>
		/// Values 0 to 7 are stored as plain ints in mAnimNo; updateFrame compares against them to
		/// decide when a boss may start an attack set.
		/// </summary>
		ANIM_NONE = 0,				//!< アニメなし
		ANIM_START,					//!< 開始時アニメ
		ANIM_END,					//!< 終了時アニメ
		ANIM_END_DIRECTION,			//!< 終了時演出アニメ
		ANIM_WAIT,					//!< 待機アニメ
		ANIM_ATTACK,				//!< 攻撃アニメ
		ANIM_HIT_SELTABEX_ATTACK,		//!< チャリアタック命中アニメ
		ANIM_NEXT,					//!< 次アニメ

	};

	// BOSS ID
	public enum BOSS_ID
	{
		/// <summary>
		/// Ids 1 to 11 equal the setID values Init accepts, and MedalOutTable rows are indexed with
		/// id minus 1, so rows 0 to 10 are used.
		/// </summary>
		BAJO = 1,	//!< ばじゅ
		ROCKY,		//!< ろっきー
		MILKY_BLACK,	//!< みるきーぶらっく
		YUKIDARUMAJIN,	//!< ゆきだるまじん
		SOUL_MAGE,		//!< ソウルメイジ
		GHOST_SHIP,		//!< ゴーストしっぷ
		FALSE_RABBIT,	//!< ふぉうす
		STRATEGIST,		//!< スとりゅ
		ANGELO,			//!< エンゼロ
		TIME_TROUBLE,	//!< たいむとかぶる
		GALMEVIK,		//!< さとさん

		/// <summary>
		/// One past the last real id, so this is 12.
		/// </summary>
		BOSS_ID_TERMINATE,
		/// <summary>
		/// Equals GALMEVIK, 11: the highest real id rather than a one-past count like
		/// BOSS_ID_TERMINATE.
		/// </summary>
		BOSS_ID_MAX = GALMEVIK,	//!< 数

	};

	// BOSS PARTS ID
	public enum PARTS_ID
	{
		/// <summary>
		/// Indexes into mParts and mParameters. Each boss group restarts at 1, so names of
		/// different bosses share numbers and only the group matching mId is meaningful; index 0 is
		/// the end-direction part, and each *_PARTS_NUM is one past that boss's last part, so loops
		/// from 0 to it also touch index 0.
		/// </summary>
		ALL_BASE_POSITION = -1,		//!< 全体
		END_DIRECTION_PART = 0,		//!< 終了時演出連動

		/// <summary>
		/// Every boss group below starts at this value, so the first part of each boss is index 1.
		/// </summary>
		BOSS_PARTS_FIRST = 1,		//!<

		// ばじゅパーツ
		BAJO_BODY = 1,						//!< ばじゅ 体
		BAJO_ARM,							//!< ばじゅ 腕
		BAJO_BROOM,							//!< ばじゅ ほうき
		BAJO_BROOM_HEAD1,					//!< ばじゅ ほうきの穂1
		BAJO_BROOM_HEAD2,					//!< ばじゅ ほうきの穂2
		BAJO_WEAK_POINT,					//!< ばじゅ 弱点
		BAJO_OFFSET_ARM,					//!< ばじゅ 腕のオフセット

		/// <summary>
		/// BAJO_BODY 1 through BAJO_OFFSET_ARM 7 make this 8, the bound of the BAJO animState reset
		/// loop in updateFrame.
		/// </summary>
		BAJO_PARTS_NUM,		//!< ばじゅパーツ数

		// ろっきーパーツ
		ROCKY_BODY = 1,						//!< ろっきー 体
		ROCKY_NECK,							//!< ろっきー 首
		ROCKY_HEAD,							//!< ろっきー 頭
		ROCKY_JAW,							//!< ろっきー 顎
		/// <summary>
		/// Counting from ROCKY_BODY 1 this is 5, the literal index rc that UpdateSeltabexAttack
		/// uses for Rocky's projectile.
		/// </summary>
		ROCKY_SELTABEX_ATTACK_01,				//!< ろっきー チャリアタック用(火の玉)
		ROCKY_OFFSET_HEAD,					//!< ろっきー 首のオフセット
		ROCKY_OFFSET_JAW,					//!< ろっきー 顎のオフセット

		/// <summary>
		/// Comes out as 8: seven parts plus the shared index 0.
		/// </summary>
		ROCKY_PARTS_NUM,		//!< ろっきーパーツ数（パーティルを除く）

		//みるきーぶらっくぱーつ
		MILKY_BLACK_BODY = 1,					//!< みるきーぶらっく 体
		MILKY_BLACK_HEAD,						//!< みるきーぶらっく 頭
		MILKY_BLACK_ARM,						//!< みるきーぶらっく 腕
		MILKY_BLACK_MULE_01,					//!< みるきーぶらっく むす1
		MILKY_BLACK_MULE_02,					//!< みるきーぶらっく むす2
		MILKY_BLACK_MULE_03,					//!< みるきーぶらっく むす3
		MILKY_BLACK_RUBBER_BAND,				//!< みるきーぶらっく ゴムバンド（むす1を繋いでいるゴム）
		MILKY_BLACK_MULE_OFFSET_01,				//!< みるきーぶらっく むす1のオフセット
		MILKY_BLACK_MULE_OFFSET_02,				//!< みるきーぶらっく むす2のオフセット
		MILKY_BLACK_MULE_OFFSET_03,				//!< みるきーぶらっく むす3のオフセット
		MILKY_BLACK_OFFSET_HEAD,				//!< みるきーぶらっく 頭のオフセット
		MILKY_BLACK_OFFSET_ARM,					//!< みるきーぶらっく 腕のオフセット

		/// <summary>
		/// Comes out as 13, one past MILKY_BLACK_OFFSET_ARM at 12.
		/// </summary>
		MILKY_BLACK_PARTS_NUM,					//!< みるきーぶらっくぱーつ数（パーティルを除く）

		// ゆきだるまじんパーツ
		YUKIDARUMAJIN_MAJIN = 1,				//!< ゆきだるまじん 体
		YUKIDARUMAJIN_SNOW_BALL,				//!< ゆきだるまじん　雪玉
		YUKIDARUMAJIN_BONE_01,					//!< ゆきだるまじん 骨1
		YUKIDARUMAJIN_BONE_02,					//!< ゆきだるまじん 骨2
		/// <summary>
		/// The five snowballs are indices 5 to 9, which is why UpdateSeltabexAttack and
		/// HitSeltabexAttack address them as 5 + i.
		/// </summary>
		YUKIDARUMAJIN_SELTABEX_ATTACK_SNOW_BALL_01,//!< ゆきだるまじん チャリアタック用（雪玉１）
		YUKIDARUMAJIN_SELTABEX_ATTACK_SNOW_BALL_02,//!< ゆきだるまじん チャリアタック用（雪玉２）
		YUKIDARUMAJIN_SELTABEX_ATTACK_SNOW_BALL_03,//!< ゆきだるまじん チャリアタック用（雪玉３）
		YUKIDARUMAJIN_SELTABEX_ATTACK_SNOW_BALL_04,//!< ゆきだるまじん チャリアタック用（雪玉４）
		YUKIDARUMAJIN_SELTABEX_ATTACK_SNOW_BALL_05,//!< ゆきだるまじん チャリアタック用（雪玉５）
		YUKIDARUMAJIN_BONE_01_OFFSET,			//!< ゆきだるまじん 骨1のオフセット
		YUKIDARUMAJIN_BONE_02_OFFSET,			//!< ゆきだるまじん 骨2のオフセット

		/// <summary>
		/// Comes out as 12, the bound of the snowman's animState reset loop in updateFrame.
		/// </summary>
		YUKIDARUMAJIN_PARTS_NUM,				//!< ゆきだるじんぱーつ数（パーティルを除く）

		// ソウルメイジパーツ
		SOUL_MAGE_SOUL = 1,						//!< ソウルメイジ 戦士魂
		SOUL_MAGE_MASK_01,						//!< ソウルメイジ 仮面1
		SOUL_MAGE_MASK_02,						//!< ソウルメイジ 仮面2
		SOUL_MAGE_MASK_03,						//!< ソウルメイジ 仮面3
		/// <summary>
		/// Index 5; the three masks before it are 2, 3 and 4 and the soul is 1.
		/// </summary>
		SOUL_MAGE_SELTABEX_ATTACK_01,				//!< ソウルメイジ チャリアタック（光玉）

		SOUL_MAGE_PARTS_NUM,					//!< ソウルメイジパーツ数（パーティルを除く）

		// ゴーストしっぷパーツ
		GHOST_SHIP = 1,							//!< ゴーストしっぷ 船
		GHOST_SHIP_CANNON_BASE,					//!< ゴーストしっぷ 大砲台
		GHOST_SHIP_CANNON,						//!< ゴーストしっぷ 大砲
		GHOST_SHIP_DARK,						//!< ゴーストしっぷ 暗転
		GHOST_SHIP_ELEMENT_01,					//!< ゴーストしっぷ 効果1
		GHOST_SHIP_ELEMENT_02,					//!< ゴーストしっぷ 効果2
		GHOST_SHIP_ELEMENT_03,					//!< ゴーストしっぷ 効果3
		GHOST_SHIP_ELEMENT_04,					//!< ゴーストしっぷ 効果4
		GHOST_SHIP_ELEMENT_05,					//!< ゴーストしっぷ 効果5
		/// <summary>
		/// Index 10, after the five elements at 5 to 9.
		/// </summary>
		GHOST_SHIP_SELTABEX_ATTACK_01,				//!< ゴーストしっぷ チャリアタック用（大砲玉）

		GHOST_SHIP_PARTS_NUM,					//!< ゴーストしっぷぱーつ数（パーティルを除く）

		// すとりゅパーツ
		STRATEGIST_BODY = 1,					//!< すとりゅ 体
		STRATEGIST_CORD,						//!< すとりゅ 糸
		/// <summary>
		/// Soldiers are 3, 4 and 5 and the cord is 2, so the literal StartRedFlashing(2..5, 1, 2)
		/// calls in HitSeltabexAttack address the cord and the soldiers, and (1, 0, 1) the body.
		/// </summary>
		STRATEGIST_SOLDIER_01,					//!< すとりゅ 戦士のおもちゃ1
		STRATEGIST_SOLDIER_02,					//!< すとりゅ 戦士のおもちゃ2
		STRATEGIST_SOLDIER_03,					//!< すとりゅ 戦士のおもちゃ3
		/// <summary>
		/// Index 6; STRATEGIST_PARTS_NUM after it is 7.
		/// </summary>
		STRATEGIST_SELTABEX_ATTACK_01,				//!< すとりゅ チャリアタック用（戦士のおもちゃ）

		STRATEGIST_PARTS_NUM,					//!< すとりゅぱーつ数（パーティルを除く）

		// ふぉうすパーツ
		FALSE_RABBIT_BODY = 1,					//!< ふぉうす 体
		FALSE_RABBIT_LAYER2,					//!< ふぉうす 二層
		/// <summary>
		/// The three trick slots are pairs: the _1 parts are 3, 5 and 7 and the _2 parts are 4, 6
		/// and 8, so the parentNo literals 4, 6 and 8 in updateFrame point the weak point at the _2
		/// part of the active slot.
		/// </summary>
		FALSE_RABBIT_SELTABEX_ATTACK_01_1,			//!< ふぉうす チャリアタック用（トリック１）
		FALSE_RABBIT_SELTABEX_ATTACK_01_2,			//!< ふぉうす チャリアタック用（トリック２）
		FALSE_RABBIT_SELTABEX_ATTACK_02_1,			//!< ふぉうす チャリアタック用（弾１）
		FALSE_RABBIT_SELTABEX_ATTACK_02_2,			//!< ふぉうす チャリアタック用（弾２）
		FALSE_RABBIT_SELTABEX_ATTACK_03_1,			//!< ふぉうす チャリアタック用（歯１）
		FALSE_RABBIT_SELTABEX_ATTACK_03_2,			//!< ふぉうす チャリアタック用（歯２）
		/// <summary>
		/// Index 9; updateFrame moves this part under whichever _2 part is active by writing its
		/// parentNo.
		/// </summary>
		FALSE_RABBIT_WEEK_POINT,				//!< ふぉうす 弱点
		/// <summary>
		/// Index 10; the position that false-rabbit mechanics and returning projectiles are
		/// measured from. FALSE_RABBIT_PARTS_NUM after it is 11.
		/// </summary>
		FALSE_RABBIT_LAYER2_OFFSET,				//!< ふぉうす 二層オフセット

		FALSE_RABBIT_PARTS_NUM,					//!< ふぉうすぱーつ数（パーティルを除く）

		// えんぜろパーツ
		ANGELO_BODY = 1,						//!< えんぜろ 体
		/// <summary>
		/// Index 2; SetBossEffect type 4 hangs the target marker under this part.
		/// </summary>
		ANGELO_WING,							//!< えんぜろ 翼

		ANGELO_PARTS_NUM,						//!< えんぜろパーツ数（パーティルを除く）

		// たいむとかぶる
		TIME_TROUBLE_CLOCK = 1,					//!< たいむとかぶる 時計の本体（数字）
		TIME_TROUBLE_H,							//!< たいむとかぶる 時の針
		TIME_TROUBLE_M,							//!< たいむとかぶる 分の針
		TIME_TROUBLE_S,							//!< たいむとかぶる 秒の針
		/// <summary>
		/// Index 5; MakeSeltabexAttack shows the hit effect on this part.
		/// </summary>
		TIME_TROUBLE_CENTER,					//!< たいむとかぶる 中央のガラス板
		TIME_TROUBLE_MAJIC,						//!< たいむとかぶる 秒針の魔法陣
		TIME_TROUBLE_WILD_WEST_ELEMENT_01,		//!< たいむとかぶる 鉄砲１
		TIME_TROUBLE_GHOST_SHIP_ELEMENT_01,		//!< たいむとかぶる 読み込みフレーム１
		TIME_TROUBLE_GHOST_SHIP_ELEMENT_02,		//!< たいむとかぶる 読み込みフレーム２
		TIME_TROUBLE_GHOST_SHIP_ELEMENT_03,		//!< たいむとかぶる 読み込みフレーム３
		TIME_TROUBLE_GHOST_SHIP_ELEMENT_04,		//!< たいむとかぶる 読み込みフレーム４
		TIME_TROUBLE_GHOST_SHIP_ELEMENT_05,		//!< たいむとかぶる 読み込みフレーム５
		TIME_TROUBLE_LIGHT,						//!< たいむとかぶる 光ときれきれ

		/// <summary>
		/// Comes out as 14, one past TIME_TROUBLE_LIGHT at 13.
		/// </summary>
		TIME_TROUBLE_PARTS_NUM,					//!< たいむとかぶるぱーつ数（パーティルを除く）

		// さとさんパーツ
		GALMEVIK_BODY = 1,						//!< さとさん 体

		/// <summary>
		/// Comes out as 2, so the reset loop for this boss touches only indices 0 and 1.
		/// </summary>
		GALMEVIK_PARTS_NUM,						//!< さとさんパーツ数（パーティルを除く）

	};

	private enum bosspack
	{
		boss01 = 1,
	};

	//
	// 定数定義
	//
	// REDCOLOR 
	public enum BOSS_RED_HEAD
	{
		// BAJOレッドカラー
		BAJO_BODY_RED_FLASHING_COUNT = 1,
		/// <summary>
		/// Each pair names two slots in a part's parameters array, the flashing counter and the
		/// alpha, handed to StartRedFlashing. Unassigned members take the previous value plus one,
		/// so BAJO_BODY_RED_ALPHA is 2, and values repeat across members because each pair
		/// addresses a different part's array.
		/// </summary>
		BAJO_BODY_RED_ALPHA,
		BAJO_ARM_RED_FLASHING_COUNT = 1,
		BAJO_ARM_RED_ALPHA,
		BAJO_BROOM_RED_FLASHING_COUNT = 0,
		BAJO_BROOM_RED_ALPHA = 1,
		BAJO_BROOM_HEAD1_RED_FLASHING_COUNT = 0,
		BAJO_BROOM_HEAD1_RED_ALPHA = 1,
		/// <summary>
		/// The second broom head uses slots 3 and 4 instead of the 0/1 or 1/2 pairs the other BAJO
		/// parts use.
		/// </summary>
		BAJO_BROOM_HEAD2_RED_FLASHING_COUNT = 3,
		BAJO_BROOM_HEAD2_RED_ALPHA = 4,

		// ROCKYレッドカラー
		ROCKY_BODY_RED_FLASHING_COUNT = 1,
		ROCKY_BODY_RED_ALPHA,
		ROCKY_NECK_RED_FLASHING_COUNT = 1,
		ROCKY_NECK_RED_ALPHA,
		ROCKY_HEAD_RED_FLASHING_COUNT = 1,
		ROCKY_HEAD_RED_ALPHA,
		ROCKY_JAW_RED_FLASHING_COUNT = 1,
		ROCKY_JAW_RED_ALPHA,

		// MILKY_BLACKレッドカラー
		MILKY_BLACK_BODY_RED_FLASHING_COUNT = 0,
		MILKY_BLACK_BODY_RED_ALPHA = 1,
		MILKY_BLACK_HEAD_RED_FLASHING_COUNT = 1,
		MILKY_BLACK_HEAD_RED_ALPHA = 2,
		MILKY_BLACK_ARM_RED_FLASHING_COUNT = 2,
		MILKY_BLACK_ARM_RED_ALPHA = 3,
		/// <summary>
		/// All three mules share slots 4 and 5 of their own parameters arrays.
		/// </summary>
		MILKY_BLACK_MULE_01_RED_FLASHING_COUNT = 4,
		MILKY_BLACK_MULE_01_RED_ALPHA = 5,
		MILKY_BLACK_MULE_02_RED_FLASHING_COUNT = 4,
		MILKY_BLACK_MULE_02_RED_ALPHA = 5,
		MILKY_BLACK_MULE_03_RED_FLASHING_COUNT = 4,
		MILKY_BLACK_MULE_03_RED_ALPHA = 5,

		// YUKIDARUMAJINレッドカラー
		YUKIDARUMAJIN_MAJIN_RED_FLASHING_COUNT = 1,
		/// <summary>
		/// Slots 1 and 2 of the snowman body; HitSeltabexAttack passes this pair when a snowball
		/// hits.
		/// </summary>
		YUKIDARUMAJIN_MAJIN_RED_ALPHA = 2,
		YUKIDARUMAJIN_BONE_01_RED_FLASHING_COUNT = 0,
		YUKIDARUMAJIN_BONE_01_RED_ALPHA = 1,
		YUKIDARUMAJIN_BONE_02_RED_FLASHING_COUNT = 0,
		YUKIDARUMAJIN_BONE_02_RED_ALPHA = 1,

		// SOUL_MAGEレッドカラー
		SOUL_MAGE_MASK_01_RED_FLASHING_COUNT = 0,
		SOUL_MAGE_MASK_01_RED_ALPHA = 1,
		SOUL_MAGE_MASK_02_RED_FLASHING_COUNT = 0,
		SOUL_MAGE_MASK_02_RED_ALPHA = 1,
		SOUL_MAGE_MASK_03_RED_FLASHING_COUNT = 0,
		SOUL_MAGE_MASK_03_RED_ALPHA = 1,

		// GHOST_SHIPレッドカラー
		GHOST_SHIP_RED_FLASHING_COUNT = 1,
		/// <summary>
		/// Slots 1 and 2 of the ship; UpdateSeltabexAttack flashes the ship, cannon base and cannon
		/// together.
		/// </summary>
		GHOST_SHIP_RED_ALPHA = 2,
		GHOST_SHIP_CANNON_BASE_RED_FLASHING_COUNT = 0,
		GHOST_SHIP_CANNON_BASE_RED_ALPHA = 1,
		GHOST_SHIP_CANNON_RED_FLASHING_COUNT = 0,
		GHOST_SHIP_CANNON_RED_ALPHA = 1,

		// STRATEGISTレッドカラー
		STRATEGIST_BODY_RED_FLASHING_COUNT = 0,
		STRATEGIST_BODY_RED_ALPHA = 1,
		/// <summary>
		/// The cord and all three soldiers use slots 1 and 2, matching the literal (n, 1, 2)
		/// StartRedFlashing calls for Strategist in HitSeltabexAttack.
		/// </summary>
		STRATEGIST_CORD_RED_FLASHING_COUNT = 1,
		STRATEGIST_CORD_RED_ALPHA = 2,
		STRATEGIST_SOLDIER_01_RED_FLASHING_COUNT = 1,
		STRATEGIST_SOLDIER_01_RED_ALPHA = 2,
		STRATEGIST_SOLDIER_02_RED_FLASHING_COUNT = 1,
		STRATEGIST_SOLDIER_02_RED_ALPHA = 2,
		STRATEGIST_SOLDIER_03_RED_FLASHING_COUNT = 1,
		STRATEGIST_SOLDIER_03_RED_ALPHA = 2,

		// FALSE_RABBITレッドカラー
		FALSE_RABBIT_BODY_RED_FLASHING_COUNT = 3,
		/// <summary>
		/// Slots 3 and 4, matching the literal StartRedFlashing(1, 3, 4) calls in the false-rabbit
		/// hit branches.
		/// </summary>
		FALSE_RABBIT_BODY_RED_ALPHA = 4,

		// ANGELOレッドカラー
		ANGELO_BODY_RED_FLASHING_COUNT = 1,
		ANGELO_BODY_RED_ALPHA,
		ANGELO_WING_RED_FLASHING_COUNT = 2,
		/// <summary>
		/// Comes out as 3, one past the wing's flashing counter at slot 2.
		/// </summary>
		ANGELO_WING_RED_ALPHA,

		// TIME_TROUBLEレッドカラー
		TIME_TROUBLE_CLOCK_RED_FLASHING_COUNT = 1,
		TIME_TROUBLE_CLOCK_RED_ALPHA,
		TIME_TROUBLE_H_RED_FLASHING_COUNT = 1,
		TIME_TROUBLE_H_RED_ALPHA,
		TIME_TROUBLE_M_RED_FLASHING_COUNT = 1,
		TIME_TROUBLE_M_RED_ALPHA,
		TIME_TROUBLE_S_RED_FLASHING_COUNT = 1,
		TIME_TROUBLE_S_RED_ALPHA,

		// GALMEVIKレッドカラー
		GALMEVIK_BODY_RED_FLASHING_COUNT = 0,
		/// <summary>
		/// Comes out as 1, one past the body's flashing counter at slot 0.
		/// </summary>
		GALMEVIK_BODY_RED_ALPHA,
	};

	//
	// 定数定義
	//
	private const float D_BOSS_ZPOS_CENTER = 0.0f;	//!< ボスの奥行き（センター）
	private const float D_BOSS_ZPOS_BACK = 8.5f;	//!< ボスの奥行き（奥）
	private const float D_BOSS_ZPOS_FLONT = -9.0f;	//!< ボスの奥行き（手前）

	public GameObject mBossRoot;	// ボスGAMEOBJECT
	//
	// MEMBER CONST
	//
	private const int mAttackParamNum = 5;	//!< 攻撃用パラメータ数
	
	//
	// MEMBER
	//
	public int mId;				//!< BOSS_ID（BOSS_ID） 0=失敗
	/// <summary>
	/// Lowered only by DecreaseLife in this class; reaching 0 switches the boss to ANIM_END. Init
	/// and ResetParam here do not assign it.
	/// </summary>
	public int mLife;				//!< LIFE（ライフ）(制限内包)
	/// <summary>
	/// Cleared by Init and by ResetAttackParam.
	/// </summary>
	private bool mBeforeAttackFlag;	//!< 攻撃前処理完了フラグ(制限内包)

	/// <summary>
	/// For BAJO the target marker is shown only while this is true, the vehicle's dragon timer is
	/// positive and life remains.
	/// </summary>
	public bool mEnableDamageFlg;	//! ダメージが発生するタイミングかどうか

	/// <summary>
	/// Advanced once per frame by BossClearCoinDispose and wrapped into 0 to 23.
	/// </summary>
	private int mBossClearCoinAnimNo;	//!< ボスクリア時コインパーティクル用アニメ番号
	/// <summary>
	/// Nonzero after BossClearCoinMake; BossClearCoinDispose and BossClearCoinHit do nothing while
	/// it is 0.
	/// </summary>
	private int mBossClearCoinMakeF;	//!< ボスクリア時コインパーティクル生成判定
	
	/// <summary>
	/// -1 means no mBasePosition entry needs restoring; ApplyDamageShake sets an index and
	/// ResetDamageShake consumes it.
	/// </summary>
	private int mPositionBackupId;				//!< 揺れ時の元座標記憶
	private Vector3 mPositionBackup;			//!< 揺れ時の元座標記憶

	/// <summary>
	/// Strategist sets this to 60 when a set starts and counts it down; no shot of the set fires
	/// until it reaches 0.
	/// </summary>
	public int mSeWaitTime;							///< SEタイミング調整用ウェイト

	/// <summary>
	/// SetPartsParameters rewrites x as camera x plus mAllBasePositionDistance.x and z from the
	/// distance each frame; y is not recomputed there.
	/// </summary>
	public Vector3 mAllBasePosition;				//!< 全体の位置情報（カメラの座標を加算したもの）
	public Vector3 mAllBasePositionDistance;		//!< 全体の位置情報からの位置情報の差

	public float xParam;							//!< 作業用点滅フレーム

	/// <summary>
	/// Per-part state indexed by PARTS_ID. The integer parameters slots of each entry serve as
	/// per-boss state, for example phase values 0 to 4 of the false-rabbit projectiles or the
	/// red-flash pairs from BOSS_RED_HEAD.
	/// </summary>
	public BossParts[] mParameters;		//!< BOSS PARTS PARAMETERS（BOSSパーツパラメータ）
	/// <summary>
	/// One entry per boss, since every *_EFFECT_NUM is 1; positioned by SetPartsParameters onto
	/// mEffectParts.
	/// </summary>
	public BossParts[] mEffectParameters;	//!< BOSS EFFECT PRAMETERS（BOSS用エフェクトプリメータ）

	/// <summary>
	/// Holds a BOSS_ANIM_NO value; mAnimState is the step inside it, and several bosses use it to
	/// pass the attack type.
	/// </summary>
	public int mAnimNo;				//!< ANIMATION NUMBER（アニメーション番号）
	public int mAnimState;			//!< ANIMATION STATE（アニメーションステータス）
	/// <summary>
	/// ResetParam sets this to 180; IsEndAnimation is true while it is positive, and updateFrame
	/// sets the vehicle's goal on the frame it reads exactly 1.
	/// </summary>
	public int mEndDirectionWaitTime;	//!< END DIRECTION WAIT TIME（演出終了時の待機時間）

	public int mBossMoveParam;		//!< BOSS MOVE PARAM（ボスの位置）

	// 攻撃設定//
	//!< ATTACK PRAM（パラメータ）
	public int[] mAttackParam = new int[16];

	//!< ATTACK NUMBER IN SET（連続攻撃の1セットに含まれる攻撃の数）
	public int mAttackNumInSet;

	//!< ATTACK TYPE（攻撃の種類 ） 1 or 2
	public int mAttackType;

	//!< NOW ATTACK FLAG（現在攻撃中かどうか）
	public bool mNowAttackFlag;

	//!< 一セット内で攻撃できる回数
	public int mAttackNum;

	//!< 現在セットで残り攻撃回数
	public int mAttackNumCount;

	//!< 一セット内の攻撃が何フレームごとに発射されるか
	public int mAttackInterval;

	//!< 発射される攻撃のインターバルカウント
	public int mAttackIntervalCount;

	//!< 発射される攻撃のモード
	public int mAttackMode;

	//!< ATTACK PARAM（攻撃のパラメータ）
	public int[] mAttackParameter = new int[16];

	// DrawUpdateのみ使用する情報//
	//!< ボスの位置情報
	public Vector3[] mBaseDistance;
	
	//!< 位置情報
	public Vector3[] mBasePosition;

	//!< 子供の位置情報
	public GameObject[] mEffectParts;

	//!< PARTS（部品の数）
	public GameObject[] mParts;
	/// <summary>
	/// BossClearCoinDispose and BossClearCoinHit index entries 0 to 2, so at least three coins must
	/// be present once the coin flag is set.
	/// </summary>
	private PartsSprite[] mBossClearCoin;

	/// <summary>
	/// The one spawned effect or target marker at a time: every SetBossEffect branch destroys the
	/// current instance before creating the next, and several paths destroy it when an attack ends.
	/// </summary>
	private GameObject mEffectPartsEx;

	//!< 常に必要情報
	private StageData mStageData;

	// チャリの攻撃位置情報//
	//!< BAJO SELTABEX ATTACK（チャリの位置情報）
	public Vector3 bajoFireStartPos = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// Created in Init with a BossTarget component and kept inactive until a boss path shows it.
	/// </summary>
	public GameObject mBossTarget;		//!< ボスに表示するターゲットへのインスタンス

	/// <summary>
	/// Stored by ResetParam; IsMiss on it gates damage and mechanic spawning throughout.
	/// </summary>
	private SeltabexVehicle mSeltabex;		//!< チャリへのインスタンス
	/// <summary>
	/// Result of the latest IsBossAttackTriggerMechanics probe; each boss case overwrites it before
	/// reading it.
	/// </summary>
	private Mechanics mTempMecha;		//!< 読み込んだメカニクスへのインスタンス
	/// <summary>
	/// Found by name in Init; updateFrame and SetPartsParameters read its transform every frame.
	/// </summary>
	private GameObject mCamera;			//!< メインカメラへのインスタンス

	// ボスごとに別れる可能性があるもの//
	public bool IsSetUp = false;	//!< BOSS SETUP CHECK（BOSSのセットアップめーと）

	//!< COIN COUNTER（何回目の攻撃が当たったら、コインを出すかを、数える）
	public int mCoinCounter = 0;
	
	//!< END COUNTER（たいむとかぶるの、終わり数える）
	public int mEndcounter = 0;

	//!< HIT RESET（是非はともかく、終わりの処理）
	public int mHitReset = 0;
	/// <summary>
	/// Frame counter for pauses: Time Trouble counts it up from 1 to 61 and back to 0 before
	/// another attack may start, and the snowman sets it on a medal hit.
	/// </summary>
	public int mDirectCount = 0;

	/// <summary>
	/// Latch set by MakeSeltabexAttack for several bosses, not only BAJO; while true, another
	/// vehicle attack on those bosses is ignored.
	/// </summary>
	public bool bajoAttack = false;
	/// <summary>
	/// Zeroed together with the latch each time MakeSeltabexAttack sets bajoAttack.
	/// </summary>
	public int bajoAttackTimer = 0;

	/// <summary>
	/// Returns the same value as GetId.
	/// </summary>
	public int GetBOSS_TYPEID() {
		return mId;
	}

	public int LIFE() {
		return mLife;
	}

	/// <summary>
	/// Degree-based wrappers over Mathf; the snowball, soul orb and mask motions below pass angles
	/// in degrees through them.
	/// </summary>
	public static float SinDeg( float degree )		{ return Mathf.Sin( Mathf.Deg2Rad * degree ); }
	public static float CosDeg( float degree )		{ return Mathf.Cos( Mathf.Deg2Rad * degree ); }
	public static float Atan2Deg( float dY, float dX ) { return Mathf.Atan2(dY,dX) * Mathf.Rad2Deg; }

	/// <summary>
	/// Returns a value from s to e inclusive; iRandom(0, 3) can give 0, 1, 2 or 3.
	/// </summary>
	public int iRandom(int s, int e) {
		// The seed is the current tick count folded into the non-negative int range, and a new
		// generator is built on every call.
		System.Random r = new System.Random((int)(System.DateTime.Now.Ticks % 2147483647)); // 2147483647 : int32.MaxValue
		// Random.Next excludes its upper bound, so e + 1 makes e itself reachable.
		int ret = r.Next(s, e + 1);
		return ret;
	}

	//
	// 初期化
	// ・引数 StageData stageData: ステージデータへのインスタンス
	// ・引数 SeltabexVehicle seltabex:  チャリへのインスタンス
	// ・引数 int id:              生成するボスの番号
	//
	public void Init( StageData stageData, SeltabexVehicle seltabex, int setID )
	{
		// setID 1 to 11 maps to the BOSS_ID of the same value; any other setID leaves mId as it
		// was, and then no case in the boss switches below matches.
		switch (setID)
		{
		case 1:
			mId = (int)BOSS_ID.BAJO;
			break;

		case 2:
			mId = (int)BOSS_ID.ROCKY;
			break;

		case 3:
			mId = (int)BOSS_ID.MILKY_BLACK;
			break;

		case 4:
			mId = (int)BOSS_ID.YUKIDARUMAJIN;
			break;

		case 5:
			mId = (int)BOSS_ID.SOUL_MAGE;
			break;

		case 6:
			mId = (int)BOSS_ID.GHOST_SHIP;
			break;

		case 7:
			mId = (int)BOSS_ID.FALSE_RABBIT;
			break;

		case 8:
			mId = (int)BOSS_ID.STRATEGIST;
			break;

		case 9:
			mId = (int)BOSS_ID.ANGELO;
			break;

		case 10:
			mId = (int)BOSS_ID.TIME_TROUBLE;
			break;

		case 11:
			mId = (int)BOSS_ID.GALMEVIK;
			break;
		}

		// -1 tells ResetDamageShake there is no saved position to put back.
		mPositionBackupId = -1;
		mPositionBackup = new Vector3(0.0f, 0.0f, 0.0f);

		mAllBasePosition = new Vector3(0.0f, 0.0f, 0.0f);
		mAllBasePositionDistance = new Vector3(0.0f, 0.0f, 0.0f);
	
		// Cleared so the per-boss Init in SetUp and ResetParam below start from empty arrays;
		// ResetParam allocates mEffectParameters only if it is still null.
		mBaseDistance = null;
		mBasePosition = null;
		mParameters = null;
		mEffectParameters = null;

		// mCoinCounter also indexes the MedalOutTable column, so resetting it makes the first life
		// threshold apply again.
		mCoinCounter = 0;	// コイン数カウント用カウンタリセット

		IsSetUp = false;

		mBossClearCoinMakeF = 0;
		
		mBeforeAttackFlag = false;

		mEnableDamageFlg = false;
		mSeWaitTime = 0;

		// Must exist before SetUp, because the BAJO case reparents the weak point under it and
		// ResetParam calls its Reset.
		mBossTarget = new GameObject();
		mBossTarget.AddComponent<BossTarget>();
		mBossTarget.name = "BossTarget";
		// Hidden at creation; updateFrame or the false-rabbit branch shows it when a boss can be
		// hit.
		mBossTarget.SetActiveRecursively( false );
		
		mStageData = stageData;
		
		// Looked up by its scene name; updateFrame dereferences it every frame, so Init has to run
		// before the first Update.
		mCamera = GameObject.Find( "Main Camera" );

		// Hands the vehicle a reference to this boss component.
		seltabex.SetBoss( GetComponent<Boss>() );
		
		this.name = "Boss";

		// SetUp has to come first: the helper Init fills mParts and mParameters, which ResetParam
		// and its helper SetUpParams and ResetParam then use.
		SetUp();
		ResetParam( stageData, seltabex );

		// どの順番でボスが出現するか
		// コースを読み込み前にセットする必要あり
		MainGame.mBossCoursePatternStart = 0;
		// Three course patterns, and -1 in both previous-position slots means no course has been
		// used yet.
		MainGame.mBossCoursePatternMax = 3;
		MainGame.mBossPrevCoursePos[0] = MainGame.mBossPrevCoursePos[1] = -1;
		// 共通パラメータ初期化
		for (int i = 0; i < mAttackParamNum; i++)
		{
			// Only the first mAttackParamNum (5) of the 16 entries are cleared here.
			mAttackParam[i] = 0;
		}
	}

	//
	// セットアップ
	//
	private void SetUp()
	{
		// Runs the boss helper's Init, which builds the parts this component later indexes through
		// mParts and mParameters.
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			Bajo.Init( this, mStageData );

			// The weak point becomes a child of the target object, so it moves and shows with it;
			// the target is scaled 4 by 4 with zero depth scale.
			mParts[(int)PARTS_ID.BAJO_WEAK_POINT].transform.parent = mBossTarget.transform;
			mBossTarget.transform.localScale = new Vector3(4.0f, 4.0f, 0.0f );
			break;
		
		case (int)BOSS_ID.ROCKY:
			Rocky.Init( this, mStageData );
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			Milkyblack.Init( this, mStageData );
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			Yukidarumajin.Init( this, mStageData );
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			Soulmage.Init( this, mStageData );
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			Ghostship.Init( this, mStageData );
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			Falserabbit.Init( this, mStageData );
			break;

		case (int)BOSS_ID.STRATEGIST:
			Strategist.Init( this, mStageData );
			break;

		case (int)BOSS_ID.ANGELO:
			Angelo.Init( this, mStageData );
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			Timetrouble.Init( this, mStageData );
			break;

		case (int)BOSS_ID.GALMEVIK:
			Galmevik.Init( this, mStageData );
			break;

		}
	}

	//
	// BOSSのリセット処理
	// ・引数 StageData stageData: ステージデータへのインスタンス
	// ・引数 SeltabexVehicle seltabex:  チャリへのインスタンス
	//
	public void ResetParam( StageData stageData, SeltabexVehicle seltabex )
	{
		// Kept so later frames and the mechanic spawning use the current stage and vehicle.
		mSeltabex = seltabex;
		mStageData = stageData;
		// Restarts the start animation at step 1 and sets the end wait to 180 frames.
		mAnimNo = (int)BOSS_ANIM_NO.ANIM_START;
		mAnimState = 1;
		mEndDirectionWaitTime = 180;

		mEnableDamageFlg = false;
		// Clears the target's own state each time the boss is reset.
		mBossTarget.GetComponent<BossTarget>().Reset();

		// Get Effect Number
		int paramNo = 0;
		
		// Every case yields 1 because every *_EFFECT_NUM is 1; an mId outside 1 to 11 leaves 0,
		// and the loop below is then skipped.
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			paramNo = (int)EFFECT_ID.BAJO_EFFECT_NUM;
			break;

		case (int)BOSS_ID.ROCKY:
			paramNo = (int)EFFECT_ID.ROCKY_EFFECT_NUM;
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			paramNo = (int)EFFECT_ID.MILKY_BLACK_EFFECT_NUM;
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			paramNo = (int)EFFECT_ID.YUKIDARUMAJIN_EFFECT_NUM;
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			paramNo = (int)EFFECT_ID.SOUL_MAGE_EFFECT_NUM;
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			paramNo = (int)EFFECT_ID.GHOST_SHIP_EFFECT_NUM;
			break;

		case (int)BOSS_ID.STRATEGIST:
			paramNo = (int)EFFECT_ID.STRATEGIST_EFFECT_NUM;
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			paramNo = (int)EFFECT_ID.FALSE_RABBIT_EFFECT_NUM;
			break;

		case (int)BOSS_ID.ANGELO:
			paramNo = (int)EFFECT_ID.ANGELO_EFFECT_NUM;
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			paramNo = (int)EFFECT_ID.TIME_TROUBLE_EFFECT_NUM;
			break;

		case (int)BOSS_ID.GALMEVIK:
			paramNo = (int)EFFECT_ID.GALMEVIK_EFFECT_NUM;
			break;
		}

		//エフェクト用のないボスは初期化えらー回避。
		if( mEffectParameters == null )
		{
			// Allocates only when nothing was assigned yet, so an array created by the helper Init
			// in SetUp is kept and only its first paramNo entries are rebuilt.
			mEffectParameters = new BossParts[ paramNo ];
		}

		// Each slot gets a fresh BossParts, so no state from a previous fight survives the reset.
		for( int i = 0; i < paramNo; i++ )
		{
			//エフェクト用のないボスは初期化えらー回避。
			mEffectParameters[i] = new BossParts();
			
			// -1 is never read while parameters[0] stays 0, because SetPartsParameters then uses
			// nowPos as an absolute position; MakeEffectBAJO sets a real parent before switching
			// to mode 1.
			mEffectParameters[i].parentNo = -1;
			
			mEffectParameters[i].nowPos = new Vector3(0.0f, 0.0f, 0.0f);
			// Effects start at scale 2 for drawing, while the work scale starts at the neutral 1.
			mEffectParameters[i].nowScale = new Vector2(2.0f, 2.0f);
			mEffectParameters[i].nowRotate = new Vector3(0.0f, 0.0f, 0.0f);
			mEffectParameters[i].workPos = new Vector3(0.0f, 0.0f, 0.0f);
			mEffectParameters[i].workScale = new Vector2(1.0f, 1.0f);
			mEffectParameters[i].workRotate = new Vector3(0.0f, 0.0f, 0.0f);

			// The targets equal the current values, so no position, scale or rotation change is
			// pending after a reset.
			mEffectParameters[i].targetPos.x = mEffectParameters[i].nowPos.x;
			mEffectParameters[i].targetPos.y = mEffectParameters[i].nowPos.y;
			mEffectParameters[i].targetPos.z = mEffectParameters[i].nowPos.z;
			mEffectParameters[i].targetScale = mEffectParameters[i].nowScale;
			mEffectParameters[i].targetRotate = mEffectParameters[i].nowRotate;

			mEffectParameters[i].posMoveSpeed = new Vector3(0.0f, 0.0f, 0.0f);
			mEffectParameters[i].scaleMoveSpeed = new Vector2(0.0f, 0.0f);
			mEffectParameters[i].rotateMoveSpeed = new Vector3(0.0f, 0.0f, 0.0f);
			// Zeroes six slots; slot 0 = 0 selects absolute placement in SetPartsParameters.
			for (int j = 0; j < 6; ++j)
			{
				mEffectParameters[i].parameters[j] = 0;
			}
			// Every effect starts at animation step 1.
			mEffectParameters[i].animState = 1;
		}

		// SetUpParams gets the stage camera position first, then the helper's ResetParam runs on
		// the laid-out boss.
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			Bajo.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Bajo.ResetParam( this );
			break;
		
		case (int)BOSS_ID.ROCKY:
			Rocky.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Rocky.ResetParam( this );
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			Milkyblack.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Milkyblack.ResetParam( this );
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			Yukidarumajin.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Yukidarumajin.ResetParam( this );
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			Soulmage.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Soulmage.ResetParam( this );
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			Ghostship.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Ghostship.ResetParam( this );
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			Falserabbit.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Falserabbit.ResetParam( this );
			break;

		case (int)BOSS_ID.STRATEGIST:
			Strategist.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Strategist.ResetParam( this );
			break;

		case (int)BOSS_ID.ANGELO:
			Angelo.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Angelo.ResetParam( this );
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			Timetrouble.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Timetrouble.ResetParam( this );
			break;

		case (int)BOSS_ID.GALMEVIK:
			Galmevik.SetUpParams( this, mStageData.m_cameraX, mStageData.m_cameraY );
			Galmevik.ResetParam( this );
			break;
		}
	}

	//
	// 攻撃要パラメータリセット処理
	//
	public void ResetAttackParam()
	{
		// Ends the current set: no attack in progress, no shots left, interval counter cleared,
		// and the pre-attack flag dropped.
		mNowAttackFlag = false;
		mAttackNumCount = 0;
		mAttackIntervalCount = 0;
		mBeforeAttackFlag = false;
		// Clears all 16 entries of mAttackParameter; mAttackParam, which the shot patterns write,
		// is left as it is.
		for( int i = 0; i < 16; i++ )
		{
			mAttackParameter[i] = 0;
		}
	}

	//
	// 攻撃パラメータリセット処理
	//
	public void ResetAttackTypeParam()
	{
		// updateFrame calls this after choosing mAttackType and before copying mAttackNum and
		// mAttackInterval into the counters, so any values the helper writes there set the size
		// and pace of the new set; some helpers also receive the stage data.
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			Bajo.ResetAttackTypeParam( this );
			break;
		
		case (int)BOSS_ID.ROCKY:
			Rocky.ResetAttackTypeParam( this );
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			Milkyblack.ResetAttackTypeParam( this );
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			Yukidarumajin.ResetAttackTypeParam( this, mStageData );
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			Soulmage.ResetAttackTypeParam( this );
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			Ghostship.ResetAttackTypeParam( this );
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			Falserabbit.ResetAttackTypeParam( this );
			break;

		case (int)BOSS_ID.STRATEGIST:
			Strategist.ResetAttackTypeParam( this, mStageData );
			break;

		case (int)BOSS_ID.ANGELO:
			Angelo.ResetAttackTypeParam( this, mStageData );
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			Timetrouble.ResetAttackTypeParam( this, mStageData );
			break;

		case (int)BOSS_ID.GALMEVIK:
			Galmevik.ResetAttackTypeParam( this, mStageData );
			break;
		}
	}

	//
	// ボスをクリアしたときのコインパーティクル作成
	// ・引数 float x : 出現X座標
	// ・引数 float y : 出現Y座標
	//
	private void BossClearCoinMake( float x, float y )
	{
		// Raising the flag enables BossClearCoinDispose and BossClearCoinHit; the animation
		// counter restarts at 0.
		mBossClearCoinMakeF = 1;
		mBossClearCoinAnimNo = 0;
	}

	//
	// ボスをクリアしたときのコインパーティクル破棄
	//
	private void BossClearCoinDispose()
	{
		// Runs each frame from updateFrame and does nothing until BossClearCoinMake has set the
		// flag.
		if( mBossClearCoinMakeF != 0 )
		{
			mBossClearCoinAnimNo++;
			// Wraps the counter into 0 to 23, for example 23 + 1 becomes 0.
			mBossClearCoinAnimNo %= 24;
			for( int i = 0; i < 3; i++ )
			{
				// Reapplies the same 4.1667 scale to all three coins every frame.
				mBossClearCoin[i].transform.localScale = new Vector2(4.1667f, 4.1667f);
			}
		}
	}

	//
	// ボスをクリアしたときのコインパーティクル取得判定
	// ・引数  float x : 判定するX座標
	// ・引数  float y : 判定するY座標
	// ・戻り値 bool : true=当たった false=当たっていない
	//
	private bool BossClearCoinHit( float x, float y )
	{
		// Only coins that are still visible can be collected, and each call collects at most one.
		if( mBossClearCoinMakeF != 0 )
		{
			for( int i = 0; i < 3; i++ )
			{
				float dx = mBossClearCoin[i].GetTranslate().x - x;
				float dy = mBossClearCoin[i].GetTranslate().y - y;
				
				if( mBossClearCoin[i].IsVisible() )
				{
					// Euclidean distance under 100 counts as a touch; a coin at (50, 80) from the
					// point is about 94 away and is taken.
					if( System.Math.Sqrt( dx * dx + dy * dy ) < 100 )
					{
						// Hiding the coin stops it from being counted again; the method returns on
						// the first coin touched.
						mBossClearCoin[i].SetVisible(false);
						return true;
					}
				}
			}
		}

		return false;
	}

	//
	// ボスフラッシュ表示判定
	// ・引数 bool flag: true=経過時間エフェクト表示 false=経過時間エフェクト非表示
	//
	private void SetBossClear(bool f)
	{
		
	}

	//
	// ボスフラッシュ表示判定
	// ・引数 bool flag: true=終了時演出の表示 false=終了時演出の非表示
	//
	private void SetBossDirection(bool f)
	{

	}

	//
	// 開始演出中判定
	// ・戻り値 bool : true=開始演出中 false=開始演出中ではない
	//
	private bool IsStartAnimation()
	{
		// True only while the start animation is selected and its step is still positive.
		if( mAnimNo == (int)BOSS_ANIM_NO.ANIM_START && mAnimState > 0 )
		{
			return true;
		}
		return false;
	}

	//
	// 終了演出中判定
	// ・戻り値 bool : true=終了演出中 false=終了演出中ではない
	//
	private bool IsEndAnimation()
	{
		// True for as long as the end wait counter is positive, 180 frames right after ResetParam.
		if( mEndDirectionWaitTime > 0 )
		{
			return true;
		}

		return false;
	}

	//
	// ・見えなくなったことが確定したときに
	// ・なるべく一回しか呼ばないようにする事
	//
	private void OnBossFinish()
	{
	}

	private void UpdateDamageShake()
	{
	}


	//
	// ボスの遷移時毎フレーム毎に行う処理
	//
	public void updateFrame()
	{
		// Sampled once per frame; the Milky Black, Angelo, Galmevik and false-rabbit branches
		// measure from it.
		Vector3 campos = mCamera.transform.position;

		// Projectile motion and hit tests run before the boss's animation and drawing, so a hit
		// found now already shapes this frame's animation step.
		BossClearCoinDispose();

		UpdateSeltabexAttack();	// チャリ攻撃処理
		HitSeltabexAttack();		// チャリ攻撃命中判定処理
		UpdateDamageShake();	// ダメージ発生した時の、ぶれ処理

		// Fires on the one frame the end wait reads exactly 1 and sets the vehicle's goal to 0.
		if( mEndDirectionWaitTime == 1 )
		{
			mSeltabex.SetGoal( 0.0f );
		}

		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			// Animation first, then red flashing, then SetPartsParameters, so the parts are drawn
			// with this frame's flash values.
			Bajo.AnimationBAJO( this, mSeltabex, mStageData ); //エフェクトも上書きで行っているので
			Bajo.RedFlashingBAJO( this );
			SetPartsParameters();
			
			// BAJO may begin an attack only outside the start, end, end-direction and no-animation
			// states.
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_START && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END_DIRECTION && mAnimNo != (int)BOSS_ANIM_NO.ANIM_NONE )
			{
				// ・攻撃処理
				mTempMecha = mStageData.IsBossAttackTriggerMechanics( mAllBasePosition.x, mAllBasePosition.y );
				// && binds tighter than ||, so ANIM_NEXT starts a set on its own, even mid-attack
				// or with no mechanic found; otherwise an idle boss needs a found mechanic with
				// mechanicsId 2017.
				if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 || mAnimNo == (int)BOSS_ANIM_NO.ANIM_NEXT )
				{
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
					// When ANIM_NEXT started the set with no mechanic found, the type defaults to
					// 1; if a mechanic with another id was found, its first parameter is still
					// used.
					if( mTempMecha == null )
					{
						mAttackType = 1;
					}
					else
					{
						mAttackType = mTempMecha.parameters[0];
					}
					
					ResetAttackTypeParam();
					
					// Unlike the other bosses, BAJO uses the attack type itself as the animation
					// step.
					mAnimState = mAttackType;
					mNowAttackFlag = true;
					// Copied after ResetAttackTypeParam, so the values chosen for this type decide
					// how many shots and how many frames between them.
					mAttackNumCount = mAttackNum;
					mAttackIntervalCount = mAttackInterval;
				}
				//ただの攻撃モーション状態
				if( mNowAttackFlag == true && mAttackNumCount > 0 )
				{
				}
				
				//モーション終了。
				else if( mNowAttackFlag == true && mAttackNumCount <= 0 )
				{
					// A set with no shots left ends here: counters cleared and the boss returns to
					// the wait animation.
					ResetAttackParam();
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_WAIT;
					mAnimState = 1;
					
					//終了処理。
					for( int i = 0; i < (int)PARTS_ID.BAJO_PARTS_NUM; i++ )
					{
						// Loops from 0 to 7, so the end-direction entry at index 0 is reset along
						// with all seven parts.
						mParameters[i].animState = 1;
					}
				}
			}
			
			//無敵解除
			if( mEnableDamageFlg == true && mSeltabex.GetDragonTimer() > 0 && mLife > 0 )
			{
				// Shown only when damage is enabled, the vehicle's dragon timer runs and the boss
				// still has life; otherwise the else branch hides it.
				if( mBossTarget.activeSelf == false )
				{	// ・ターゲットを出す
					mBossTarget.SetActiveRecursively( true );
				}
			}
			else
			{
				// Hidden whenever any of the three conditions fails, for example as soon as mLife
				// reaches 0.
				if( mBossTarget.activeSelf ) 
				{	// ・ターゲットを消す
					mBossTarget.SetActiveRecursively( false );
				}
			}
			break;

		case (int)BOSS_ID.ROCKY:
			Rocky.AnimationROCKY( this );
			Rocky.RedFlashingROCKY( this );
			SetPartsParameters();
			
			// Unlike BAJO, Rocky may start an attack during the start animation; only end,
			// end-direction and no animation block it.
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_END && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END_DIRECTION && mAnimNo != (int)BOSS_ANIM_NO.ANIM_NONE )
			{
				// ・攻撃処理
				mTempMecha = mStageData.IsBossAttackTriggerMechanics( mAllBasePosition.x, mAllBasePosition.y );
				
				// An idle Rocky starts a set when the probe at its base position finds a mechanic
				// with mechanicsId 2017.
				if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
				{
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
					mAttackType = mTempMecha.parameters[0];
					
					ResetAttackTypeParam();
					
					mAnimState = 1;
					mNowAttackFlag = true;
					mAttackNumCount = mAttackNum;
					mAttackIntervalCount = mAttackInterval;
				}
				
				if( mNowAttackFlag == true && mAttackNumCount > 0 )
				{
				}
				else if( mNowAttackFlag == true && mAttackNumCount <= 0 )
				{
					// Rocky only clears the counters when a set runs out; its animation is left to
					// the helper.
					ResetAttackParam();
				}
			}
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			Milkyblack.AnimationMILKY_BLACK( this, mStageData, mSeltabex );
			Milkyblack.RedFlashingMILKY_BLACK( this );
			SetPartsParameters();
			
			// Milky Black probes 500 units right of the camera instead of at its own base
			// position, and it has no set-end handling in this method.
			mTempMecha = mStageData.IsBossAttackTriggerMechanics( campos.x + 500.0f, campos.y );

			if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
			{
				mNowAttackFlag = true;
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
				mAnimState = 1;
			}
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			Yukidarumajin.AnimationYUKIDARUMAJIN( this, mStageData, mSeltabex );
			Yukidarumajin.RedFlashingYUKIDARUMAJIN( this );
			SetPartsParameters();
			
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_END && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END_DIRECTION && mAnimNo != (int)BOSS_ANIM_NO.ANIM_NONE )
			{
				// The two halves together reduce to mAnimState != 2, so this runs in every state
				// except step 2.
				if( ( mAnimNo != (int)BOSS_ANIM_NO.ANIM_WAIT && mAnimState != 2 ) || ( mAnimNo == (int)BOSS_ANIM_NO.ANIM_WAIT && mAnimState != 2 ) )
				{
					// Once the snowball has shrunk to zero scale the boss drops to wait step 2,
					// tilts the body 90 on x and restarts the snowball and bone animations.
					if( mParameters[(int)PARTS_ID.YUKIDARUMAJIN_SNOW_BALL].nowScale.x <= 0.0f )
					{
						mAnimNo = (int)BOSS_ANIM_NO.ANIM_WAIT;
						mDirectCount = 0;
						mAnimState = 2;
						mParameters[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].animState = 1;
						mParameters[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].workRotate.x = 90.0f;
						mParameters[(int)PARTS_ID.YUKIDARUMAJIN_SNOW_BALL].animState = 1;
						mParameters[(int)PARTS_ID.YUKIDARUMAJIN_BONE_01_OFFSET].animState = 1;
					}
				}
				
				// ・攻撃処理
				mTempMecha = mStageData.IsBossAttackTriggerMechanics( mAllBasePosition.x, mAllBasePosition.y );
				// A new set needs the snowball to have positive scale, so no attack starts while
				// the boss is in the no-snowball state.
				if( mParameters[(int)PARTS_ID.YUKIDARUMAJIN_SNOW_BALL].nowScale.x > 0.0f && mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
				{
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
					mAttackType = mTempMecha.parameters[0];
					
					ResetAttackTypeParam();
					
					mAnimState = 1;
					mNowAttackFlag = true;
					mAttackNumCount = mAttackNum;
					mAttackIntervalCount = mAttackInterval;
				}
				
				if( mNowAttackFlag == true && mAttackNumCount > 0 )
				{
				}
				else if( mNowAttackFlag == true && mAttackNumCount <= 0 )
				{	
					ResetAttackParam();
					// Clears the body's hit marker, which HitSeltabexAttack sets to 1 when a
					// snowball strikes.
					mParameters[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].parameters[0] = 0;
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_WAIT;
					mDirectCount = 0;
					mAnimState = 1;
					mParameters[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].parameters[0] = 0;
					// Resets indices 0 to 11, every part including the five snowballs.
					for( int i = 0; i < (int)PARTS_ID.YUKIDARUMAJIN_PARTS_NUM; i++ )
					{
						mParameters[i].animState = 1;
					}
				}
			}
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			Soulmage.AnimationSOUL_MAGE( this, mSeltabex );
			Soulmage.RedFlashingSOUL_MAGE( this );
			SetPartsParameters();
			
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_END && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END_DIRECTION && mAnimNo != (int)BOSS_ANIM_NO.ANIM_NONE )
			{
				// ・攻撃処理
				mTempMecha = mStageData.IsBossAttackTriggerMechanics( mAllBasePosition.x, mAllBasePosition.y );
				
				if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
				{
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
					mAttackType = mTempMecha.parameters[0];
					
					ResetAttackTypeParam();
					
					mAnimState = 1;
					mNowAttackFlag = true;
					mAttackNumCount = mAttackNum;
					mAttackIntervalCount = mAttackInterval;
				}
				
				if( mNowAttackFlag == true && mAttackNumCount > 0 )
				{
				}
				else if( mNowAttackFlag == true && mAttackNumCount <= 0 )
				{
					ResetAttackParam();
	
					// Slot 2 of each mask is the hit marker HitSeltabexAttack sets to 1; clearing
					// it ends the knock-back look.
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_01].parameters[2] = 0;
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_02].parameters[2] = 0;
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_03].parameters[2] = 0;
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_WAIT;
					mAnimState = 1;
					for( int i = 0; i < (int)PARTS_ID.SOUL_MAGE_PARTS_NUM; i++ )
					{
						mParameters[i].animState = 1;
					}
				}
			}
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			Ghostship.AnimationGHOST_SHIP( this, mStageData, mSeltabex );
			Ghostship.RedFlashingGHOST_SHIP( this );
			SetPartsParameters();
			
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_END && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END_DIRECTION && mAnimNo != (int)BOSS_ANIM_NO.ANIM_NONE )
			{
				// ・攻撃処理
				mTempMecha = mStageData.IsBossAttackTriggerMechanics( mAllBasePosition.x, mAllBasePosition.y );
				
				if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
				{
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
					mAttackType = mTempMecha.parameters[0];
					
					ResetAttackTypeParam();
					
					mAnimState = 1;
					mNowAttackFlag = true;
					// Ghost Ship always gets six shots per set regardless of mAttackNum, and has
					// no set-end branch here.
					mAttackNumCount = 6;
					mAttackIntervalCount = mAttackInterval;
				}
			}
			break;

		case (int)BOSS_ID.STRATEGIST:
			Strategist.AnimationSTRATEGIST( this, mStageData, mSeltabex );
			Strategist.RedFlashingSTRATEGIST( this );
			SetPartsParameters();
			
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_END && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END_DIRECTION && mAnimNo != (int)BOSS_ANIM_NO.ANIM_NONE )
			{
				// ・攻撃処理
				mTempMecha = mStageData.IsBossAttackTriggerMechanics( mAllBasePosition.x, mAllBasePosition.y );
				
				if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
				{
					// Clears the body's hit marker (slot 2, set to 1 on a hit) and slot 3 before
					// the new set.
					mParameters[(int)PARTS_ID.STRATEGIST_BODY].parameters[2] 		= 0;
					mParameters[(int)PARTS_ID.STRATEGIST_BODY].parameters[3] 	= 0;
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
					mAttackType = mTempMecha.parameters[0];
					
					ResetAttackTypeParam();
					
					// strategist_shot_start.mp3(グリップによる攻撃)の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_BOSS_07_STRATEGIST_ATTACK );
					
					// The SE starts at once and the first shot waits 60 frames; the countdown
					// below already runs on this frame.
					mSeWaitTime = 60;
					
					mAnimState = 1;
					mNowAttackFlag = true;
					mAttackNumCount = mAttackNum;
					mAttackIntervalCount = mAttackInterval;
				}
				
				// Counts the SE delay down one per frame until it reaches 0.
				if( mSeWaitTime > 0 ) {
					mSeWaitTime--;
				}
				//発射モーション中で、しかるべきタイミングになったら
				if( mNowAttackFlag == true && mAttackNumCount > 0 && mSeWaitTime <= 0 )
				{
					//攻撃中にしかるべきタイミングじゃなかったら
					if( mAttackIntervalCount > 0 )
					{
						// Each frame after the delay lowers the interval count; with
						// mAttackInterval 10 a shot fires on the 10th such frame.
						mAttackIntervalCount--;
					}
					
					//攻撃中にしかるべきタイミングになったら
					if( mAttackIntervalCount <= 0 )
					{
						// Reloads the interval and uses one shot, so the values below see the
						// count of shots still left after this one.
						mAttackIntervalCount = mAttackInterval;
						mAttackNumCount--;
						// Type 1 lowers the first value by 15 per remaining shot: with 3 left it
						// is 235, then 220, 205 and 190 for the last shot.
						if( mAttackType == 1 )
						{
							//のこり攻撃回数は3でそのあとは0に
							mAttackParam[0] = 190 + mAttackNumCount * 15;
							mAttackParam[1] = 1000;
							mAttackParam[2] = 0;
						}
						else if( mAttackType == 2 )
						{
							//最後までずっと
							mAttackParam[0] = 205;
							mAttackParam[1] = 750;
							mAttackParam[2] = 0;
						}
						else if( mAttackType == 3 )
						{
							mAttackParam[0] = 235;
							mAttackParam[1] = 500;
							mAttackParam[2] = 0;
							// The remaining count goes into slot 3, where MakeMechanics reads it
							// to fire two arrows at count 1 and three at count 0.
							mAttackParam[3] = mAttackNumCount;
						}
						else if( mAttackType == 4 )
						{
							// Only remaining counts 0, 1 and 2 write values; at any other count
							// the previous contents of mAttackParam are sent again.
							if( mAttackNumCount == 0 )
							{
								mAttackParam[0] = 210;
								mAttackParam[1] = 750;
								mAttackParam[2] = 0;
							}
							else if( mAttackNumCount == 1 )
							{
								mAttackParam[0] = 230;
								mAttackParam[1] = 750;
								mAttackParam[2] = 0;
							}
							else if( mAttackNumCount == 2 )
							{
								mAttackParam[0] = 250;
								mAttackParam[1] = 750;
								mAttackParam[2] = 0;
							}
						}
						// MakeMechanics adjusts slot 0 in place while spreading arrows, so slot 0
						// is rewritten above before every shot.
						MakeMechanics( mAttackType, mAttackParam );
					}
				}
				else if( mNowAttackFlag == true && mAttackNumCount <= 0 )
				{
					// After the last shot the boss returns to waiting and every part restarts at
					// step 1, except the cord, which goes to step 3 next.
					ResetAttackParam();
					mAnimNo = (int)BOSS_ANIM_NO.ANIM_WAIT;
					mAnimState = 1;
					
					for( int i = 0; i < (int)PARTS_ID.STRATEGIST_PARTS_NUM; i++ )
					{
						mParameters[i].animState = 1;
					}
					mParameters[(int)PARTS_ID.STRATEGIST_CORD].animState = 3;
				}
			}
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			Falserabbit.AnimationFALSE_RABBIT( this, mStageData, mSeltabex );
			Falserabbit.RedFlashingFALSE_RABBIT( this );
			SetPartsParameters();
		
			// Slot 0 of each _2 part is its phase; 1 means the projectile is still riding its
			// carrier, and only the first active slot in order 1, 2, 3 is handled each frame.
			if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[0] == 1 )
			{
				// While the target is hidden, slot 2 steps from 0 to 1 and then to 2 on successive
				// frames, so the target can be shown on the third frame at the earliest.
				if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[2] == 0 )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[2] = 1;
					// Debug output for the first step.
					print( ">>>>>> 1-1" );
				}
				else if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[2] == 1 )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[2] = 2;
					print( ">>>>>> 1-2" );
				}
				else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[1] == 0 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].nowPos.x < campos.x + 900.0f )
				{
					if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false )
					{
						// Shown once the projectile is within 900 units right of the camera,
						// together with the marker effect and the target SE.
						mBossTarget.GetComponent<BossTarget>().Show();
					}
					// ボスエフェクトの表示
					SetBossEffect(1);
					
					mBossTarget.GetComponent<BossTarget>().PlayTargetSe();
					// Slot 1 records that the target was shown, so this branch runs once per
					// projectile.
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[1] = 1;
				}
				// 4 is FALSE_RABBIT_SELTABEX_ATTACK_01_2, so the weak point follows the active
				// projectile.
				mParameters[(int)PARTS_ID.FALSE_RABBIT_WEEK_POINT].parentNo = 4;
			}
			else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[0] == 1 )
			{
				if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[2] == 0 )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[2] = 1;
				}
				else if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[2] == 1 )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[2] = 2;
				}
				else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[1] == 0 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].nowPos.x < campos.x + 900.0f )
				{
					if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false )
					{
						mBossTarget.GetComponent<BossTarget>().Show();
					}
					// ボスエフェクトの表示
					SetBossEffect(2);
					
					mBossTarget.GetComponent<BossTarget>().PlayTargetSe();
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[1] = 1;
				}
				// 6 is FALSE_RABBIT_SELTABEX_ATTACK_02_2.
				mParameters[(int)PARTS_ID.FALSE_RABBIT_WEEK_POINT].parentNo = 6;
			}
			else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[0] == 1 )
			{
				if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[2] == 0 )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[2] = 1;
				}
				else if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[2] == 1 )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[2] = 2;
				}
				else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[1] == 0 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].nowPos.x < campos.x + 900.0f )
				{
					if( mBossTarget.GetComponent<BossTarget>().IsVisible() == false )
					{
						mBossTarget.GetComponent<BossTarget>().Show();
					}
					// ボスエフェクトの表示
					SetBossEffect(3);
					
					mBossTarget.GetComponent<BossTarget>().PlayTargetSe();
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[1] = 1;
				}
				
				// 8 is FALSE_RABBIT_SELTABEX_ATTACK_03_2.
				mParameters[(int)PARTS_ID.FALSE_RABBIT_WEEK_POINT].parentNo = 8;
			}
			else
			{
				// With no slot in phase 1 the target is hidden and any marker effect is destroyed.
				if( mBossTarget.GetComponent<BossTarget>().IsVisible() == true )
				{
					mBossTarget.GetComponent<BossTarget>().Hide();
					if( mEffectPartsEx != null )
					{
						DestroyImmediate( mEffectPartsEx );
					}
				}
			}
			
			//メカニクス出して良い時
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_END && mAnimNo != (int)BOSS_ANIM_NO.ANIM_END_DIRECTION && mAnimNo != (int)BOSS_ANIM_NO.ANIM_NONE )
			{
				// ・攻撃処理
				mTempMecha = mStageData.IsBossAttackTriggerMechanics( mAllBasePosition.x, mAllBasePosition.y );
				
				// Unlike the others, a false-rabbit set leaves mAnimNo and mAnimState untouched;
				// only the counters are started.
				if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
				{
					mAttackType = mTempMecha.parameters[0];
					
					ResetAttackTypeParam();
					
					mNowAttackFlag = true;
					mAttackNumCount = mAttackNum;
					mAttackIntervalCount = mAttackInterval;
				}
				
				//攻撃中で、まだ攻撃を続ける時
				if( mNowAttackFlag == true && mAttackNumCount > 0 )
				{
					//しかるべきタイミングじゃなかったら
					if( mAttackIntervalCount > 0 )
					{
						mAttackIntervalCount--;
					}
					
					//しかるべきタイミングになったら
					if( mAttackIntervalCount <= 0 )
					{
						mAttackIntervalCount = mAttackInterval;
						mAttackNumCount--;
						if( mAttackType == 1 )
						{
							// Type 1 sends 1000, -1000 and 150; types 2 and 3 send the same first
							// two values with 60 as the third.
							mAttackParam[0] = 1000;
							mAttackParam[1] = -1000;
							mAttackParam[2] = 150;
						}
						else if( mAttackType == 2 )
						{
							mAttackParam[0] = 1000;
							mAttackParam[1] = -1000;
							mAttackParam[2] = 60;
						}
						else if( mAttackType == 3 )
						{
							mAttackParam[0] = 1000;
							mAttackParam[1] = -1000;
							mAttackParam[2] = 60;
						}
						
						// One mechanic spawn per shot, using the type of the set.
						MakeMechanics( mAttackType, mAttackParam );
					}
				}
				//全弾発射して終わった時
				else if( mNowAttackFlag == true && mAttackNumCount <= 0 )
				{
					// Only the counters are cleared when the set ends.
					ResetAttackParam();
				}
			}
			break;

		case (int)BOSS_ID.ANGELO:
			Angelo.AnimationANGELO( this, mStageData, mSeltabex );
			Angelo.RedFlashingANGELO( this );
			SetPartsParameters();
			
			// Body slots 0 and 4 are frame countdowns that stop at 0.
			if( mParameters[(int)PARTS_ID.ANGELO_BODY].parameters[0] > 0 )
			{
				mParameters[(int)PARTS_ID.ANGELO_BODY].parameters[0]--;
			}

			if( mParameters[(int)PARTS_ID.ANGELO_BODY].parameters[4] > 0 )
			{
				mParameters[(int)PARTS_ID.ANGELO_BODY].parameters[4]--;
			}
			
			// Angelo probes 500 units right of the camera and, unlike most bosses, starts a set in
			// any animation state.
			mTempMecha = mStageData.IsBossAttackTriggerMechanics( campos.x + 500.0f, campos.y );
			
			if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
			{
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
				mAttackType = mTempMecha.parameters[0];
				
				ResetAttackTypeParam();
				
				mAnimState = 1;
				mNowAttackFlag = true;
				mAttackNumCount = mAttackNum;
				mAttackIntervalCount = mAttackInterval;
				
				// Type 4 hangs the target marker on the wing for the length of the attack.
				SetBossEffect(4);
			}
			
			if( mNowAttackFlag == true && mAttackNumCount > 0 )
			{
				//まだ攻撃中。
			}
			//モーション終了。
			else if( mNowAttackFlag == true && mAttackNumCount <= 0 )
			{
				// The marker goes when the set ends, and body slot 3 is cleared before returning
				// to waiting.
				if(mEffectPartsEx != null)
				{
					DestroyImmediate(mEffectPartsEx);
				}
				
				ResetAttackParam();
				
				// Cleared here and again when a stomp lands in OnHitSeltabexStomp.
				mParameters[(int)PARTS_ID.ANGELO_BODY].parameters[3] = 0;
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_WAIT;
				mAnimState = 1;
				
				for( int i = 0; i < (int)PARTS_ID.ANGELO_PARTS_NUM; i++ )
				{
					mParameters[i].animState = 1;
				}
			}
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			Timetrouble.AnimationTIME_TROUBLE( this, mStageData, mSeltabex );
			Timetrouble.RedFlashingTIME_TROUBLE( this );
			SetPartsParameters();
			// Once set to 1, the counter rises each frame and wraps to 0 after passing 60, holding
			// off a new attack for about 60 frames.
			if(mDirectCount != 0)
			{
				mDirectCount++;
				if(mDirectCount > 60)
				{
					mDirectCount = 0;
				}
			}
			
			// Reduces to mAnimNo == ANIM_WAIT; Time Trouble starts a set by itself, without a
			// trigger mechanic, once idle and out of the pause.
			if( mAnimNo != (int)BOSS_ANIM_NO.ANIM_HIT_SELTABEX_ATTACK && mAnimNo == (int)BOSS_ANIM_NO.ANIM_WAIT && mNowAttackFlag == false && mDirectCount == 0)
			{
				mNowAttackFlag = true;
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
				mAnimState = 1;
				ResetAttackTypeParam();
			}
			break;

		case (int)BOSS_ID.GALMEVIK:
			Galmevik.AnimationGALMEVIK( this );
			Galmevik.RedFlashingGALMEVIK( this );
			SetPartsParameters();
			
			// Galmevik probes exactly at the camera position.
			mTempMecha = mStageData.IsBossAttackTriggerMechanics( campos.x, campos.y );
			
			if( mNowAttackFlag == false && mTempMecha != null && mTempMecha.mechanicsId == 2017 )
			{
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
				mAttackType = mTempMecha.parameters[0];
				
				ResetAttackTypeParam();
				
				mAnimState = 1;
				mNowAttackFlag = true;
				mAttackNumCount = mAttackNum;
				mAttackIntervalCount = mAttackInterval;
			}
			
			int byutemp = 0;
			if( mNowAttackFlag == true && mAttackNumCount <= 0 && byutemp == 8 )
			{
				ResetAttackParam();
				
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_WAIT;
				mAnimState = 1;
				
				StartRedFlashing(
								(int)PARTS_ID.GALMEVIK_BODY, 
								(int)BOSS_RED_HEAD.GALMEVIK_BODY_RED_FLASHING_COUNT, 
								(int)BOSS_RED_HEAD.GALMEVIK_BODY_RED_ALPHA 
								);
				
				DecreaseLife();
				
				for( int i = 0; i < (int)PARTS_ID.GALMEVIK_PARTS_NUM; i++ )
				{
					mParameters[i].animState = 1;
				}
			}
			break;
		}

		// The target is updated every frame, after any boss branch has shown or hidden it.
		mBossTarget.GetComponent<BossTarget>().Update();
	}

	//
	// メカニクス生成
	// ・引数 int attackType:  攻撃の種類
	// ・引数 int param[]:     パラメータ
	//
	public void MakeMechanics( int attackType, int[] param = null )
	{
		// Both points stay at the origin unless the chosen branch fills them in.
		Vector3 tempPos = new Vector3( 0.0f, 0.0f, 0.0f );
		Vector3 tempPos2 = new Vector3( 0.0f, 0.0f, 0.0f );
		// Holds the coin toss for branches that pick between two layouts.
		int r = 0;
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			// ・=== ばじゅのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				//攻撃アニメーション
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_ATTACK;
				// BAJO reuses the attack type as the animation step while spawning.
				mAnimState = attackType;
				
				// The first obstacle starts 500 right of the broom head and spans 250; with the
				// head at x 1000 it covers 1500 to 1750.
				tempPos.x = GetPosition( (int)PARTS_ID.BAJO_BROOM_HEAD1 ).x + 500.0f;
				tempPos2.x = tempPos.x + 250.0f;
				
				float posy;
				
				// The first obstacle is always at height 100; later ones pick a height at random.
				tempPos.y = posy = 100.0f;
				tempPos2.y = posy;
				
				// Adds one stage object of mechanic type 9 between the two points, with the
				// caller's parameters.
				mStageData.AddStage( tempPos, tempPos2, 9, param );
				
				int df = 800;
				// Height is 100, 300, 500 or 700, and each obstacle sits 800 further right than
				// the previous one, so the head at 1000 gives starts at 1500, 2300 and 3100.
				tempPos.y = posy = 100 + iRandom( 0, 3 ) * 200;
				tempPos2.y = posy;
				tempPos.x += df;
				tempPos2.x += df;
								
				mStageData.AddStage( tempPos, tempPos2, 9, param );
				
				df = 800;
				tempPos.y = posy = 100 + iRandom( 0, 3 ) * 200;
				tempPos2.y = posy;
				tempPos.x += df;
				tempPos2.x += df;
								
				mStageData.AddStage( tempPos, tempPos2, 9, param );
				
				// Type 3 adds a fourth obstacle, starting at 3900 in the same example.
				if( attackType == 3 )
				{
					df = 800;
					tempPos.y = posy = 100 + iRandom( 0, 3 ) * 200;
					tempPos2.y = posy;
					tempPos.x += df;
					tempPos2.x += df;
									
					mStageData.AddStage( tempPos, tempPos2, 9, param );
				}
			}
			break;

		case (int)BOSS_ID.ROCKY:
			// ・=== ろっきーのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				// Rocky's obstacles are placed 1000 right of and 2000 above the body, plus a
				// random step of 100 from the stage random.
				int x = 1000;
				int y = 2000;

				if( attackType == 1 )
				{
					// Type 1 spans 250 from that point.
					tempPos.x = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.x + x;
					tempPos.y = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.y + y + mStageData.GetRandom( 0, 3 ) * 100;
					tempPos2.x = tempPos.x + 250.0f;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 8, param );
				}
				else if( attackType == 2 )
				{
					// Type 2 starts 300 further right and spans 350.
					tempPos.x = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.x + x + 300;
					tempPos.y = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.y + y + mStageData.GetRandom( 0, 3 ) * 100;
					tempPos2.x = tempPos.x + 350.0f;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 8, param );
				}
				else if( attackType == 3 )
				{
					// Type 3 picks the type 1 or type 2 layout with equal chance.
					r = iRandom( 0, 1 );
					if( r == 0 )
					{
						tempPos.x = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.x + x;
						tempPos.y = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.y + y + mStageData.GetRandom( 0, 3 ) * 100;
						tempPos2.x = tempPos.x + 250.0f;
						tempPos2.y = tempPos.y;
						mStageData.AddStage( tempPos, tempPos2, 8, param );
					}
					else
					{
						tempPos.x = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.x + x + 300;
						tempPos.y = mParts[(int)PARTS_ID.ROCKY_BODY].transform.position.y + y + mStageData.GetRandom( 0, 3 ) * 100;
						tempPos2.x = tempPos.x + 350.0f;
						tempPos2.y = tempPos.y;
						mStageData.AddStage( tempPos, tempPos2, 8, param );
					}
				}
			}
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			// ・=== ゆきだるまじんのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				if( attackType == 1 )
				{
					// Type 1 starts 200 left of the body and 285 below it (-150 - 185 + 50) and
					// spans 300.
					tempPos.x = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.x - ( 200.0f );
					tempPos.y = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.y - ( 150.0f ) - ( 185.0f ) + 50.0f;
					tempPos2.x = tempPos.x + 300.0f;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 2010, param );
				}
				else if( attackType == 2 )
				{
					// Type 2 reads param[0], so it needs a non-null array; a value of 2 gives a
					// rising obstacle, 1 a flat one.
					if( param[0] == 2 )
					{
						tempPos.x = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.x - ( 125.0f );
						// Starts 125 left and 165 below the body and ends 350 right and 100
						// higher, so it slopes upward.
						tempPos.y = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.y - ( 150.0f ) - ( 115.0f ) + 100.0f;
						tempPos2.x = tempPos.x + 350.0f;
						tempPos2.y = tempPos.y + 100.0f;
						mStageData.AddStage( tempPos, tempPos2, 2010, param );
					}
					else if( param[0] == 1 )
					{
						// Starts 175 left and 265 below the body and spans 200 flat.
						tempPos.x = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.x - ( 125.0f ) - ( 50.0f );
						tempPos.y = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.y - ( 150.0f ) - ( 115.0f );
						tempPos2.x = tempPos.x + 200.0f;
						tempPos2.y = tempPos.y;
						mStageData.AddStage( tempPos, tempPos2, 2010, param );
					}
				}
				else if( attackType == 3 )
				{
					tempPos.x = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.x - 200.0f;
					tempPos.y = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.y - 150.0f - 185.0f + 50.0f;
					tempPos2.x = tempPos.x + 300.0f;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 2010, param );
				}
				else if( attackType == 4 )
				{
					// Type 4 picks the rising layout or a flat one 300 wide at random.
					r = iRandom( 0, 1 );
					if( r == 0 )
					{
						tempPos.x = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.x - 125.0f;
						tempPos.y = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.y - 150.0f - 115.0f + 100.0f;
						tempPos2.x = tempPos.x + 350.0f;
						tempPos2.y = tempPos.y + 100.0f;
						mStageData.AddStage( tempPos, tempPos2, 2010, param );
					}
					else
					{
						tempPos.x = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.x - 125.0f - 50.0f;
						tempPos.y = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.y - 150.0f - 115.0f;
						tempPos2.x = tempPos.x + 300.0f;
						tempPos2.y = tempPos.y;
						mStageData.AddStage( tempPos, tempPos2, 2010, param );
					}
				}
				else if( attackType == 5 )
				{
					// Same start as type 1 but 350 wide.
					tempPos.x = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.x - 200.0f;
					tempPos.y = mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform.position.y - 150.0f - 185.0f + 50.0f;
					tempPos2.x = tempPos.x + 350.0f;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 2010, param );
				}
			}
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			// ・=== ソウルメイジのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				//攻撃アニメーション
				if( attackType == 1 || attackType == 2 )
				{
					// Every handled type spawns one mechanic of type 2003 100 above the soul,
					// spanning 100.
					tempPos.x = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.x;
					tempPos.y = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.y + 100.0f;
					tempPos2.x = tempPos.x + 100.0f;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2003, param );
				}
				else if( attackType == 2 )
				{
					tempPos.x = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.x;
					tempPos.y = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.y + 100.0f;
					tempPos2.x = tempPos.x + 100.0f;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2003, param );
				}
				else if( attackType == 3 )
				{
					tempPos.x = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.x;
					tempPos.y = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.y + 100.0f;
					tempPos2.x = tempPos.x + 100.0f;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2003, param );
				}
			}
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			// ・=== ゴーストしっぷのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
			}
			break;
		
		case (int)BOSS_ID.STRATEGIST:
			// ・=== すとりゅのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				//攻撃アニメーション
				if( attackType == 1 )
				{
					// Arrows start 200 left of and 150 below the body and span 200; each AddStage
					// is followed by a firing SE.
					tempPos.x = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.x - 200;
					tempPos.y = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.y - 150;
					tempPos2.x = tempPos.x + 200;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
				}
				else if( attackType == 2 )
				{
					tempPos.x = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.x - 200;
					tempPos.y = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.y - 150;
					tempPos2.x = tempPos.x + 200;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
					
					// param[0] is changed in place between spawns; from a base b the five arrows
					// get b, b+10, b+20, b-10 and b-20.
					param[0] += 10;
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
					
					param[0] += 10;
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
					
					// -30 from b+20 lands on b-10, and the next -10 on b-20.
					param[0] -= 30;
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
					
					param[0] -= 10;
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
				}
				else if( attackType == 3 )
				{
					// Slot 3 carries the remaining shot count from updateFrame: 1 fires two
					// arrows, 0 fires three, any other value fires none.
					if( param[3] == 1 )
					{
						tempPos.x = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.x - 200;
						tempPos.y = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.y - 150;
						tempPos2.x = tempPos.x + 200;
						tempPos2.y = tempPos.y;
						
						// Two arrows at b+15 and b-15.
						param[0] += 15;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						
						// rthm_find.mp3の蓮機始動SE再生
						AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
						
						param[0] -= 30;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						
						// rthm_find.mp3の蓮機始動SE再生
						AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
					}
					else if( param[3] == 0 )
					{
						tempPos.x = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.x - 200;
						tempPos.y = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.y - 150;
						tempPos2.x = tempPos.x + 200;
						tempPos2.y = tempPos.y;
						
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						
						// rthm_find.mp3の蓮機始動SE再生
						AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
						
						// Three arrows at b, b+25 and b-25.
						param[0] += 25;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						
						// rthm_find.mp3の蓮機始動SE再生
						AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
						
						param[0] -= 50;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						
						// rthm_find.mp3の蓮機始動SE再生
						AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
					}
				}
				else if( attackType == 4 )
				{
					tempPos.x = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.x - 200;
					tempPos.y = mParts[(int)PARTS_ID.STRATEGIST_BODY].transform.position.y - 150;
					tempPos2.x = tempPos.x + 200;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
					
					// Type 4 fires three arrows at b, b+10 and b-10.
					param[0] += 10;
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );

					param[0] -= 20;
					mStageData.AddStage( tempPos, tempPos2, 2007, param );
					
					// rthm_find.mp3の蓮機始動SE再生
					AudioManager.SeOut( SeDataIndex.SE_MECHA_FIRE_ARROW );
				}
			}
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			// ・=== ふぉうすのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				//各オブジェクトから出るメカニクスの位置
				//実際にオブジェクトから出てくる場所と微妙にずれるのは、画面外だと召喚したくないけど
				//実際に発射出来ないようにしたい為です。
				if( attackType == 1 || attackType == 2 )
				{
					tempPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x + 2000;
					tempPos.y = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.y + 500;
					tempPos2.x = tempPos.x + 125;
					tempPos2.y = tempPos.y;
				
					mStageData.AddStage( tempPos, tempPos2, 2006, param );
				}
				else if( attackType == 2 )
				{
					tempPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x + 2000;
					tempPos.y = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.y + 500;
					tempPos2.x = tempPos.x + 125;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2006, param );
				}
				else if( attackType == 3 )
				{
					// Type 3 drops in 1000 above the offset part, 800 to 800 plus a stage random
					// up to 700 to its right.
					tempPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x + 800 + mStageData.GetRandom( 0, 700 );
					tempPos.y = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.y + 1000;
					tempPos2.x = tempPos.x + 125;
					tempPos2.y = tempPos.y;
					
					mStageData.AddStage( tempPos, tempPos2, 2006, param );
				}
			}
			break;

		case (int)BOSS_ID.ANGELO:
			// ・=== エンゼロのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				//攻撃アニメーション
				if( attackType == 1 || attackType == 2 || attackType == 3 )
				{
					// Types 1 to 3 spawn the same obstacle from 100 left of the body to 1100 right
					// of it and 325 higher, with no parameters.
					tempPos.x = mParts[(int)PARTS_ID.ANGELO_BODY].transform.position.x - 100;
					tempPos.y = mParts[(int)PARTS_ID.ANGELO_BODY].transform.position.y;
					
					tempPos2.x = tempPos.x + 1200;
					tempPos2.y = tempPos.y + 325;
					
					mStageData.AddStage( tempPos, tempPos2, 400, null );
				}
				else if( attackType == 4 )
				{
				}
			}
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			// ・=== たいむとかぶるのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				// Debug output of the current set type.
				print("BOSS ATTACK: " + mAttackType);
				
				// Time Trouble uses types 101 to 109; 103 and 106 spawn nothing.
				if( attackType == 101 )
				{
					tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x;
					tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y + 100;
					tempPos2.x = tempPos.x + 350;
					tempPos2.y = tempPos.y;
					mStageData.AddStage(tempPos, tempPos2, 9, null );
				}
				else if( attackType == 102 )
				{
					// 1000 to 1200 right and 700 to 1300 above the clock, spanning 400, as the
					// stage random allows.
					tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x + 1000 + mStageData.GetRandom( 0, 200 );
					tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y + 700 + mStageData.GetRandom( 0, 600 );
					tempPos2.x = tempPos.x + 400;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 8, null );
				}
				else if( attackType == 103 ){
					//何も無し。(食らうと敵アタック)
				}
				else if( attackType == 104 )
				{
					// Fixed at 1000 right and 700 above the clock, spanning 300.
					tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x + 1000;
					tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y + 700;
					tempPos2.x = tempPos.x + 300;
					tempPos2.y = tempPos.y;
					
					//タイマー時に一瞬出現するネガ玉。
					mStageData.AddStage( tempPos, tempPos2, 2010, null );
				}

				else if( attackType == 105 )
				{
					// Starts 1500 right of the clock and ends about 70 further right and 1500
					// higher, almost vertical.
					tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x + 1500;
					tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y;
					tempPos2.x = tempPos.x + 70 + mStageData.GetRandom( 0, 70 );
					tempPos2.y = tempPos.y + 1500;
					mStageData.AddStage( tempPos, tempPos2, 2003, param );
				}
				else if( attackType == 106 )
				{
					//何も無し。(食らうと敵アタック)
				}
				else if( attackType == 107 )
				{
					// Same drop-in placement as the false-rabbit type 3, measured from the clock.
					tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x + 800 + mStageData.GetRandom( 0, 700 );
					tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y + 1000;
					tempPos2.x = tempPos.x + 125;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 2006, param );
				}
				else if( attackType == 108 )
				{
					//ゴーストしっぷメカニクス おばけしっぷ。
					if( param[3] == 1 )
					{
						// Reads param[3] like Strategist type 3: 1 fires two at b+15 and b-15 from
						// 500 right and 500 above the clock.
						tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x + 500;
						tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y + 500;
						tempPos2.x = tempPos.x + 200;
						tempPos2.y = tempPos.y;
						
						//メカニクスの縦ずらし幅。
						param[0] += 15;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						param[0] -= 30;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
					}
					else if( param[3] == 0 )
					{
						tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x + 500;
						tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y + 500;
						tempPos2.x = tempPos.x + 200;
						tempPos2.y = tempPos.y;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						//メカニクスの縦ずらし幅。
						param[0] += 25;
						// Three at b, b+25 and b-25.
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
						param[0] -= 50;
						mStageData.AddStage( tempPos, tempPos2, 2007, param );
					}
				}
				else if( attackType == 109 )
				{
					// 800 right of the clock at a random height up to 500 above it, spanning 100.
					tempPos.x = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.x + 800;
					tempPos.y = mParts[(int)PARTS_ID.TIME_TROUBLE_CLOCK].transform.position.y + mStageData.GetRandom( 0, 500 );
					tempPos2.x = tempPos.x + 100;
					tempPos2.y = tempPos.y;
					mStageData.AddStage( tempPos, tempPos2, 400, null );
				}
			}
			break;
		case (int)BOSS_ID.GALMEVIK:
			// ・=== さとさんのメカニクス生成

			if( !mSeltabex.IsMiss() )
			{
				// Galmevik reads mAttackType, not the argument, and fills mAttackParam itself
				// before spawning.
				if( mAttackType == 1 )
				{
					tempPos.x = mParts[(int)PARTS_ID.GALMEVIK_BODY].transform.position.x - 1800;
					tempPos.y = mParts[(int)PARTS_ID.GALMEVIK_BODY].transform.position.y;
					tempPos2.x = tempPos.x + 100;
					tempPos2.y = tempPos.y;
					// Types 1 and 2 send 30, 500, 300 and 1; type 3 sends 50 in the first slot.
					mAttackParam[0] = 30;
					mAttackParam[1] = 500;
					mAttackParam[2] = 300;
					mAttackParam[3] = 1;
				}
				else if( mAttackType == 2 )
				{
					tempPos.x = mParts[(int)PARTS_ID.GALMEVIK_BODY].transform.position.x - 1800;
					tempPos.y = mParts[(int)PARTS_ID.GALMEVIK_BODY].transform.position.y;
					tempPos2.x = tempPos.x + 100;
					tempPos2.y = tempPos.y;
					mAttackParam[0] = 30;
					mAttackParam[1] = 500;
					mAttackParam[2] = 300;
					mAttackParam[3] = 1;
				}
				else if( mAttackType == 3 )
				{
					tempPos.x = mParts[(int)PARTS_ID.GALMEVIK_BODY].transform.position.x - 1800;
					tempPos.y = mParts[(int)PARTS_ID.GALMEVIK_BODY].transform.position.y;
					tempPos2.x = tempPos.x + 100;
					tempPos2.y = tempPos.y;
					mAttackParam[0] = 50;
					mAttackParam[1] = 500;
					mAttackParam[2] = 300;
					mAttackParam[3] = 1;
				}

				// Spawns once whenever the vehicle has not missed, with the points and parameters
				// the branch above set.
				mStageData.AddStage( tempPos, tempPos2, 501, mAttackParam );
			}
			break;
		}
	}

	//
	// オトリメカにぶつかって動作しているときの処理
	// ・引数 Mechanics mecha : 読み込んだメカニクスへのインスタンス
	//
	public void MakeSeltabexAttack( Mechanics mecha )
	{
		// Reacts to the vehicle's attack touching a mechanic: most bosses latch bajoAttack and
		// show a damage effect, while the false rabbit starts its next trick slot.
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			// BAJO additionally needs the mechanic's first parameter to be 1.
			if( mSeltabex.IsMiss() == false && bajoAttack == false && mecha.parameters[0] == 1 )
			{
				// The latch blocks a second vehicle attack until it is cleared again.
				bajoAttack = true;
				bajoAttackTimer = 0;
				// The damage effect appears on the first broom head.
				mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.BAJO_BROOM_HEAD1].transform, 2 );		//エフェクトの表示
			}
			break;
		
		case (int)BOSS_ID.ROCKY:
			// Rocky takes the attack whenever the vehicle has not missed and no attack is latched.
			if( mSeltabex.IsMiss() == false && bajoAttack == false )
			{
				bajoAttack = true;
				bajoAttackTimer = 0;
				mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.ROCKY_JAW].transform, 2 );/// チャリ攻撃ダメージエフェクト表示仮位置
			}
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			break;

		case (int)BOSS_ID.ANGELO:
			break;

		case (int)BOSS_ID.GALMEVIK:
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			if( mSeltabex.IsMiss() == false && bajoAttack == false )
			{
				bajoAttack = true;
				bajoAttackTimer = 0;
				mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].transform, 2 );		//エフェクトの表示
			}
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			//チャリ攻撃ダメージ
			if( mSeltabex.IsMiss() == false && bajoAttack == false )
			{
				bajoAttack = true;
				bajoAttackTimer = 0;
				mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform, 2 );		//エフェクトの表示
			}
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			if( mSeltabex.IsMiss() == false && bajoAttack == false )
			{
				bajoAttack = true;
				bajoAttackTimer = 0;
				mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.GHOST_SHIP_CANNON].transform, 2 );		//エフェクトの表示
			}
			break;

		case (int)BOSS_ID.STRATEGIST:
			if( mSeltabex.IsMiss() == false && bajoAttack == false )
			{
				bajoAttack = true;
				bajoAttackTimer = 0;
				// The soldier follows the coins already paid out: none gives soldier 03, one gives
				// 02, more give 01, the same order the hits in HitSeltabexAttack follow as life
				// drops from 3 to 1.
				if( mCoinCounter == 0 )
				{
					mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_03].transform, 2 );
				}
				else if( mCoinCounter == 1 )
				{
					mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_02].transform, 2 );
				}
				else
				{
					mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_01].transform, 2 );
				}
			}
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			print("SELTABEX_ATTACK");

			// Slot 1 starts only when both of its parts are idle (phase 0).
			if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].parameters[0] == 0 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[0] == 0 )
			{
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].parameters[0] = 1;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].nowPos.x = mecha.topLeft.x;
				// The carrier starts 1000 high and the projectile 700 high, both at the mechanic's
				// left edge.
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].nowPos.y = 1000.0f;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[0] = 1;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[1] = 0;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].nowPos.x = mecha.topLeft.x;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].nowPos.y = 700.0f;
				// posMoveSpeed.y holds the speed used once the projectile is in its falling phase.
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].posMoveSpeed.y = 50.0f;	//落下速度。
			}
			else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].parameters[0] == 4 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].parameters[0] == 0 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[0] == 0 )
			{
				// Slot 2 starts only after slot 1's carrier reached phase 4 (slot 1 was hit) and
				// slot 2 is idle.
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].parameters[0] = 1;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].nowPos.x = mecha.topLeft.x;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].nowPos.y = 1000.0f;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[0] = 1;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[1] = 0;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].nowPos.x = mecha.topLeft.x;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].nowPos.y = 700.0f;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].posMoveSpeed.y = 50.0f;	//落下速度。
			}
			else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].parameters[0] == 4 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].parameters[0] == 0 && mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[0] == 0)
			{
				// Slot 3 likewise waits for slot 2's carrier to reach phase 4.
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].parameters[0] = 1;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].nowPos.x = mecha.topLeft.x;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].nowPos.y = 1000.0f;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[0] = 1;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[1] = 0;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].nowPos.x = mecha.topLeft.x;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].nowPos.y = 700.0f;
				mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].posMoveSpeed.y = 50.0f;	//落下速度。
			}
			break;
		
		case (int)BOSS_ID.TIME_TROUBLE:
			// Setting ANIM_HIT_SELTABEX_ATTACK blocks re-entry until the animation changes, and a
			// boss with no life left takes no hit.
			if( mSeltabex.IsMiss() == false && mLife > 0 && mAnimNo != (int)BOSS_ANIM_NO.ANIM_HIT_SELTABEX_ATTACK )
			{
				// Also keeps updateFrame from starting a new set while the hit animation runs.
				mAnimNo = (int)BOSS_ANIM_NO.ANIM_HIT_SELTABEX_ATTACK;
				print("BOSS HIT!!! " + mLife);
				bajoAttack = true;
				bajoAttackTimer = 0;
				mStageData.mMainGame.SetDamageEffect( mParts[(int)PARTS_ID.TIME_TROUBLE_CENTER].transform, 2 );		//エフェクトの表示
			}
			break;
		}
	}

	//
	// チャリ攻撃のアニメーション更新
	//
	void UpdateSeltabexAttack()
	{
		// Advances the projectiles that the vehicle's attacks set in motion; most cases keep their
		// state in the projectile part's parameters slots.
		float dstx;
		float dsty;
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			break;
		
		case (int)BOSS_ID.MILKY_BLACK:
			break;

		case (int)BOSS_ID.ROCKY:
			// 5 is ROCKY_SELTABEX_ATTACK_01.
			int rc = 5;
			// Slot 0 = 1 means in flight; slot 1 selects the motion, slots 2 and 3 hold x and y
			// speed.
			if( mParameters[rc].parameters[0] == 1 )
			{
				// Mode 1 moves in a straight line at the stored speed.
				if( mParameters[rc].parameters[1] == 1 )
				{
					mParameters[rc].nowPos.x += mParameters[rc].parameters[2]; // x
					mParameters[rc].nowPos.y += mParameters[rc].parameters[3]; // y
				}
				else if( mParameters[rc].parameters[1] == 2 )
				{
					// Mode 2 lowers the y speed by 1 each frame before moving: starting at 30 it
					// moves 29, 28 and so on, an arc.
					mParameters[rc].parameters[3]--;
					
					mParameters[rc].nowPos.x += mParameters[rc].parameters[2]; // x
					mParameters[rc].nowPos.y += mParameters[rc].parameters[3]; // y
					
					// ・✕の位置に来てしまったら★
					if( mParameters[rc].nowPos.x > Rocky.AttacPosX + 2000.0f || mParameters[rc].nowPos.y < -700.0f )
					{
						// Past 2000 right of Rocky.AttacPosX or below -700, the projectile stops
						// and returns to the attack start point.
						mParameters[rc].parameters[0] = 0;
						mParameters[rc].nowPos.x = Rocky.AttacPosX; 
						mParameters[rc].nowPos.y = Rocky.AttacPosY; 
					}
				}
			}
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			//チャリ攻撃で拡散するほう（中の一つ）
			for( int i = 0; i < 5; i++ )
			{
				// Each of the five snowballs (indices 5 to 9) moves while its slot 0 is 1.
				if( mParameters[(int)PARTS_ID.YUKIDARUMAJIN_SELTABEX_ATTACK_SNOW_BALL_01 + i].parameters[0] == 1 )
				{
					// workRotate.z is the travel direction; at 90 the cosine is 0 and the sine is
					// 1, so the ball goes straight up.
					float xp = CosDeg( mParameters[5 + i].workRotate.z );
					float yp = SinDeg( mParameters[5 + i].workRotate.z );

					// 50 units per frame along that direction.
					mParameters[5 + i].nowPos.x += xp*50.0f;
					mParameters[5 + i].nowPos.y += yp*50.0f;
					
					// Spins 5 degrees per frame, kept within 0 to 360.
					mParameters[5 + i].nowRotate.z += 5.0f;
					if( mParameters[5 + i].nowRotate.z > 360.0f )
					{
						mParameters[5 + i].nowRotate.z -= 360.0f;
					}
					
					// Slot 2 is a frame lifetime; the ball stops when it runs out or the ball
					// falls below -5000.
					mParameters[5 + i].parameters[2]--;
					
					if( mParameters[5 + i].parameters[2] <= 0 || mParameters[5 + i].nowPos.y < -5000.0f )
					{
						mParameters[5 + i].parameters[0] = 0;
					}
				}
			}
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			if( mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].parameters[0] == 1 )
			{
				// The orb homes in on the soul: the direction is recomputed each frame from the
				// vector to it.
				dstx = mParts[ (int)PARTS_ID.SOUL_MAGE_SOUL ].transform.position.x - mParameters[ (int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01 ].nowPos.x;
				dsty = mParts[ (int)PARTS_ID.SOUL_MAGE_SOUL ].transform.position.y - mParameters[ (int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01 ].nowPos.y;

				// Atan2 in degrees; an orb straight below the soul gets 90.
				mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].workRotate.z = Atan2Deg( dsty, dstx );

				// 30 units per frame toward the soul.
				mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].nowPos.x += CosDeg( mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].workRotate.z ) * 30.0f;	// x
				mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].nowPos.y += SinDeg( mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].workRotate.z ) * 30.0f;	// y

				// Post-decrement, so the old value is tested: an orb whose slot 1 is 0 stops this
				// frame; also stops beyond ±5000 in y.
				if( mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].parameters[1]-- <= 0 || 
					mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].nowPos.y < -5000.0f || 
					mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].nowPos.y > 5000.0f 
					)
				{
					print("光玉 OFF");
					mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].parameters[0] = 0;
					// The part is hidden along with clearing its flag.
					mParts[ (int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01 ].SetActive( false );
				}
			}
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].parameters[0] == 1 )
			{
				// Steps 1 and 2 each last one frame before the growth phase.
				if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].animState == 1 )
				{
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].animState = 2;
				}
				else if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].animState == 2 )
				{
					// Growth starts toward scale 10 at 1 per frame, with the ship, cannon base and
					// cannon flashing red and a SE.
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].animState = 3;
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].targetScale.x = 10.0f;
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].targetScale.y = 10.0f;
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].scaleMoveSpeed.x = 1.0f;
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].scaleMoveSpeed.y = 1.0f;
					StartRedFlashing( (int)PARTS_ID.GHOST_SHIP, (int)BOSS_RED_HEAD.GHOST_SHIP_RED_FLASHING_COUNT, (int)BOSS_RED_HEAD.GHOST_SHIP_RED_ALPHA );
					StartRedFlashing( (int)PARTS_ID.GHOST_SHIP_CANNON_BASE, (int)BOSS_RED_HEAD.GHOST_SHIP_CANNON_BASE_RED_FLASHING_COUNT, (int)BOSS_RED_HEAD.GHOST_SHIP_CANNON_BASE_RED_ALPHA );
					StartRedFlashing( (int)PARTS_ID.GHOST_SHIP_CANNON, (int)BOSS_RED_HEAD.GHOST_SHIP_CANNON_RED_FLASHING_COUNT, (int)BOSS_RED_HEAD.GHOST_SHIP_CANNON_RED_ALPHA );
					AudioManager.SeOut( SeDataIndex.SE_CROWN );

				}
				else if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].animState == 3 )
				{
					// The scale before this frame's growth lets the check below fire only on the
					// frame the target is first reached.
					float befScaleX = mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].nowScale.x;
					if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].nowScale.x < mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].targetScale.x )
					{
						mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].nowScale.x += mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].scaleMoveSpeed.x;
					}
					if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].nowScale.y < mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].targetScale.y )
					{
						mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].nowScale.y += mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].scaleMoveSpeed.y;
					}
					
					//大玉が出たときにインターバルの変数で画面を揺らしたかったので、ここに置いてます。
					if( befScaleX < mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].targetScale.x && mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].nowScale.x >= mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].targetScale.x )
					{
						// The last life shakes 6 times, earlier ones 3 times.
						int repeatCount = mLife == 1 ? 6 : 3;
						StartDamageShake( 60.0f, repeatCount );
						Ghostship.MakeEffectGHOST_SHIP( this, 0 );
					}
					
					// Slot 2 drops by 3 per frame; starting from 90 the ball lasts 30 frames in
					// this step.
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].parameters[2] -= 3;
					if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].parameters[2] <= 0 )
					{
						mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].parameters[2] = 0;
						// The ball is hidden and the final step runs on the next frame.
						mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].animState = 4;
						mParts[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].SetActive( false );
					}
				}
				else if( mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].animState == 4 )
				{
					// The projectile is released, the ship's slot 2 is set to 1, an effect plays
					// and one life is taken.
					mParameters[(int)PARTS_ID.GHOST_SHIP_SELTABEX_ATTACK_01].parameters[0] = 0;
					mParameters[(int)PARTS_ID.GHOST_SHIP].parameters[2] = 1;
					Ghostship.MakeEffectGHOST_SHIP( this, 0 );
					DecreaseLife();
					
					// ゴーストの黒著色判定
					if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.GHOST_SHIP -1] [ mCoinCounter ] )
					{
						// When the remaining life equals the table value for the current coin
						// count, the helper's hit action runs and the count advances, so each
						// table entry fires at most once.
						Ghostship.HitAction( this, mStageData );
						
						mCoinCounter++;
					}
				}
			}
			break;

		case (int)BOSS_ID.STRATEGIST:
			// Moves only while both slot 0 and slot 1 are 1.
			if( mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[0] == 1 && mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[1] == 1 )
			{
				mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].nowPos.y += mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].posMoveSpeed.y;
				// Stretches 0.1 in y per frame while moving.
				mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].nowScale.y += 0.1f;
				mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[2]--;
				// Slot 2 is the frame count; at 0 slot 1 drops and the motion stops, while slot 0
				// stays 1 for the hit test.
				if( mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[2] <= 0 )
				{
					mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[1] = 0;
					mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[2] = 0;
				}
			}
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			// False-rabbit projectiles move only while the boss waits or attacks.
			if( mAnimNo == (int)BOSS_ANIM_NO.ANIM_WAIT || mAnimNo == (int)BOSS_ANIM_NO.ANIM_ATTACK )
			{
				// A carrier in phase 1 that falls 1000 behind the boss base is retired.
				rc = (int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1;
				if( mParameters[rc].animState == 1 )
				{
					if( mParameters[rc].parameters[0] == 1 && mParameters[rc].nowPos.x < mAllBasePosition.x - 1000.0f )
					{
						mParameters[rc].parameters[0] = 0;
					}
				}
				rc = (int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1;
				if( mParameters[rc].animState == 1 )
				{
					if( mParameters[rc].parameters[0] == 1 && mParameters[rc].nowPos.x < mAllBasePosition.x - 1000.0f )
					{
						mParameters[rc].parameters[0] = 0;
					}
				}
				rc = (int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1;
				if( mParameters[rc].animState == 1 )
				{
					if( mParameters[rc].parameters[0] == 1 && mParameters[rc].nowPos.x < mAllBasePosition.x - 1000.0f )
					{
						mParameters[rc].parameters[0] = 0;
					}
				}

				rc = (int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2;
				if( mParameters[rc].animState == 1 )
				{
					if( mParameters[rc].parameters[0] == 1 )
					{
						// Phase 1: the projectile sits on its carrier's position.
						mParameters[rc].nowPos.x = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].nowPos.x;
						mParameters[rc].nowPos.y = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].nowPos.y;
						if( mParameters[rc].nowPos.x < mAllBasePosition.x - 1000.0f )
						{
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 2 )
					{
						// Phase 2: falls with gravity 3 per frame; below -1300 both parts are
						// retired.
						mParameters[rc].nowPos.y += mParameters[rc].posMoveSpeed.y;
						mParameters[rc].posMoveSpeed.y -= 3.0f;
						if( mParameters[rc].nowPos.y < -1300.0f )
						{
							mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].parameters[0] = 0;
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 3 )
					{
						// Phase 3: the projectile returns toward the boss.
						mParameters[rc].nowPos.y += mParameters[rc].posMoveSpeed.y;
						if( mParameters[rc].posMoveSpeed.y < 0.0f )
						{
							// While the speed is negative it accelerates downward by 1 per frame
							// and keeps its x relative to the layer offset part.
							mParameters[rc].posMoveSpeed.y--;
							mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x + mParameters[rc].workPos.x;
						}
						if( mParameters[rc].nowPos.y > 1500.0f )
						{
							// Above 1500 it snaps above the body at 1300, records its x offset
							// from the layer part and moves in front at z -9.
							mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
							mParameters[rc].workPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x - mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x;
							mParameters[rc].nowPos.y = 1300.0f;
							// Reverses and halves the speed: +40 becomes -20.
							mParameters[rc].posMoveSpeed.y *= -0.5f;
							mParameters[rc].nowPos.z = -9.0f;
						}
						if( mParameters[rc].nowPos.y < -1300.0f )
						{
							mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].parameters[0] = 0;
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 4 )
					{
						// Phase 4 (hit): parked on the body; slot 1 sits 170 below the body, slot
						// 2 20 below, slot 3 130 above, each stacked 150 apart, at z -11.
						mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
						mParameters[rc].nowPos.y = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.y + 150.0f - 320.0f;
						mParameters[rc].nowPos.z = -11.0f;
					}
				}

				rc = (int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2;
				if( mParameters[rc].animState == 1 )
				{
					if( mParameters[rc].parameters[0] == 1 )
					{
						mParameters[rc].nowPos.x = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].nowPos.x;
						mParameters[rc].nowPos.y = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].nowPos.y;
						if( mParameters[rc].nowPos.x < mAllBasePosition.x - 1000.0f )
						{
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 2 )
					{
						mParameters[rc].nowPos.y += mParameters[rc].posMoveSpeed.y;
						mParameters[rc].posMoveSpeed.y -= 3.0f;
						if( mParameters[rc].nowPos.y < -1300.0f )
						{
							mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].parameters[0] = 0;
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 3 )
					{
						mParameters[rc].nowPos.y += mParameters[rc].posMoveSpeed.y;
						if( mParameters[rc].posMoveSpeed.y < 0.0f )
						{
							mParameters[rc].posMoveSpeed.y--;
							mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x + mParameters[rc].workPos.x;
						}
						if( mParameters[rc].nowPos.y > 1500.0f )
						{
							mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
							mParameters[rc].workPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x - mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x;
							mParameters[rc].nowPos.y = 1300.0f;
							mParameters[rc].posMoveSpeed.y *= -0.5f;
							mParameters[rc].nowPos.z = -9.0f;
						}
						if( mParameters[rc].nowPos.y < -1300.0f )
						{
							mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].parameters[0] = 0;
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 4 )
					{
						mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
						mParameters[rc].nowPos.y = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.y + 300.0f - 320.0f;
						mParameters[rc].nowPos.z = -11.0f;
					}
				}

				rc = (int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2;
				if( mParameters[rc].animState == 1 )
				{
					if( mParameters[rc].parameters[0] == 1 )
					{
						mParameters[rc].nowPos.x = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].nowPos.x;
						mParameters[rc].nowPos.y = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].nowPos.y;
						if( mParameters[rc].nowPos.x < mAllBasePosition.x - 1000.0f )
						{
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 2 )
					{
						mParameters[rc].nowPos.y += mParameters[rc].posMoveSpeed.y;
						mParameters[rc].posMoveSpeed.y -= 3.0f;
						if( mParameters[rc].nowPos.y < -1300.0f )
						{
							mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].parameters[0] = 0;
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 3 )
					{
						mParameters[rc].nowPos.y += mParameters[rc].posMoveSpeed.y;
						if( mParameters[rc].posMoveSpeed.y < 0.0f )
						{
							mParameters[rc].posMoveSpeed.y--;
							mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x + mParameters[rc].workPos.x;
						}
						if( mParameters[rc].nowPos.y > 1500.0f )
						{
							mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
							mParameters[rc].workPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x - mParts[(int)PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET].transform.position.x;
							mParameters[rc].nowPos.y = 1300.0f;
							mParameters[rc].posMoveSpeed.y *= -0.5f;
							mParameters[rc].nowPos.z = -9.0f;
						}
						if( mParameters[rc].nowPos.y < -1300.0f )
						{
							mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].parameters[0] = 0;
							mParameters[rc].parameters[0] = 0;
						}
					}
					if( mParameters[rc].parameters[0] == 4 )
					{
						mParameters[rc].nowPos.x = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
						mParameters[rc].nowPos.y = mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.y + 450.0f - 320.0f;
						mParameters[rc].nowPos.z = -11.0f;
					}
				}
			}
			break;

		case (int)BOSS_ID.ANGELO:
			break;

		case (int)BOSS_ID.GALMEVIK:
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			// While mHitReset stays 0 this runs every frame and re-arms mDirectCount to 1, so the
			// 60-frame pause in updateFrame only runs out once mHitReset is nonzero.
			if( mHitReset == 0 ){
				// Same medal check as the other bosses: the hit action runs when life matches the
				// table entry for the current coin count.
				if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.TIME_TROUBLE -1] [ mCoinCounter ] )
				{
					Timetrouble.HitAction( this, mStageData );
					mCoinCounter++;
				}
				// Clears the attack flag so updateFrame may start the next set once the pause
				// ends.
				mNowAttackFlag = false;
				mDirectCount = 1;
			}
			break;
		}
	}
	
	//
	// エフェクトパーティクル生成 バジュ用 
	// ・引数 int no: ID
	//
	public void MakeEffectBAJO( int no )
	{
		// The case matches value 0, shared by every boss's hit effect.
		switch( no )
		{
		case (int)EFFECT_ID.BAJO_EFFECT_SELTABEX_ATTACK_HIT:
			mEffectParameters[0].parameters[0] = 1;
			// Mode 1 places the effect relative to the first broom head in SetPartsParameters,
			// with a zero offset.
			mEffectParameters[0].parentNo = (int)PARTS_ID.BAJO_BROOM_HEAD1;
			mEffectParameters[0].animState = 1;
			mEffectParameters[0].nowPos.x = 0.0f;
			mEffectParameters[0].nowPos.y = 0.0f;
			// Drawn at scale 7, larger than the reset value of 2.
			mEffectParameters[0].nowScale = new Vector2(7.0f, 7.0f);
			break;
		}
	}

	//
	// 赤点滅を開始させる処理
	// ・引数 int partsId:              赤点滅させたいパーツID
	// ・引数 int redFlashingCountId:   赤点滅に使用するフレームのパラメータID
	// ・引数 int redAlphaID:           赤点滅に使用するアルファ値のパラメータID
	//
	public void StartRedFlashing( int partsId, int redFlashingCountId, int redAlphaId ) 
	{
		// Arms a flash: counter slot set to 2 and alpha slot to 0 in that part's parameters; the
		// helper's RedFlashing methods read these.
		mParameters[partsId].parameters[redFlashingCountId] = 2; 
		mParameters[partsId].parameters[redAlphaId] = 0; 
	}

	//
	// チャリの攻撃当たりの判定処理
	//
	private void HitSeltabexAttack()
	{
		float dstx;
		float dsty;
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			break;
		
		case (int)BOSS_ID.MILKY_BLACK:
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			break;

		case (int)BOSS_ID.ANGELO:
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			break;

		case (int)BOSS_ID.GALMEVIK:
			break;

		case (int)BOSS_ID.ROCKY:
			// Rocky's hit test lives in its helper.
			Rocky.HitAttack( this, mStageData );
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			// Only the first snowball, index 5, is tested.
			for( int i = 0; i < 1; i++ )
			{
				if( mParameters[5 + i].parameters[0] == 1 )
				{
					// mAllBasePosition appears on both sides and cancels, so this compares the
					// ball with mBaseDistance[0] plus the body's nowPos.
					dstx = mAllBasePosition.x + mParameters[5 + i].nowPos.x;
					dstx -= mAllBasePosition.x + mBaseDistance [i].x + mParameters[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].nowPos.x;
					dsty = mAllBasePosition.y + mParameters[5 + i].nowPos.y;
					dsty -= mAllBasePosition.y + mBaseDistance [i].y + mParameters[(int)PARTS_ID.YUKIDARUMAJIN_MAJIN].nowPos.y;
					// A hit is any distance under 200.
					if( Mathf.Sqrt( dstx * dstx + dsty * dsty ) < 200.0f )
					{
						mParameters[5 + i].parameters[0] = 0;
						
						// The ball is parked far away at (-5000, -5000).
						mParameters[5 + i].nowPos.x = -5000.0f;
						mParameters[5 + i].nowPos.y = -5000.0f;
						
						// Body slot 0 marks the hit; the set-end code in updateFrame clears it.
						mParameters[ (int)PARTS_ID.YUKIDARUMAJIN_MAJIN ].parameters[ 0 ] = 1;
						
						// Red flashing
						StartRedFlashing( (int)PARTS_ID.YUKIDARUMAJIN_MAJIN, (int)BOSS_RED_HEAD.YUKIDARUMAJIN_MAJIN_RED_FLASHING_COUNT, 
							(int)BOSS_RED_HEAD.YUKIDARUMAJIN_MAJIN_RED_ALPHA );
						// Body and both bones flash with their BOSS_RED_HEAD pairs.
						StartRedFlashing( (int)PARTS_ID.YUKIDARUMAJIN_BONE_01, (int)BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_01_RED_FLASHING_COUNT, 
							(int)BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_01_RED_ALPHA );
						StartRedFlashing( (int)PARTS_ID.YUKIDARUMAJIN_BONE_02, (int)BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_02_RED_FLASHING_COUNT, 
							(int)BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_02_RED_ALPHA );
						
						// Create effect
						Yukidarumajin.MakeEffectYUKIDARUMAJIN(this, (int)EFFECT_ID.YUKIDARUMAJIN_EFFECT_SELTABEX_ATTACK_HIT );
						
						// Damage counter
						DecreaseLife();

						// ゆきだるまじんの黒著色判定
						if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.YUKIDARUMAJIN -1] [ mCoinCounter ] )
						{
							// On a medal match the snowman runs its hit action and starts the
							// mDirectCount pause.
							Yukidarumajin.HitAction( this, mStageData );
							
							mDirectCount = 1;
						}
					}
				}
			}
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			if( mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].parameters[0] == 1 )
			{
				dstx = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.x - mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].nowPos.x;
				dsty = mParts[(int)PARTS_ID.SOUL_MAGE_SOUL].transform.position.y - mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].nowPos.y;
				// Compares the squared distance with 40000, the same as a 200 radius without a
				// square root.
				if( dstx * dstx + dsty * dsty < 40000.0f )
				{
					mParameters[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].parameters[0] = 0;
					mParts[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].SetActive( false );
					// Slot 2 of each mask is the hit marker cleared at set end.
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_01].parameters[2] = 1;
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_02].parameters[2] = 1;
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_03].parameters[2] = 1;
					
					// Each mask is pushed 10 units outward: mask 1 toward 135 degrees (about
					// -7.07, +7.07), mask 2 toward 45 and mask 3 straight down.
					mBaseDistance[(int)PARTS_ID.SOUL_MAGE_MASK_01].x += CosDeg(135) * 10.0f;
					mBaseDistance[(int)PARTS_ID.SOUL_MAGE_MASK_01].y += SinDeg(135) * 10.0f;
					
					// Masks also tilt 2 degrees, mask 1 one way and the other two the other way.
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_01].nowRotate.z += 2.0f;
					
					mBaseDistance[(int)PARTS_ID.SOUL_MAGE_MASK_02].x += CosDeg(45) * 10.0f;
					mBaseDistance[(int)PARTS_ID.SOUL_MAGE_MASK_02].y += SinDeg(45) * 10.0f;
					
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_02].nowRotate.z -= 2.0f;
					
					mBaseDistance[(int)PARTS_ID.SOUL_MAGE_MASK_03].x += CosDeg(270) * 10.0f;
					mBaseDistance[(int)PARTS_ID.SOUL_MAGE_MASK_03].y += SinDeg(270) * 10.0f;
					
					mParameters[(int)PARTS_ID.SOUL_MAGE_MASK_03].nowRotate.z -= 2.0f;
					
					// Red flashing
					StartRedFlashing( (int)PARTS_ID.SOUL_MAGE_MASK_01, (int)BOSS_RED_HEAD.SOUL_MAGE_MASK_01_RED_FLASHING_COUNT, (int)BOSS_RED_HEAD.SOUL_MAGE_MASK_01_RED_ALPHA );
					StartRedFlashing( (int)PARTS_ID.SOUL_MAGE_MASK_02, (int)BOSS_RED_HEAD.SOUL_MAGE_MASK_02_RED_FLASHING_COUNT, (int)BOSS_RED_HEAD.SOUL_MAGE_MASK_02_RED_ALPHA );
					StartRedFlashing( (int)PARTS_ID.SOUL_MAGE_MASK_03, (int)BOSS_RED_HEAD.SOUL_MAGE_MASK_03_RED_FLASHING_COUNT, (int)BOSS_RED_HEAD.SOUL_MAGE_MASK_03_RED_ALPHA );
					
					// Create effect
					Soulmage.MakeEffectSOUL_MAGE( this, (int)EFFECT_ID.SOUL_MAGE_EFFECT_SELTABEX_ATTACK_HIT );
					
					// Damage counter
					DecreaseLife();
				}
			}
			break;

		case (int)BOSS_ID.STRATEGIST:
			if( mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[0] == 1 )
			{
				// Which soldier can be hit depends on the remaining life: 3 hits soldier 03, 2
				// hits soldier 02, 1 hits soldier 01.
				if( mLife == 3 )
				{
					// Horizontal gap between the projectile and the soldier.
					dstx = mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].nowPos.x - mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_03].transform.position.x;

					// Counts as a hit when the projectile is between 200 left and 50 right of the
					// soldier.
					if( 50 > dstx && dstx > -200  )
					{
						// 1 is the body with slots 0 and 1, and 2 to 5 are the cord and soldiers
						// with slots 1 and 2.
						StartRedFlashing( 1, 0, 1 );
						
						StartRedFlashing( 2, 1, 2 );
						StartRedFlashing( 3, 1, 2 );
						StartRedFlashing( 4, 1, 2 );
						StartRedFlashing( 5, 1, 2 );
						
						// The soldier's slot 0 marks it as struck, with its current world position
						// copied into nowPos.
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_03].parameters[0] = 1;
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_03].nowPos.x = mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_03].transform.position.x;
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_03].nowPos.y = mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_03].transform.position.y;
						
						// Body slot 2 marks the hit; a new set clears it again.
						mParameters[(int)PARTS_ID.STRATEGIST_BODY].parameters[2] = 1;
						
						//ダメージ処理
						DecreaseLife();
						
						//すとりゅの黒著色判定
						if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.STRATEGIST -1] [ mCoinCounter ] )
						{
							Strategist.HitAction( this, mStageData );

							mCoinCounter++;
						}
					}
				}
				else if( mLife == 2 && mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[3] == 4 )
				{
					// At life 2 the projectile must also have slot 3 equal to 4.
					dstx = mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].nowPos.x - mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_02].transform.position.x;

					if( 50 > dstx && dstx > -200  )
					{
						StartRedFlashing( 1, 0, 1 );
						
						StartRedFlashing( 2, 1, 2 );
						StartRedFlashing( 3, 1, 2 );
						StartRedFlashing( 4, 1, 2 );
						StartRedFlashing( 5, 1, 2 );
						
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_02].parameters[0] = 1;
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_02].nowPos.x = mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_02].transform.position.x;
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_02].nowPos.y = mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_02].transform.position.y;
						
						mParameters[(int)PARTS_ID.STRATEGIST_BODY].parameters[2] = 1;
						
						Strategist.MakeEffectSTRATEGIST( this, (int)EFFECT_ID.STRATEGIST_EFFECT_SELTABEX_ATTACK_HIT );
						
						//ダメージ処理
						DecreaseLife();
						
						//すとりゅの黒著色判定
						if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.STRATEGIST -1] [ mCoinCounter ] )
						{
							Strategist.HitAction( this, mStageData );

							mCoinCounter++;
						}
					}
				}
				else if( mLife == 1 && mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].parameters[3] == 3 )
				{
					// At life 1 slot 3 must be 3.
					dstx = mParameters[(int)PARTS_ID.STRATEGIST_SELTABEX_ATTACK_01].nowPos.x - mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_01].transform.position.x;

					if( 50 > dstx && dstx > -200  )
					{
						StartRedFlashing( 1, 0, 1 );
						
						StartRedFlashing( 2, 1, 2 );
						StartRedFlashing( 3, 1, 2 );
						StartRedFlashing( 4, 1, 2 );
						StartRedFlashing( 5, 1, 2 );
						
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_01].parameters[0] = 1;
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_01].nowPos.x = mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_01].transform.position.x;
						mParameters[(int)PARTS_ID.STRATEGIST_SOLDIER_01].nowPos.y = mParts[(int)PARTS_ID.STRATEGIST_SOLDIER_01].transform.position.y;
						
						mParameters[(int)PARTS_ID.STRATEGIST_BODY].parameters[2] = 1;
						
						Strategist.MakeEffectSTRATEGIST( this, (int)EFFECT_ID.STRATEGIST_EFFECT_SELTABEX_ATTACK_HIT );
						
						//ダメージ処理
						DecreaseLife();
						
						//すとりゅの黒著色判定
						if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.STRATEGIST -1] [ mCoinCounter ] )
						{
							Strategist.HitAction( this, mStageData );

							mCoinCounter++;
						}
					}
				}
			}
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			// Phase 3 means the projectile is returning and can hit the boss; the target is hidden
			// first.
			if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[0] == 3 )
			{
				if( mBossTarget.GetComponent<BossTarget>().IsVisible() == true )
				{
					mBossTarget.GetComponent<BossTarget>().Hide();
					if( mEffectPartsEx != null )
					{
						DestroyImmediate( mEffectPartsEx );
					}
				}
				// Slot 1 is compared against a point 50 above the body, slot 2 against 200 and
				// slot 3 against 350, each with a 200 radius.
				dstx = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].nowPos.x - mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
				dsty = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].nowPos.y + 200.0f - ( mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.y + 50.0f );
				if( Mathf.Sqrt( dstx * dstx + dsty * dsty ) < 200.0f )
				{
					// Both parts move to phase 4 and are parked on the body.
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1].parameters[0] = 4;
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].parameters[0] = 4;
					
					//マスク、ぺしっという。一コマだけ赤くなる感じで。
					StartRedFlashing( 1, 3, 4 );
					
					Falserabbit.MakeEffectFALSE_RABBIT( this, (int)EFFECT_ID.FALSE_RABBIT_EFFECT_SELTABEX_ATTACK_HIT );

					DecreaseLife();
					
					// Body slot 5 gets a 60-frame count.
					mParameters[(int)PARTS_ID.FALSE_RABBIT_BODY].parameters[5] = 60;

					//ふぉうすの黒著色判定
					if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.FALSE_RABBIT -1] [ mCoinCounter ] )
					{
						Falserabbit.HitAction( this, mStageData );

						mCoinCounter++;
					}
				}
			}
			else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[0] == 3 )
			{
				if( mBossTarget.GetComponent<BossTarget>().IsVisible() == true )
				{
					mBossTarget.GetComponent<BossTarget>().Hide();
					if( mEffectPartsEx != null )
					{
						DestroyImmediate( mEffectPartsEx );
					}
				}
				dstx = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].nowPos.x - mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
				// Same test as slot 1, against a point 200 above the body.
				dsty = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].nowPos.y + 200.0f - ( mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.y + 200.0f );
				if( Mathf.Sqrt(dstx * dstx + dsty * dsty ) < 200.0f )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1].parameters[0] = 4;
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].parameters[0] = 4;
					
					//マスク、ぺしっという。一コマだけ赤くなる感じで。
					StartRedFlashing( 1, 3, 4 );
					
					Falserabbit.MakeEffectFALSE_RABBIT( this, (int)EFFECT_ID.FALSE_RABBIT_EFFECT_SELTABEX_ATTACK_HIT );

					DecreaseLife();
					
					mParameters[(int)PARTS_ID.FALSE_RABBIT_BODY].parameters[5] = 60;

					//ふぉうすの黒著色判定
					if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.FALSE_RABBIT -1] [ mCoinCounter ] )
					{
						Falserabbit.HitAction( this, mStageData );

						mCoinCounter++;
					}
				}
			}
			else if( mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[0] == 3 )
			{
				if( mBossTarget.GetComponent<BossTarget>().IsVisible() == true )
				{
					mBossTarget.GetComponent<BossTarget>().Hide();
					if( mEffectPartsEx != null )
					{
						DestroyImmediate( mEffectPartsEx );
					}
				}
				dstx = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].nowPos.x - mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.x;
				// Same test again, 350 above the body.
				dsty = mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].nowPos.y + 200.0f - ( mParts[(int)PARTS_ID.FALSE_RABBIT_BODY].transform.position.y + 350.0f );
				if( Mathf.Sqrt( dstx * dstx + dsty * dsty ) < 200.0f )
				{
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1].parameters[0] = 4;
					mParameters[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].parameters[0] = 4;
					
					//マスク、ぺしっという。一コマだけ赤くなる感じで。
					StartRedFlashing( 1, 3, 4 );
					
					Falserabbit.MakeEffectFALSE_RABBIT( this, (int)EFFECT_ID.FALSE_RABBIT_EFFECT_SELTABEX_ATTACK_HIT );

					DecreaseLife();
					
					mParameters[(int)PARTS_ID.FALSE_RABBIT_BODY].parameters[5] = 60;

					//ふぉうすの黒著色判定
					if( mLife == BossSpeed.MedalOutTable [(int)BOSS_ID.FALSE_RABBIT -1] [ mCoinCounter ] )
					{
						Falserabbit.HitAction( this, mStageData );

						mCoinCounter++;
					}
				}
			}
			break;
		}
	}

	//
	// キャラ接触判定のあたり処理
	//
	public void OnHitSeltabexStomp()
	{
		// Only Angelo reacts to being stomped.
		switch( mId )
		{
		case (int)BOSS_ID.ANGELO:
			//エンゼロがドS化アタック中だったらしか受けない判定
			if( mAnimNo == (int)BOSS_ANIM_NO.ANIM_ATTACK || mAnimNo == (int)BOSS_ANIM_NO.ANIM_HIT_SELTABEX_ATTACK && mAnimState < 4 )
			{
				//エフェクトの位置を元に戻す
				if( mEffectPartsEx != null )
				{
					DestroyImmediate( mEffectPartsEx );
				}
				// The wing's slot 0 and the body's slot 3 are cleared and the marker effect is
				// removed.
				mParameters[(int)PARTS_ID.ANGELO_WING].parameters[0] = 0;
				mParameters[(int)PARTS_ID.ANGELO_BODY].parameters[3] = 0;
				
				float X;
				float Y;
				float L;
				
				// The vector back from the body's offset to its origin.
				X = -mParameters[(int)PARTS_ID.ANGELO_BODY].nowPos.x;
				Y = -mParameters[(int)PARTS_ID.ANGELO_BODY].nowPos.y;
				L = Mathf.Sqrt(X*X+Y*Y);
				
				// Closer than 30 returns in one frame; otherwise the speed is capped at 30.
				if(L < 30)
				{
					mParameters[(int)PARTS_ID.ANGELO_BODY].posMoveSpeed.x = X;
					mParameters[(int)PARTS_ID.ANGELO_BODY].posMoveSpeed.y = Y;
				}
				else
				{
					// From (90, -120) the vector is (-90, 120) with length 150, giving speed (-18,
					// 24).
					mParameters[(int)PARTS_ID.ANGELO_BODY].posMoveSpeed.x = 30.0f*X/L;
					mParameters[(int)PARTS_ID.ANGELO_BODY].posMoveSpeed.y = 30.0f*Y/L;
				}
				
				// Step 4 also ends the hit window checked above.
				mAnimState = 4;
			}
			break;
		}
	}

	//
	// ボスのライフを減らして、各ライフ位置に行った場合の処理を行う
	//
	public void DecreaseLife()
	{
		// Ignored while the vehicle has missed or life is already 0, so life never goes below 0.
		if( mSeltabex.IsMiss() == false && mLife > 0 )
		{
			// Milky Black takes damage without a SE.
			if (mId != (int)BOSS_ID.MILKY_BLACK)
			{
				// The finishing SE plays on the hit that takes life from 1 to 0.
				if (mLife > 1)
				{
					AudioManager.SeOut(SeDataIndex.SE_BOSS_DAMAGE);
				}
				else if (mLife == 1)
				{
					AudioManager.SeOut(SeDataIndex.SE_BOSS_DAMAGE_FINISH);
				}
			}

			// From 3 life, the third call ends the fight.
			mLife--;
			if( mLife == 0 )
			{
				// At 0 the boss enters the end animation.
				OnBossFinish();

				mAnimNo = (int)BOSS_ANIM_NO.ANIM_END;
				mAnimState = 1;
				SetBossClear( true );
				// Time Trouble also drops its marker effect.
				if( mId == (int)BOSS_ID.TIME_TROUBLE)
				{
					//エフェクトの位置を元に戻す
					if( mEffectPartsEx != null )
					{
						DestroyImmediate( mEffectPartsEx );
					}
				}
			}
		}
	}

	public void OnSeltabexAttackPart()
	{
	}

	//
	// パーツの表示・非表示設定処理
	// ・引数 int partNo:   パーツ番号
	// ・引数 bool flag:    false=非表示 true=表示
	//
	private void SetVisible( int partNo, bool flag )
	{
		// Requires a PartsSprite on the part.
		mParts[partNo].GetComponent<PartsSprite>().SetVisible( flag );
	}

	//
	// パーツの表示・非表示判定処理
	// ・引数 int partNo: パーツ番号
	// ・戻り値 bool: true=表示 false=非表示
	//
	private bool GetVisible( int partNo )
	{
		// Requires a PartsSprite on the part.
		return mParts[partNo].GetComponent<PartsSprite>().IsVisible();
	}

	//
	// パーツの位置情報取得処理
	// ・引数  int partNo: パーツ番号
	// ・戻り値 Vector3: 位置情報
	//
	public Vector3 GetPosition( int partNo )
	{
		// The part's world position; GetNowPosition returns the stored nowPos instead.
		return mParts[partNo].transform.position;
	}

	/// <summary>
	/// Stored position from mParameters, which may differ from the transform until the helper's
	/// DrawUpdate applies it.
	/// </summary>
	public Vector3 GetNowPosition( int partNo )
	{
		return mParameters[partNo].nowPos;
	}

	//
	// パーツの回転角度情報取得処理
	// ・引数  int partNo: パーツ番号
	// ・戻り値 Vector3: 回転角度情報
	//
	public Vector3 GetRotate( int partNo )
	{
		// World rotation in degrees.
		return mParts[partNo].transform.eulerAngles;
	}

	//
	// パーツの拡縮率取得処理
	// ・引数  int partNo: パーツ番号
	// ・戻り値 Vector2: 拡縮率情報
	//
	public Vector2 GetScale( int partNo )
	{
		// Local scale, with z dropped in the conversion to Vector2.
		return mParts[partNo].transform.localScale;
	}

	//
	// ボスの揺れ開始（パーツ個別の為現在未使用）
	// ・引数 float shakeWidth : 揺れ幅
	// ・引数 int repeatCount :  繰り返し回数
	//
	private void StartDamageShake( float shakeWidth, int repeatCount )
	{
	}

	//
	// ボスの揺れ位置記憶（パーツ個別の為現在未使用）
	// ・引数 int positionId : 元の座標へのポインタ
	//
	public void ApplyDamageShake( int positionId )
	{
		// Saves the original entry so ResetDamageShake at the end of SetPartsParameters can
		// restore it after one frame.
		mPositionBackupId = positionId;
		mPositionBackup = mBasePosition[positionId];
	}

	//
	// ボスの揺れリセット（パーツ個別の為現在未使用）
	//
	private void ResetDamageShake()
	{
		// Restores and forgets the saved position, so an offset applied to that entry lasts a
		// single frame.
		if( mPositionBackupId > -1 )
		{
			mBasePosition[mPositionBackupId] = mPositionBackup;
			mPositionBackupId = -1;
		}
	}
	
	//
	// パーツの情報を設定する処理
	//
	private void SetPartsParameters()
	{
		// The boss follows the camera in x; y is not recomputed here.
		mAllBasePosition.x = mAllBasePositionDistance.x + mCamera.transform.position.x;
		mAllBasePosition.z = mAllBasePositionDistance.z;
		
		// 1 for every boss, as in ResetParam.
		int paramNo = 0;
		
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			paramNo = (int)EFFECT_ID.BAJO_EFFECT_NUM;
			break;

		case (int)BOSS_ID.ROCKY:
			paramNo = (int)EFFECT_ID.ROCKY_EFFECT_NUM;
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			paramNo = (int)EFFECT_ID.MILKY_BLACK_EFFECT_NUM;
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			paramNo = (int)EFFECT_ID.YUKIDARUMAJIN_EFFECT_NUM;
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			paramNo = (int)EFFECT_ID.SOUL_MAGE_EFFECT_NUM;
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			paramNo = (int)EFFECT_ID.GHOST_SHIP_EFFECT_NUM;
			break;

		case (int)BOSS_ID.STRATEGIST:
			paramNo = (int)EFFECT_ID.STRATEGIST_EFFECT_NUM;
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			paramNo = (int)EFFECT_ID.FALSE_RABBIT_EFFECT_NUM;
			break;

		case (int)BOSS_ID.ANGELO:
			paramNo = (int)EFFECT_ID.ANGELO_EFFECT_NUM;
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			paramNo = (int)EFFECT_ID.TIME_TROUBLE_EFFECT_NUM;
			break;

		case (int)BOSS_ID.GALMEVIK:
			paramNo = (int)EFFECT_ID.GALMEVIK_EFFECT_NUM;
			break;
		}
		
		for( int i = 0; i < paramNo; i++ )
		{
			mEffectParts[i].transform.localScale = mEffectParameters[i].nowScale;
			mEffectParts[i].transform.eulerAngles = mEffectParameters[i].nowRotate;

			// Slot 0 chooses the placement: 0 is absolute, 1 is relative to the part named by
			// parentNo.
			if( mEffectParameters[i].parameters[0] == 0 )
			{
				mEffectParts[i].transform.position = mEffectParameters[i].nowPos;
			}
			else if( mEffectParameters[i].parameters[0] == 1 )
			{
				// Adds the offset to the parent part's world position, so the effect moves with
				// that part.
				mEffectParts[i].transform.position = new Vector3(
																(mParts[mEffectParameters[i].parentNo].transform.position.x + mEffectParameters[i].nowPos.x), 
																(mParts[mEffectParameters[i].parentNo].transform.position.y + mEffectParameters[i].nowPos.y), 
																(mParts[mEffectParameters[i].parentNo].transform.position.z + mEffectParameters[i].nowPos.z)
																);
			}
		}

		// The helper draws the parts from the values prepared above.
		switch( mId )
		{
		case (int)BOSS_ID.BAJO:
			Bajo.DrawUpdate( this );
			break;
		
		case (int)BOSS_ID.ROCKY:
			Rocky.DrawUpdate( this );
			break;

		case (int)BOSS_ID.MILKY_BLACK:
			Milkyblack.DrawUpdate( this );
			break;

		case (int)BOSS_ID.YUKIDARUMAJIN:
			Yukidarumajin.DrawUpdate( this );
			break;

		case (int)BOSS_ID.SOUL_MAGE:
			Soulmage.DrawUpdate( this );
			break;

		case (int)BOSS_ID.GHOST_SHIP:
			Ghostship.DrawUpdate( this );
			break;

		case (int)BOSS_ID.STRATEGIST:
			Strategist.DrawUpdate( this );
			break;

		case (int)BOSS_ID.FALSE_RABBIT:
			Falserabbit.DrawUpdate( this );
			break;

		case (int)BOSS_ID.ANGELO:
			Angelo.DrawUpdate( this );
			break;

		case (int)BOSS_ID.TIME_TROUBLE:
			Timetrouble.DrawUpdate( this );
			break;

		case (int)BOSS_ID.GALMEVIK:
			Galmevik.DrawUpdate( this );
			break;
		}

		// Runs after drawing so any shake offset is undone before the next frame.
		ResetDamageShake();
	}

	//
	// ボスのID取得
	// ・戻り値 int : ボスのID
	//
	public int GetId()
	{
		return mId;
	}

	//
	// ボスのライフ取得
	// ・戻り値 int : ライフ数
	//
	public int GetLife()
	{
		return mLife;
	}

	///
	///  BOSSユーティリティ関数等
	///
	public int GetParameter( int partNo, int parameterNo )
	{
		// Requires valid part and slot indices.
		return mParameters[partNo].parameters[parameterNo];
	}

	//
	// ボスのパーツの赤点滅パラメータセット
	// ・引数 int partNo :       パーツ番号
	// ・引数 int parameterNo :  パラメータ番号
	// ・引数 int value :        パラメータ値
	//
	public void SetParameter( int partNo, int parameterNo, int value )
	{
		// Requires valid part and slot indices.
		mParameters[partNo].parameters[parameterNo] = value;
	}

	//
	// 対象のアニメ状態を取得する処理
	// ・引数 int partNo: パーツ番号
	// ・戻り値 int: 状態番号
	//
	public int GetAnimState( int partNo )
	{
		// Returns the part's animation step.
		return mParameters[partNo].animState;
	}	

	//
	// 二つの角度に対して二つの角度をつなぐ最短の道を教えてくれる関数
	// ・引数 int nowRotate :   現在の角度
	// ・引数 int targetRotate : 回転対象の角度
	// ・戻り値 int : 回転方向 0=一緒 1=プラス -1=マイナス
	//
	public static int RotateDirection( int nowRotate, int targetRotate )
	{
		// Angles are brought into 0 to 359 first; -30 becomes 330.
		while( nowRotate < 0 )
		{
			nowRotate += 360;
		}
		
		while( targetRotate < 0 )
		{
			targetRotate += 360;
		}

		nowRotate %= 360;
		targetRotate %= 360;
		
		// ・[0]=目的角度 
		// ・[1]=プラス方向の移動数 
		// ・[2]=マイナス方向の移動数
		int[] rotate = { nowRotate, 0, 0 };

		// Counts steps upward; 360 is visited as its own step before wrapping to 0, so from 350 to
		// 10 the count is 21.
		while( rotate[0] != targetRotate )
		{
			rotate[0]++;
			rotate[1]++;
			if( rotate[0] > 360 )
			{
				rotate[0] = 0;
			}
		}
		
		rotate[0] = nowRotate;
		// Counts steps downward the same way; from 350 to 10 this takes 340 steps, so the upward
		// direction wins and the result is 1.
		while( rotate[0] != targetRotate )
		{
			rotate[0]--;
			rotate[2]++;
			if( rotate[0] < 0 )
			{
				rotate[0] = 360;
			}
		}

		// Exactly one direction passes the wrap unless the angles are equal, so 0 is returned only
		// for equal angles.
		if( rotate[1] < rotate[2] )
		{
			return 1;
		}
		else if( rotate[1] > rotate[2] )
		{
			return -1;
		}
		return 0;
	}

	//
	// 二つの角度に対して二つの角度をつなぐ最短の道の角度を教えてくれる関数
	// ・引数 int nowRotate :   現在の角度
	// ・引数 int targetRotate : 回転対象の角度
	// ・戻り値 int : 回転方向
	//
	public static float RotateDirectionValue( float nowRotate, float targetRotate )
	{
		// Truncates both angles to int and turns the signed step count back into a float.
		return RotateDirectionValue( (int)nowRotate, (int)targetRotate );
	}

	//
	// 二つの角度に対して二つの角度をつなぐ最短の道の角度を教えてくれる関数
	// ・引数 int nowRotate :   現在の角度
	// ・引数 int targetRotate : 回転対象の角度
	// ・戻り値 int : 回転方向
	//
	public static int RotateDirectionValue( int nowRotate, int targetRotate )
	{
		// Same normalisation and counting as RotateDirection.
		while( nowRotate < 0 )
		{
			nowRotate += 360;
		}
		
		while( targetRotate < 0 )
		{
			targetRotate += 360;
		}

		nowRotate %= 360;
		targetRotate %= 360;
		
		// ・[0]=目的角度 
		// ・[1]=プラス方向の移動数 
		// ・[2]=マイナス方向の移動数
		int[] rotate = { nowRotate, 0, 0 };

		while( rotate[0] != targetRotate )
		{
			rotate[0]++;
			rotate[1]++;
			if( rotate[0] > 360 )
			{
				rotate[0] = 0;
			}
		}
		
		rotate[0] = nowRotate;
		while( rotate[0] != targetRotate )
		{
			rotate[0]--;
			rotate[2]++;
			if( rotate[0] < 0 )
			{
				rotate[0] = 360;
			}
		}

		// Returns the signed count: +21 for 350 to 10, and a negative count when the downward way
		// is shorter.
		if( rotate[1] < rotate[2] )
		{
			return rotate[1];
		}
		else if( rotate[1] > rotate[2] )
		{
			return -rotate[2];
		}

		return 0;
	}

	//
	// 優先度が一番高いボスエフェクトを表示する
	// ・引数 int effectType　　：　エフェクトの種類
	//
	public void SetBossEffect( int effectType )
	{
		if( effectType == 0 )
		{
			// Type 0 replaces the current effect with the ghost-ship effect under the cannon.
			if( mEffectPartsEx != null )
			{
				DestroyImmediate( mEffectPartsEx );
			}
			
			// ゴースト船エフェクトとターゲットエフェクトは、上に表示
			mEffectPartsEx = Instantiate( 
										mStageData.mMainGame.prefabGhostShipEffect, new Vector3(0,0,0), 
										Quaternion.identity 
										) as GameObject;
			
			// Made a child of the cannon and scaled 8.
			mEffectPartsEx.transform.parent = mParts[ (int)PARTS_ID.GHOST_SHIP_CANNON ].transform;

			mEffectPartsEx.transform.localScale = new Vector3(8.0f, 8.0f, 8.0f );
		
			mEffectPartsEx.GetComponent<Animator>().Play("eff_GhostShip_all");
			
			// Removed automatically after 15 seconds.
			Destroy( mEffectPartsEx, 15.0f );
		}
		else if( effectType >= 1 && effectType <= 3 )
		{
			// Types 1 to 3 put the target marker on the matching false-rabbit projectile, 32 units
			// above it at scale 2.
			if( mEffectPartsEx != null )
			{
				DestroyImmediate(mEffectPartsEx);
			}
			
			mEffectPartsEx = Instantiate( 
										mStageData.mMainGame.prefabTarget, 
										new Vector3(0,0,0), 
										Quaternion.identity 
										) as GameObject;
			
			if( effectType == 1 )
			{
				mEffectPartsEx.transform.parent = mParts[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2].transform;
			}
			else if( effectType == 2 )
			{
				mEffectPartsEx.transform.parent = mParts[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2].transform;
			}
			else
			{
				mEffectPartsEx.transform.parent = mParts[(int)PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2].transform;
			}

			mEffectPartsEx.transform.localPosition = new Vector3(0.0f, 32.0f, 0.0f);
			mEffectPartsEx.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f );

			mEffectPartsEx.GetComponent<Animator>().Play("target_sight");
		}
		else if( effectType == 4 )
		{
			if( mEffectPartsEx != null )
			{
				DestroyImmediate( mEffectPartsEx );
			}
			
			mEffectPartsEx = Instantiate( 
										mStageData.mMainGame.prefabTarget, 
										new Vector3(0,0,0), 
										Quaternion.identity 
										) as GameObject;

			// Type 4 puts the marker on Angelo's wing at (32, 120).
			mEffectPartsEx.transform.parent = mParts[(int)PARTS_ID.ANGELO_WING].transform;
			mEffectPartsEx.transform.localPosition = new Vector3(32.0f, 120.0f, 0.0f);
			mEffectPartsEx.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f );

			mEffectPartsEx.GetComponent<Animator>().Play("target_sight");
		}
		else if( effectType == 5 )
		{
			if( mEffectPartsEx != null )
			{
				DestroyImmediate( mEffectPartsEx );
			}
			
			mEffectPartsEx = Instantiate( 
										mStageData.mMainGame.prefabTarget, 
										new Vector3(0,0,0), 
										Quaternion.identity 
										) as GameObject;
			
			// Type 5 puts it on the soul-mage orb; any other type does nothing.
			mEffectPartsEx.transform.parent = mParts[(int)PARTS_ID.SOUL_MAGE_SELTABEX_ATTACK_01].transform;
			mEffectPartsEx.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			mEffectPartsEx.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f );

			mEffectPartsEx.GetComponent<Animator>().Play("target_sight");
		}
	}


	void Update()
	{
		// Runs the whole per-frame update; Init must have run first.
		updateFrame();
	}

	void Start()
	{
	}
}
