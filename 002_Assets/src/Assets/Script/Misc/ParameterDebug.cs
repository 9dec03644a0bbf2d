/*
 * Provides an in-game IMGUI panel for tuning movement and pickup-attraction parameters held in
 * static fields, so other code can read them without a reference to this component. OnGUI draws
 * one window at a time, picking load, save, course select or the main panel in that priority, and
 * buttons inside each window flip the static flags that choose the next window. Parameter sets
 * round-trip through PlayerPrefs as a comma-separated string in loadSave. The panel shows while
 * IsActive is true, which Awake sets and OnDestroy and the close buttons clear.
 */
using UnityEngine;

public class ParameterDebug : MonoBehaviour
{
	/// <summary>
	/// 操作設定用パラメータ
	/// </summary>
	static public float speed = 28f;
	static public float kasoku = 35f;
	static public float jumpHeight = 12f;
	static public float jumpFrames = 16f;
	static public float airFrames = 2f;
	static public float dropFrames = 16f;
	static public int jumpCount = 2;
	static public float notMoveCircle = 50f;
	/// <summary>
	/// Attraction radius in slider units 0 to 10; the main panel shows it multiplied by 25.
	/// </summary>
	static public float hitCircle;
	static public bool hitMoney;
	static public bool hitBigMoney;
	static public bool hitGacha;
	static public bool hitItem;
	static public bool debugText;

	static public int playMode;
	static public int playChara;
	static public int playBackGroundId = 1;
	static public int playSeries = 3;
	static public int normalHard;
	/// <summary>
	/// Course index 0 to 6 set by SelectCourse, paired with normalHard 0 for normal or 1 for hard.
	/// </summary>
	static public int courseNo;


	/// <summary>
	/// 制御用変数
	/// </summary>
	static public bool IsActive;
	public GUISkin newSkin;
	static public bool loadDialog;
	private bool saveDialog;
	static public bool courseSelect;
	/// <summary>
	/// Once either close button sets this, OnGUI draws no window again; nothing in this class sets
	/// it back to false.
	/// </summary>
	private bool closeWindow;

	void OnGUI(){
		if( IsActive ){
			int w = Screen.width/2;
			if( !closeWindow ){
				if( loadDialog ){
					// Window IDs double as the mode flag: loadSave treats ID 1 as load and any
					// other ID as save, so both set windows share SelectSet.
					GUI.Window(1,new Rect(w-180,20,360,440),SelectSet,"LOAD PARAMETER SET");
				}else if( saveDialog ){
					GUI.Window(2,new Rect(w-180,20,360,440),SelectSet,"SAVE PARAMETER SET");
				}else if( courseSelect ){
					GUI.Window(3,new Rect(w-360,20,720,440),SelectCourse,"SELECT GRANDPRIX COURSE");
				}else{
					GUI.Window(0,new Rect(w-360,20,720,440),MyDialog,"PARAMETER CHANGE");
				}
			}
		}
	}
	void MyDialog(int windowID){
		GUI.skin = newSkin;
		GUI.Label(new Rect(40,40,120,40),"SPEED: "+(int)speed);
		speed = GUI.HorizontalSlider(new Rect(160,50,160,40),speed,10,60);
		GUI.Label(new Rect(40,80,120,40),"ACCEL: "+(int)kasoku);
		kasoku = GUI.HorizontalSlider(new Rect(160,90,160,40),kasoku,10,60);
		// The cast binds before the multiply, so the fraction is dropped first: 12.6 shows as
		// 12*25 = 300.
		GUI.Label(new Rect(40,120,120,40),"ジャンプ高さ: "+(int)jumpHeight*25);
		jumpHeight = GUI.HorizontalSlider(new Rect(160,130,160,40),jumpHeight,2,20);
		GUI.Label(new Rect(40,160,120,40),"上昇フレーム: "+(int)jumpFrames);
		jumpFrames = GUI.HorizontalSlider(new Rect(160,170,160,40),jumpFrames,1,60);
		GUI.Label(new Rect(40,200,120,40),"対空フレーム: "+(int)airFrames);
		airFrames = GUI.HorizontalSlider(new Rect(160,210,160,40),airFrames,1,10);
		GUI.Label(new Rect(40,240,120,40),"落下フレーム: "+(int)dropFrames);
		dropFrames = GUI.HorizontalSlider(new Rect(160,250,160,40),dropFrames,1,60);
		GUI.Label(new Rect(40,280,120,40),"ジャンプ回数: "+(int)jumpCount);
		// The float slider result is truncated, so the count only reaches 10 with the thumb at the
		// far right end.
		jumpCount = (int)GUI.HorizontalSlider(new Rect(160,290,160,40),jumpCount,1,10);

		GUI.Label(new Rect(400,120,120,40),"吸い込み: "+(int)hitCircle*25);
		hitCircle = GUI.HorizontalSlider(new Rect(520,130,160,40),hitCircle,0,10);

		GUI.Box(new Rect(400,160,280,190),"吸い込む物");
		hitMoney = GUI.Toggle(new Rect(480,200,120,40),hitMoney,"マニー");
		hitBigMoney = GUI.Toggle(new Rect(480,240,120,40),hitBigMoney,"マニー５");
		hitGacha = GUI.Toggle(new Rect(480,280,120,40),hitGacha,"ガチャ");
		hitItem = GUI.Toggle(new Rect(480,320,120,40),hitItem,"アイテム");

		if( GUI.Button(new Rect(120,370,120,30),"LOAD") ){
			loadDialog = true;
		}
		if( GUI.Button(new Rect(480,370,120,30),"SAVE") ){
			saveDialog = true;
		}
		debugText = GUI.Toggle(new Rect(20,370,100,30),debugText," DEBUG");
		if( GUI.Button(new Rect(620,370,80,30),"タイトル") ){
			Application.LoadLevel("TitleScene");
		}
		if( GUI.Button(new Rect(300,370,120,30),"戻る") ){
			closeWindow = true;
			IsActive = false;
		}
	}

	void SelectSet(int windowID){
		if( GUI.Button(new Rect(80,40,200,30),"PARAM SET 1") ){
			loadSave(windowID,"PARAMSET1");
		}
		if( GUI.Button(new Rect(80,100,200,30),"PARAM SET 2") ){
			loadSave(windowID,"PARAMSET2");
		}
		if( GUI.Button(new Rect(80,160,200,30),"PARAM SET 3") ){
			loadSave(windowID,"PARAMSET3");
		}
		if( GUI.Button(new Rect(80,220,200,30),"PARAM SET 4") ){
			loadSave(windowID,"PARAMSET4");
		}
		if( GUI.Button(new Rect(80,280,200,30),"PARAM SET 5") ){
			loadSave(windowID,"PARAMSET5");
		}
		if( GUI.Button(new Rect(120,370,120,30),"戻る") ){
			loadDialog = false;
			saveDialog = false;
		}
	}

	void SelectCourse(int windowID){
		if( GUI.Button(new Rect(80,80,200,30),"NORMAL SET 1") ){
			normalHard = 0;
			courseNo = 0;
		}
		if( GUI.Button(new Rect(80,130,200,30),"NORMAL SET 2") ){
			normalHard = 0;
			courseNo = 1;
		}
		if( GUI.Button(new Rect(80,180,200,30),"NORMAL SET 3") ){
			normalHard = 0;
			courseNo = 2;
		}
		if( GUI.Button(new Rect(80,230,200,30),"NORMAL SET 4") ){
			normalHard = 0;
			courseNo = 3;
		}
		if( GUI.Button(new Rect(80,280,200,30),"NORMAL SET 5") ){
			normalHard = 0;
			courseNo = 4;
		}
		if( GUI.Button(new Rect(80,330,200,30),"NORMAL SET 6") ){
			normalHard = 0;
			courseNo = 5;
		}
		if( GUI.Button(new Rect(80,380,200,30),"NORMAL SET 7") ){
			normalHard = 0;
			courseNo = 6;
		}
		if( GUI.Button(new Rect(440,80,200,30),"HARD SET 1") ){
			normalHard = 1;
			courseNo = 0;
		}
		if( GUI.Button(new Rect(440,130,200,30),"HARD SET 2") ){
			normalHard = 1;
			courseNo = 1;
		}
		if( GUI.Button(new Rect(440,180,200,30),"HARD SET 3") ){
			normalHard = 1;
			courseNo = 2;
		}
		if( GUI.Button(new Rect(440,230,200,30),"HARD SET 4") ){
			normalHard = 1;
			courseNo = 3;
		}
		if( GUI.Button(new Rect(440,280,200,30),"HARD SET 5") ){
			normalHard = 1;
			courseNo = 4;
		}
		if( GUI.Button(new Rect(440,330,200,30),"HARD SET 6") ){
			normalHard = 1;
			courseNo = 5;
		}
		if( GUI.Button(new Rect(440,380,200,30),"HARD SET 7") ){
			normalHard = 1;
			courseNo = 6;
		}
		// The label reflects the last pick, e.g. HARD SET 3 gives normalHard 1, courseNo 2 and the
		// text HARD 3 START; pressing it only closes the panel.
		if( GUI.Button(new Rect(220,30,280,30),(normalHard==0?"NORMAL ":"HARD ")+(courseNo+1)+" START") ){
			closeWindow = true;
			IsActive = false;
		}
	}

	void loadSave(int windowID,string paramName){
		// Current values are serialized first so they act as the default for GetString; loading a
		// never-saved slot parses them back, leaving fields unchanged except that fractions drop,
		// e.g. speed 28.7 becomes 28.
		string paramSet = (int)speed+","+
						  (int)kasoku+","+
						  (int)jumpHeight+","+
						  (int)jumpFrames+","+
						  (int)airFrames+","+
						  (int)dropFrames+","+
						  (int)hitCircle+","+
						  (int)notMoveCircle+","+
						  playMode+","+
						  playBackGroundId;
		// The field order in the string must match the indices parsed below; jumpCount and the
		// pickup toggles are not part of a set.
		if( windowID == 1 ){
			paramSet = PlayerPrefs.GetString(paramName,paramSet);
			string[] values = paramSet.Split(',');
			speed = int.Parse(values[0]);
			kasoku = int.Parse(values[1]);
			jumpHeight = int.Parse(values[2]);
			jumpFrames = int.Parse(values[3]);
			airFrames = int.Parse(values[4]);
			dropFrames = int.Parse(values[5]);
			hitCircle = int.Parse(values[6]);
			notMoveCircle = int.Parse(values[7]);
			playMode = int.Parse(values[8]);
			playBackGroundId = int.Parse(values[9]);
		}else{
			PlayerPrefs.SetString(paramName,paramSet);
		}
		// Clearing both flags sends OnGUI back to the main panel after a single choice.
		loadDialog = false;
		saveDialog = false;
	}
	
	void Awake () {
		IsActive = true;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy(){
		IsActive = false;
	}
}
