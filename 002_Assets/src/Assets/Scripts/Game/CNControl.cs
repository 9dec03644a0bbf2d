/// <summary>
/// ゲーム画面の操作 (MainGame が読んだ入力をチャリへ渡す時のボタンのコード)
/// </summary>
public class CNControl {
	public enum BUTTONCODE {
		NONE = 0,	// 押していない
		UP,			// ジャンプ
	}
}
