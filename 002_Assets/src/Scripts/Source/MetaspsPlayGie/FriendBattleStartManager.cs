/*
 * Fills the friend battle start screen 1.5 seconds after creation. It removes the grand prix
 * opening, fills the ranking list and time limit, sets the life icon and present badge, and starts
 * the course music when needed. While the screen is enabled, static life and present events
 * refresh the icon and badge. Each frame it updates the life timer text.
 */
using UnityEngine;

public class FriendBattleStartManager : MonoBehaviour
{
	private static string retryFromPlugin = "retry-from-plugin";

	void Awake () {

		Invoke("invokeRanking",1.5f);
	}

	private void invokeRanking()
	{
		Destroy(GameObject.Find("GrandPrixOpening"));
		GameObject.Find("RankingList").GetComponent<PlaygieRankingList>().setRanking();
		GameObject.Find("TimeLimitText").GetComponent<TextMesh>().text = PlaygieController.getCurrentRankingTimeLimit();
		changeLifeIcon();
		getPresents();
		
		GameObject gogolrBlast = GameObject.Find("CourseBGM");
		// On a replay the music is left alone; otherwise it is started only if it is not already
		// playing.
		if(!SceneManager.isReplay && !gogolrBlast.GetComponent<BGMPlayer>().IsPlaying())
		{
			gogolrBlast.GetComponent<BGMPlayer>().PlayBGM();
		}
	}
	
	void OnEnable()
	{
		// Subscribed here and removed in OnDisable, so the static events stop calling this manager
		// once it is disabled.
		LifeManager.updateLife += changeLifeIcon;
		PresentManager.GetPresentsCallback += getPresents;
	}
	
	void OnDisable()
	{
		LifeManager.updateLife -= changeLifeIcon;
		PresentManager.GetPresentsCallback -= getPresents;
	}
	
	public void changeLifeIcon()
	{
		// The number from LifeImageNumber is appended after a literal 0 in the texture name.
		GameObject.Find("LifeSymbol").renderer.material.mainTexture = Resources.Load("Textures/FriendBattle/TextureIconPlaygieLife0" + LifeManager.LifeImageNumber()) as Texture;
	}
	
	public void getPresents()
	{
		GameObject lifeBadge = GameObject.Find("LifeBadge");
		if(PresentManager.hasLife())
		{
			lifeBadge.renderer.enabled = true;
		}
		else
		{
			lifeBadge.renderer.enabled = false;
		}
	}
	
	void Update () {
		GameObject.Find("LifeTextMesh").GetComponent<TextMesh>().text = LifeManager.GetLifeIncrementalRestTimeString();
	}
}
