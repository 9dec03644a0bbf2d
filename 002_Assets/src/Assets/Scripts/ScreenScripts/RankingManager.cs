/*
 * Drives the ranking screen. Once boot has finished, enabling it reads the current grand prix ID
 * from PlayerPrefs, waits one frame, resets the mode and fires the personal tab's action, then
 * rebuilds the grand prix title and arrows. A list is rebuilt by deleting every object tagged
 * Ranking and instantiating a personal or network list prefab under SceneRanking. GetRankingList
 * delays that rebuild until ConnectionManager reports no pending connections.
 */
using UnityEngine;
using System.Collections;

public class RankingManager : MonoBehaviour
{

    public enum RANKING_MODE
    {
        NONE = 0,
        PERSONAL,
		FRIEND,
        GLOBAL
    }

	/// <summary>
	/// ResetList reads this mode: PERSONAL loads PersonalRankingList, and any other value loads
	/// NetworkRankingList.
	/// </summary>
	public RANKING_MODE nowRankingMode = RANKING_MODE.PERSONAL;
	private string tabName = "TabPersonal";
	
    // Use this for initialization
    void OnEnable()
    {
        if (!Status.isBootFinished)
        {
            return;
        }
		StartCoroutine(onenable());
    }

	IEnumerator onenable()
	{
		// int.Parse throws a FormatException if the stored value is not an integer.
		Status.selectedGrandPrixID   = int.Parse(PlayerPrefs.GetString("CurrentGrandPrixID"));
		yield return null;
		nowRankingMode = RANKING_MODE.NONE;
		tabName = "TabPersonal";
		GameObject.Find(tabName).GetComponent<ActionManager>().Action();
		ResetGrandPrixName();
	}
	
	void OnDisable()
	{
		if (!Status.isBootFinished)
		{
			return;
		}
	}
	
	public void GetRankingList()
	{
		StartCoroutine(ResetListCoroutine());
	}

	IEnumerator ResetListCoroutine()
	{
		// Polls once per frame until the connection count reaches zero, then builds the list.
		while (ConnectionManager.remainConnection > 0)
		{
			yield return null;
		}
		ResetList();
	}
	
	public void DestoryList()
	{
		GameObject[] list = GameObject.FindGameObjectsWithTag("Ranking");
		if(list != null) {
			for (int i =0; i < list.Length; i++){
				// DestroyImmediate removes the old lists at once rather than at the end of the
				// frame, so they never sit beside the list instantiated next.
				DestroyImmediate(list[i]);
			}
		}
	}
	
	public void ResetList()
	{
		DestoryList();
		string prefab = "NetworkRankingList";
		if (nowRankingMode == RANKING_MODE.PERSONAL)
		{
			prefab = "PersonalRankingList";
		}

		GameObject rankingList = Instantiate(Resources.Load("Prefabs/Rankings/"+prefab) as GameObject) as GameObject;
		rankingList.name = prefab;
		GameObject managerObj = GameObject.Find("SceneRanking");
		rankingList.transform.parent = managerObj.transform;	
	}
	
	public void ResetGrandPrixName()
	{
		//一度削除する
		GameObject deleteObj = GameObject.Find ("GrandPrixName");
		if (deleteObj != null) {
			// Destroy is deferred until the end of the frame, so for that frame the old object
			// exists beside the new one with the same name.
			Destroy(deleteObj);
		}
		
		GameObject grandPrixName = Instantiate(Resources.Load("Prefabs/Rankings/GrandPrixName") as GameObject) as GameObject;
		grandPrixName.transform.parent = this.gameObject.transform;
		grandPrixName.transform.localPosition = new Vector3(grandPrixName.transform.localPosition.x, grandPrixName.transform.localPosition.y, -0.2f);
		grandPrixName.name = "GrandPrixName";
		grandPrixName.GetComponent<GOString>().str = Status.GetGrandPrixName(Status.selectedGrandPrixID);
		
		// On the grand prix result screen, both arrows are hidden and their colliders disabled, so
		// they cannot be clicked.
		if (GameObject.Find("GrandPrixResult") != null) {
			GameObject.Find("RightArrow").renderer.enabled = false;
			GameObject.Find("RightArrow").collider.enabled  = false;
			GameObject.Find("LeftArrow").renderer.enabled = false;
			GameObject.Find("LeftArrow").collider.enabled  = false;
		} else {
			// The right arrow shows only when the ID is above 0 and below the maximum. For
			// example, with a maximum of 5: ID 3 shows it, while ID 5 or 0 hides it.
			if (Status.selectedGrandPrixID < Status.GetMaxGrandPrixId() && Status.selectedGrandPrixID > 0){
				GameObject.Find("RightArrow").renderer.enabled = true;
				GameObject.Find("RightArrow").collider.enabled  = true;
			} else {
				GameObject.Find("RightArrow").renderer.enabled = false;
				GameObject.Find("RightArrow").collider.enabled  = false;
			}
			
			// For example, with a minimum of 1: ID 1 hides the left arrow, while ID 2 shows it.
			if (Status.selectedGrandPrixID > Status.GetMinGrandPrixId()){
				GameObject.Find("LeftArrow").renderer.enabled = true;
				GameObject.Find("LeftArrow").collider.enabled  = true;
			} else {
				GameObject.Find("LeftArrow").renderer.enabled = false;
				GameObject.Find("LeftArrow").collider.enabled  = false;
			}
		}
	}
}
