/*
 * Keeps one super turbo button prefab as a child of this object. It loads the active version when
 * super turbo is on or a special ticket remains, and the inactive version otherwise. Start skips
 * building the button in GrandPrix mode. Update still rebuilds it whenever Status.isSuperTurbo
 * changes, whatever the mode.
 */
using UnityEngine;

public class SuperTurboManager : MonoBehaviour {
	
	/// <summary>
	/// Last seen Status.isSuperTurbo, compared each frame to detect a change.
	/// </summary>
	private bool isSuperTurboBuff;
	
	void Start()
	{
		isSuperTurboBuff = Status.isSuperTurbo;
		string mode = PlayerPrefs.GetString ("CurrentGameMode");
		if(mode.CompareTo("GrandPrix") == 0){
			return;
		}
		SetSuperTurboButton();
	}
	
	void Update()
	{
		if(isSuperTurboBuff != Status.isSuperTurbo)
		{
			isSuperTurboBuff = Status.isSuperTurbo;
			SetSuperTurboButton();
		}
	}
	
	void SetSuperTurboButton()
	{
		//既存のプレハブはdestroy
		GameObject oldSuperTurboBtn = GameObject.FindWithTag("SuperTurbo");
		if(oldSuperTurboBtn != null)
		{
			Destroy(oldSuperTurboBtn);
		}
		
		GameObject superTurboBtn;
		if(Status.isSuperTurbo || Status.GetSpecialTicketCount() > 0){
			superTurboBtn = Resources.Load("Prefabs/Buttons/SuperTurboActive") as GameObject;
		} else {
			superTurboBtn = Resources.Load("Prefabs/Buttons/SuperTurboInactive") as GameObject;
		}
		
		
		GameObject newBtn = Instantiate(superTurboBtn) as GameObject;
		newBtn.transform.parent = this.gameObject.transform;
		
		//depth調整
		Vector3 position = newBtn.transform.localPosition;
		// Adds the parent's local z to the prefab's own z, e.g. parent -1 and prefab -0.5 give
		// -1.5.
		position.z = this.gameObject.transform.localPosition.z + position.z;
		newBtn.transform.localPosition = position;
		// Drops the "(Clone)" suffix Unity adds to instantiated objects.
		newBtn.name = superTurboBtn.name;
	}
}
