/*
 * Every tenth frame, copies saved PlayerPrefs strings and static values from Status and LogRecord
 * into this component's public fields; nothing here writes back to those sources.
 */
using UnityEngine;

public class CheckPlayerPrefs : MonoBehaviour {

	 public string CurrentMode;
     public string CurrentGameMode;
     public string CurrentCityType;
     public string CurrentCityID;
     public string CurrentStage;
     public string CurrentGrandPrixID;

     public bool isDialogOpen;
     
     public float playtime; 
     
     public int jumpcount; 
     public int selectedGrandPrixID;


	void Update() {
	
		// Frame counts 0, 10 and 20 pass this check, so the fields can lag their sources by up to
		// nine frames.
		if(Time.frameCount%10==0){
		
			CurrentMode = PlayerPrefs.GetString("CurrentMode");
			CurrentGameMode = PlayerPrefs.GetString("CurrentGameMode");
			CurrentCityType = PlayerPrefs.GetString("CurrentCityType");
			CurrentCityID = PlayerPrefs.GetString("CurrentCityID");
			CurrentStage = PlayerPrefs.GetString("CurrentStage");
			CurrentGrandPrixID = PlayerPrefs.GetString("CurrentGrandPrixID");				
	
			isDialogOpen = Status.isDialogOpen;
			
			playtime = LogRecord.playTime;	
			
			jumpcount = LogRecord.jumpCounter;
            selectedGrandPrixID = Status.selectedGrandPrixID;
		}
		
	}

}
