/*
 * Static table of a display name and description for each bike id; names are wrapped in 「」 when
 * constructed. DataById searches linearly by id and returns a new placeholder with id -1 when
 * nothing matches.
 */
using UnityEngine;

public class CharaData {
	public int id;
	public string name;
	public string description;
	
	public CharaData(int _id, string _name, string _description){
		id = _id;
		name = "「" + _name + "」";
		description = _description;
	}
}

public class CharaDataBase {
	/// <summary>
	/// 26 entries, one for the default bike -1 and one for each id 0 to 24; lookup goes by each
	/// entry's id field, so array order does not matter.
	/// </summary>
	public static CharaData[] DB = new CharaData[]{
		new CharaData(GatyaManager.NORMAL, "いつものチャリ", "普通のチャリ。フレームには思い出が詰まってる。"),
		new CharaData(GatyaManager.MOSAIC, "日本ビ◯オ倫理協会認定", "画面には映せないチャリ。知らない方が良さそうだ。"),
		new CharaData(GatyaManager.HOURSE_HEAD, "想定1馬力", "実際には1人力の普通のチャリ。前がちゃんと見えるかは不明。"),
		new CharaData(GatyaManager.SNAKE, "今そこにある蛇", "食べられる前に走れ。というか、何故走れるんだろう。"),
		new CharaData(GatyaManager.STARBUCKS,"冷たい美味しい飲み物", "製作者も制作時の記憶が無いらしい。ス◯バ行ってたのかな？"),
		new CharaData(GatyaManager.CHAINESE_HEAD,"中華街で売っている謎の頭", "中華街で売られてるお面。妙に愛嬌がある。"),
		new CharaData(GatyaManager.CHICKEN_HEAD,"臆病者の証", "一つ確かな事。それは臆病者がこの世で一番長生きだってこと。"),
		new CharaData(GatyaManager.POLAR_BEAR,"1人と1匹で法律的にはセーフ", "どうやら食べられる心配は無さそう。今のところは…"),
		new CharaData(GatyaManager.DOKAN, "スーパーマ◯オドカン！","ドカンをチャリに装着する気持ちは謎に包まれている。"),
		new CharaData(GatyaManager.PANDA_CAR, "死ね死ね団の愛車", "パンダにしては物騒な名前。分からなければ稲中◯球部を読もう。"),
		new CharaData(GatyaManager.DANGO, "スズキが長男である事が確定", "三兄弟。但し遺伝的な繋がりは無さそうだ。"),
		new CharaData(GatyaManager.SUN_FLOWER, "大リーガーの主食", "太陽のような美しい花であり、大リーガーの主食的存在でもある。"),
		new CharaData(GatyaManager.CHIKUWA, "ちくわテイスティング協会", "正直、ちょっと卑猥過ぎるんじゃないですかね？"),
		new CharaData(GatyaManager.BENKI, "長距離移動専用", "自転車競技ではオシッコは垂れ流すらしい。では大は？そう、これなら安心だ。"),
		new CharaData(GatyaManager.SOBA, "そば屋の自傷行為", "そもそも片手に大量のそばを載せて走るのは法律的にOKなのか？"),
		new CharaData(GatyaManager.UKIWA, "水陸両用", "水陸両用と名付けてしまったが、実際には水中でチャリを捨てることになる。"),
		new CharaData(GatyaManager.TUKTUK, "ボッタクリに注意", "トゥクトゥクと呼ばれるバイクタクシー。旅行者はボッタクられがち。"),
		new CharaData(GatyaManager.DEMAE, "結果こぼれる", "どれだけ文明が進化しても、スープはサランラップの隙間から流れ落ちる。"),
		new CharaData(GatyaManager.DONUT, "日本にドーナツ合わない説", "基本食べないよね…いや、決して嫌いではないんだけどさ…"),
		new CharaData(GatyaManager.SUSHI, "回転寿司", "大局的な視点で物事を捉えるなら、これも紛れもなく回転寿司。"),
		new CharaData(GatyaManager.GOHAN,"GoHan！", "走りながら栄養補給が出来る素晴らしい発想の勝利。試合には勝てなそうだが。"),
		new CharaData(GatyaManager.NORVORIA_PAKER,"しまむらパーカー", "しまむらでオシャレをすると幸せになれる。棒人間もそれは変わらない。"),
		new CharaData(GatyaManager.NORVORIA_OKAN,"しまむらを愛する母ちゃん", "母ちゃんはしまむらヘビーユーザー。家族の分も買ってくれる。"),
		new CharaData(GatyaManager.NORVORIA_LOVER,"しまむらへ恋人と行こう", "デートスポットとしても優秀なしまむら。ただ二人乗りはダメ絶対。"),
		new CharaData(GatyaManager.NORVORIA_BAGIE,"しまむらバギー", "しまむらのためだけにカスタマイズしたバギー。もちろん中身はチャリ。"),
		new CharaData(GatyaManager.NORVORIA_ZATSUGIDAN,"しまむらでみんな友だち", "しまむらでお揃いの服を買おう。仲間はずれは無しだ。"),
	};

	/// <summary>
	/// Returns the first match; an unknown id gives a placeholder whose name becomes 「none」.
	/// </summary>
	public static CharaData DataById (int bikeId) {
		foreach (var data in DB) {
			if (data.id != bikeId) {
				continue;
			}
			return data;
		}
		return new CharaData(-1, "none", "none");
	}
}
