/*
 * Shows an immediate-mode save dialog that proposes a timestamped file name. On Save it hands the
 * name to the GUIController found on the "GUI" object, then destroys itself.
 */
using UnityEngine;
using PathDataSample;

public class SaveDialogController : MonoBehaviour {
	
	/// <summary>
	/// Centres a 500 by 200 window using the screen size at the moment the component is created.
	/// </summary>
	private Rect windowRect = new Rect (Screen.width/2f - 250, Screen.height/2f - 100, 500, 200);
	private Rect labelRect = new Rect (10, 40, 480, 80);
	private Rect textRect = new Rect (110, 70, 280, 40);
	private Rect saveRect = new Rect (90, 140, 115, 40);
	private Rect cancelRect = new Rect (295, 140, 115, 40);
	
	private string fileName;
	private GUIController gui;
	private GameObject map;
	
	// Use this for initialization
	void Awake()
	{
    	fileName = "sample.ccd";
	}

	void Start () {
		gui = (GUIController) GameObject.Find("GUI").GetComponent("GUIController");
		
		System.DateTime time = System.DateTime.Now;
		Debug.Log ( "year = " + time.Year);
		Debug.Log ( "month = " + time.Month);
		Debug.Log ( "day = " + time.Day);
		Debug.Log ( "hour = " + time.Hour);
		Debug.Log ( "minute = " + time.Minute);
		Debug.Log ( "second = " + time.Second);
		
		// The name is a four-digit year, then two-digit month, day, hour, minute and second,
		// followed by the GUI version.
		fileName = string.Format("data_{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}_{6}.ccd", time.Year, time.Month, time.Day,
			time.Hour, time.Minute, time.Second, gui.getVersion() );	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		windowRect = GUI.Window(0, windowRect, execWindow, "save dialog");
	}
	
	void execWindow(int windowID)
	{
		GUI.Label(labelRect, RootPath.GetPathString());
		fileName = GUI.TextField(textRect, fileName);
		if( GUI.Button(saveRect, "Save") )
		{
			gui.saveCourse(fileName);
			gui.setSaveDialog(false);
			Destroy(gameObject);
		}
		
		// Destroy takes effect at the end of the frame, so the line after it that clears the
		// dialog flag still runs.
		if( GUI.Button(cancelRect, "Cancel") )
		{
			Destroy(gameObject);
			gui.setSaveDialog(false);
		}
	}
}
