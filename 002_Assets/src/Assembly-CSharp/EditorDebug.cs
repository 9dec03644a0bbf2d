/*
 * Shows an in-game editor for two static camera limits, UPLimit and LOWLimit. OnGUI draws one
 * window per frame: the main editor, or a set-picker for load or save, depending on the dialog
 * flags. The picker passes its window id to loadSave, which stores or restores both limits as one
 * comma-joined string in PlayerPrefs under one of five keys.
 */
using UnityEngine;

public class EditorDebug : MonoBehaviour {
	public GUISkin newSkin;
	public static int UPLimit = 4000;
	public static int LOWLimit = -5000;
	public static bool debugText = true;
	public static bool loadDialog;
	bool saveDialog;
	bool closeWindow;
	string stringToEdit;
	string stringToEdit2;
	public static bool IsActive;
	//画面中央に表示するための処理です
	void OnGUI() {
		if(IsActive) {
		int w = Screen.width / 2;
		// Once the back button sets closeWindow, no window is drawn; nothing in this class clears
		// the flag.
		if(closeWindow){}
		else if(loadDialog){
			// Load is checked before save, so the load picker wins if both flags are set; its
			// window id 1 is what loadSave treats as load.
			GUI.Window (1, new Rect(w - 180, 20, 360, 440), SelectSet, "LOAD PARAMETER SET");
		} else if(saveDialog){
			GUI.Window (2, new Rect(w - 180, 20, 360, 440), SelectSet, "SAVE PARAMETER SET");
		} else {
		GUI.Window (0, new Rect(w - 360, 20, 720, 440), MyDialog, "PARAMETER CHANGE");
		}
		}
	}
	
	void MyDialog(int windowId){
		GUI.skin = newSkin;
		
		GUI.Label(new Rect(40, 40, 120, 40), "Camera Up Limit: " + UPLimit);
		UPLimit = (int)GUI.HorizontalSlider(new Rect(300, 50, 160, 30), UPLimit, 1f, 10000f);
		stringToEdit = UPLimit.ToString();
		// The text is refilled from UPLimit every frame, so an edit only sticks if it parses:
		// typing 2500 sets UPLimit to 2500, while non-numeric text is discarded.
		stringToEdit = GUI.TextField(new Rect (160, 50, 120, 30), stringToEdit, 7);
		int parsedUp;
		if(int.TryParse(stringToEdit, out parsedUp)) UPLimit = parsedUp;
		
		
		
		GUI.Label(new Rect(40, 80, 120, 40), "Camera Low Limit: " + LOWLimit);
		// The range runs from -1 on the left to -10000 on the right, so dragging right makes the
		// limit more negative.
		LOWLimit = (int)GUI.HorizontalSlider(new Rect(300, 90, 160, 30), LOWLimit, -1f, -10000f);
		stringToEdit2 = LOWLimit.ToString();
		stringToEdit2 = GUI.TextField(new Rect (160, 90, 120, 30), stringToEdit2, 7);
		int parsedLow;
		if(int.TryParse(stringToEdit2, out parsedLow)) LOWLimit = parsedLow;

		if(GUI.Button(new Rect(120, 370, 120, 30), "LOAD")){
			loadDialog = true;
		}
		if(GUI.Button(new Rect(480, 370, 120, 30), "SAVE")){
			saveDialog = true;
		}
		if(GUI.Button(new Rect(620, 370, 80, 30), "タイトル"))Application.LoadLevel("TitleScene");
		if(GUI.Button(new Rect(300, 370, 120, 30), "戻る")) {closeWindow = true;IsActive = false;}
	}
	
	void SelectSet(int windowId){
		
		if(GUI.Button(new Rect(80, 40, 200, 30), "PARAM SET 1")){
			loadSave(windowId,"PARAMSET1");
		}		
		if(GUI.Button(new Rect(80, 100, 200, 30), "PARAM SET 2")){
			loadSave(windowId,"PARAMSET2");
		}	
		if(GUI.Button(new Rect(80, 160, 200, 30), "PARAM SET 3")){
			loadSave(windowId,"PARAMSET3");
		}
		if(GUI.Button(new Rect(80, 220, 200, 30), "PARAM SET 4")){
			loadSave(windowId,"PARAMSET4");
		}
		if(GUI.Button(new Rect(80, 280, 200, 30), "PARAM SET 5")){
			loadSave(windowId,"PARAMSET5");
		}

		if(GUI.Button(new Rect(120, 370, 120, 30), "戻る")){
			loadDialog = false;
			saveDialog = false;
		}
	}
	
	void loadSave(int windowId,string paramName){
		// Stored as "UP,LOW", e.g. "4000,-5000". On load this is also the default, so a key that
		// was never saved keeps the current values.
		string ParamString = UPLimit + "," + LOWLimit;
		if(windowId == 1){ //load
			ParamString = PlayerPrefs.GetString(paramName,ParamString);
			string[] splitString = ParamString.Split(',');
			UPLimit = int.Parse(splitString[0]);
			LOWLimit = int.Parse(splitString[1]);
		} else { //save
			PlayerPrefs.SetString(paramName, ParamString);
		}
		loadDialog = false;
		saveDialog = false;
	}

	void Awake(){
		IsActive = true;
	}
	void OnDestroy(){
		IsActive = false;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
