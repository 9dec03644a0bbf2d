/*
 * Fills the personal list with the local hi-score table for the selected grand prix. Each entry
 * becomes one line, and the lines are joined into this object's TextMesh. The line count and
 * height are passed to the scene's AnalogFlick scroller. On a game result screen it also shows the
 * score just played, but only when the selected grand prix matches the stored current one;
 * otherwise it shows a placeholder.
 */
using UnityEngine;
using JsonFx.Json;

public class PersonalRankingList : RankingListManager
{
	public override void SetRankingList()
	{
		// CurrentGrandPrixID must be stored as an integer string or int.Parse throws.
		int nowGrandPrixID = int.Parse(PlayerPrefs.GetString("CurrentGrandPrixID")); 
		string[,] hiScores = Record.GetHiScoreWithTime(Status.selectedGrandPrixID + "");
		if(Status.isGameResult)
		{
			if(instantiateFlag)
			{
				// The scroller is moved and re-initialised only on the first pass, so repeated
				// refreshes don't shift it again.
				GameObject.Find("Flick").GetComponent<AnalogFlick>().listLengthPerPage = 9;
				GameObject obj = GameObject.Find("FlickCamera");
				obj.GetComponent<RankingCamera>().listAreaObjectName = "RankingListAreaResult";
				Vector3 setPosition = GameObject.Find("Flick").transform.localPosition;
				setPosition.y = 11.2f;
				GameObject.Find("Flick").transform.localPosition = setPosition;
				GameObject.Find("Flick").GetComponent<AnalogFlick>().Init();
			}
			string yourScore = string.Format("{0:N0}", PlayerPrefs.GetInt("NowScore")) + " m";
			// グランプリのランキング以外にいるときは記録していない
			if(Status.selectedGrandPrixID == nowGrandPrixID)
			{
				GameObject.Find("YourScore").GetComponent<TextMesh>().text = yourScore.PadLeft(10);
			}
			else
			{
				GameObject.Find("YourScore").GetComponent<TextMesh>().text = "---,--- m".PadLeft(10);
			}
		}
		
		oneLineHeight = 2;
		listStr = "";
		for(int i = 0; i < hiScores.GetLength(0); i++)
		{
			if(listStr.Length > 0)
			{
				listStr += "\n";
			}
			string text = MakeHiScoreLine(i, int.Parse(hiScores[i, 0]), hiScores[i, 1]);
			listStr += text;
			
			if(instantiateFlag)
			{
				GameObject separatorLineObject = Instantiate(separatorLine) as GameObject;
				separatorLineObject.transform.parent = this.gameObject.transform;
				// Separator i sits under line i at y = -2*(i+1).
				separatorLineObject.transform.localPosition = new Vector3(14, -oneLineHeight * (i + 1), 0.1f);
			}
		}
		
		lineLength = hiScores.GetLength(0);
		GameObject.Find("Flick").GetComponent<AnalogFlick>().lineLength = lineLength;
		GameObject.Find("Flick").GetComponent<AnalogFlick>().oneLineHeight = oneLineHeight;
		this.GetComponent<TextMesh>().text = listStr;
	}
	

	
	private string MakeHiScoreLine(int no, int score, string time)
	{
		// Ranks are shown 1-based and padded to 5 characters; no=0 gives "  1st".
		string noStr = (numberSuffix(no + 1, "")).PadLeft(5, ' ');
		
		string scoreStr = (string.Format("{0:N0}", score) + " m").PadLeft(18, ' ');
		
		string timeStr = (DiffTime(time)).PadLeft(18, ' ');

		return noStr + scoreStr + timeStr;
	}
	
}
