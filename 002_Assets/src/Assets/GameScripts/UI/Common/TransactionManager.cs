/*
 * Drives one overlay shown while an operation is pending, optionally with a help image and an OK
 * button. All state lives on the singleton Instance and is reached through static properties.
 * While shown, Update accumulates time and, when no help image is up, turns on the long-wait
 * contents after 0.1 seconds. ShowOkButton clears IsTriggerOk, and a tap sets it back to true and
 * hides the overlay, so callers read that flag to learn the tap happened.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class TransactionManager : SingletonMonoBehaviour<TransactionManager>
{
	//
	// Data members
	//
	private const float LongWaitThreshold = 0.1f;

	[SerializeField]
	private GameObject	_longWaitContents;
	private static GameObject LongWaitContents { get { return Instance._longWaitContents; } set { Instance._longWaitContents = value; } }
	[SerializeField]
	private UITexture	_helpImage;
	private static UITexture	HelpImage		{ get { return Instance._helpImage; } set { Instance._helpImage = value; } }
	[SerializeField]
	private GameObject	_okButton;
	private static GameObject	OkButton		{ get { return Instance._okButton; } set { Instance._okButton = value; } }
	private Texture2D	_helpTexture;
	private static Texture2D	HelpTexture		{ get { return Instance._helpTexture; } set { Instance._helpTexture = value; } }
	private float		_elapsedTime;
	public static float	ElapsedTime		{ get { return Instance._elapsedTime; } private set { Instance._elapsedTime = value; } }
	private bool		_isShow;
	public static bool	IsShow		{ get { return Instance._isShow; } set { Instance._isShow = value; } }
	private bool		_isHelp;
	public static bool	IsHelp		{ get { return Instance._isHelp; } set { Instance._isHelp = value; } }
	private bool		_isTriggerOk;
	public static bool	IsTriggerOk		{ get { return Instance._isTriggerOk; } private set { Instance._isTriggerOk = value; } }
	private int			_helpId;
	public static int	HelpID		{ get { return Instance._helpId; } private set { Instance._helpId = value; } }
	private int			_helpIndex;
	private static int	HelpIndex	{ get { return Instance._helpIndex; } set { Instance._helpIndex = value; } }

	[SerializeField]
	private Vector2	_portraitHelpPos = new Vector2();
	[SerializeField]
	private Vector2	_portraitOkPos = new Vector2();
	[SerializeField]
	private Vector2	_landscapeHelpPos = new Vector2();
	[SerializeField]
	private Vector2	_landscapeOkPos = new Vector2();

	//
	// Function member
	//
	private void Awake()
	{
		if( CheckInstance() )
		{
		}
	}
	private void Start()
	{
		// Starts hidden so every part stays off until Show is called.
		Hide();
	}
	private void Update()
	{
		if( IsShow )
		{
			// ElapsedTime is reset only in Hide, so calling Show twice without Hide keeps counting
			// from the earlier value.
			ElapsedTime += Time.deltaTime;

			if( !IsHelp )
			{
				if( ElapsedTime >= LongWaitThreshold ) LongWaitContents.SetActive( true );
			}
		}
	}

	public void OnOkClick_FromNGUI()
	{
		AudioManager.SeOut(SeDataIndex.SE_KETTEI );

		// IsTriggerOk stays true after Hide so callers can still read it; only ShowOkButton clears
		// it.
		IsTriggerOk = true;
		Hide();
	}

	public static void ShowAsLongWait()
	{
		Show( false, 1 );
		// Turns the long-wait contents on at once instead of waiting for the Update threshold.
		LongWaitContents.SetActive( true );
	}

	public static void Show( bool withHelp = false )
	{
		// helpID 1 is only a default; with withHelp false it is not used and HelpID keeps its last
		// value.
		Show( withHelp, 1 );
	}

	public static void Show( bool withHelp, int helpID )
	{
		if( withHelp )
		{
			HelpID = helpID;
			string path = HelpScreen.GetPath( HelpID );
			// A new texture is loaded on every Show with help; Clamp stops its edges from
			// wrapping.
			HelpTexture = Helper.TextureFromByte(path);
			HelpTexture.wrapMode = TextureWrapMode.Clamp;
			HelpImage.mainTexture = HelpTexture;
		}
		OkButton.SetActive( false );
		HelpImage.gameObject.SetActive( withHelp );
		// Activating the object also lets Update run; Hide stops it again by deactivating the
		// object.
		Instance.gameObject.SetActive( true );

		IsShow = true;
		IsHelp = withHelp;
		Helper.SetPos(HelpImage.gameObject, AppManager.IsPortrait() ? Instance._portraitHelpPos : Instance._landscapeHelpPos);
		Helper.SetPos(OkButton, AppManager.IsPortrait() ? Instance._portraitOkPos : Instance._landscapeOkPos);
	}

	public static void Hide()
	{
		Instance.gameObject.SetActive( false );
		HelpImage.gameObject.SetActive( false );
		LongWaitContents.SetActive( false );
		OkButton.SetActive( false );

		IsShow = false;
		IsHelp = false;
		ElapsedTime = 0f;
	}

	public static void ShowOkButton()
	{
		OkButton.SetActive( true );
		IsTriggerOk = false;
	}
}
