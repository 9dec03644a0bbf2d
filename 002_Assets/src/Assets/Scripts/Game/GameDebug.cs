/*
 * Copies debug switches set in the Inspector into static properties during Awake, so other code
 * can read them without holding the instance. NonDebug can later force invincibility off.
 */
using UnityEngine;

public class GameDebug : SingletonMonoBehaviour<GameDebug> {

	[SerializeField]
	private bool _isInvincible;
	[SerializeField]
	private bool _isGrandprix;
	[SerializeField]
	private bool _useHoppingSeltabex;
	[SerializeField]
	private bool _useHandleSeltabex;
	[SerializeField]
	private bool _useTankSeltabex;
	[SerializeField]
	private bool _useWrightBroSeltabex;
	[SerializeField]
	private int _series = 1;
	[SerializeField]
	private int _stage = 1;
	[SerializeField]
	private int _course = 1;
	
	/// <summary>
	/// Static copies of the serialized fields; they stay false or 0 until an Awake passes the
	/// instance check.
	/// </summary>
	public static bool IsInvincible { get; private set; }
	public static bool IsGrandprix { get; private set; }
	public static int Series { get; private set; }
	public static int Stage { get; private set; }
	public static int Course { get; private set; }
	public static bool UseHoppingSeltabex { get; private set; }
	public static bool UseHandleSeltabex { get; private set; }
	public static bool UseTankSeltabex { get; private set; }
	public static bool UseWrightBroSeltabex { get; private set; }

	private void Awake() {
		// The statics are written only when CheckInstance returns true; otherwise they keep their
		// earlier values.
		if(CheckInstance()) {
			IsInvincible = _isInvincible;
			IsGrandprix = _isGrandprix;
			Series = _series;
			Stage = _stage;
			Course = _course;
			UseHoppingSeltabex = _useHoppingSeltabex;
			UseHandleSeltabex = _useHandleSeltabex;
			UseTankSeltabex = _useTankSeltabex;
			UseWrightBroSeltabex = _useWrightBroSeltabex;
		}
	}
	
	// Binary 版で他のプレイヤーが IsInvincible を変えられるのが嫌なので。。
	public static void NonDebug() {
		IsInvincible = false;
	}
}
