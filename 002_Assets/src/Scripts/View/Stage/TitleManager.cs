/*
 * Sets up the title scene on Start by clearing the current status and showing an information
 * dialog when there is one. It fades out the title blind if one is present. Property flags then
 * redirect the start button and add promotion and banner children.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour {
	
	void Start () {
		Record.ClearCurrentStatus();
		
		//get information
		if(Status.information.Length > 0)
		{
			// Shown only when Status.information is non-empty.
			Instantiate(Resources.Load("Prefabs/Dialogs/Information") as GameObject);
		}
		
		GameObject blind = GameObject.Find("TitleBlind");
		if(blind != null)
		{
			blind.GetComponent<FadeOutBlind>().iTweenAnimation();	
		}

		if(Property.DX_LITE)
		{
			// In the lite build, the start button's action becomes "WorldTour".
			GameObject.Find("StartButton").GetComponent<SceneSwitcher>().actionName = "WorldTour";
		}
		
		if(Property.APPLI_PROMOTION)
		{
			GameObject appliPromotionPrefab = Instantiate(Resources.Load("Prefabs/AppliPromotion/Applipromotion")) as GameObject;
			appliPromotionPrefab.transform.parent = gameObject.transform;
			// Renamed so the child keeps a fixed name instead of one ending in "(Clone)".
			appliPromotionPrefab.name = "AppliPromotion";
		}
		if(Property.BANNER)
		{
			GameObject bannerPrefab = Instantiate(Resources.Load("Prefabs/Banner/Banner")) as GameObject;
			bannerPrefab.transform.parent = gameObject.transform;
			bannerPrefab.name = "Banner";
		}
	}
}
