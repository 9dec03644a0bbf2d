/// <summary>
/// Runs the stored state delegate on each Execute call; a null state does nothing.
/// </summary>
public class StateManager
{
		public delegate void StateFunc ();

		StateFunc _state = null;

		//毎フレーム呼び出すメソッド: 現在の状態の処理を実行する
		public void Execute ()
		{
				if (_state != null) {
						_state ();
				}
		}

		//状態の切り替え
		public void ChangeState (StateFunc state)
		{
				_state = state;
		}
}
