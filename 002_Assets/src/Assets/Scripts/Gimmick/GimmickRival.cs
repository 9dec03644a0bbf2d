/*
 * Spawns a rival vehicle in a disabled state and activates it when the player reaches this
 * trigger. Start spawns and disables the rival. OnTriggerEnter raises the live flags, enables the
 * rival, applies any nonzero velocity overrides and destroys this object, so activation happens
 * once.
 */
using UnityEngine;
using System.Collections;

public class GimmickRival : MonoBehaviour
{
	public GameObject rival;
    public float defaultVelocity;
    public float minimumVelocity;
    public float maximumVelocity;

    private GameManager gameManager;
    private GameObject rivalObject;
	
	private IEnumerator Start()
	{
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        rivalObject = Instantiate(rival, transform.position, Quaternion.identity) as GameObject;
        // The rival is parented to the scene root when this object has a parent, and otherwise
        // stays at top level.
        rivalObject.transform.parent = transform.parent ? transform.root : null;

        // SetState(false) runs one frame after spawning, after the new object's Start has run.
        yield return null;

        rivalObject.GetComponent<Vehicle>().SetState(false);
	}

    void OnTriggerEnter(Collider col)
    {
		if (!col.CompareTag("Player")) {
			return;
		}

		gameManager.GetLiveManager().SetFlag(LIVE.RIVAL_ENCOUNT, true);
		gameManager.GetLiveManager().SetFlag(LIVE.RIVAL_ALERT, true);
    
		rivalObject.GetComponent<Vehicle>().SetState(true);

        Vehicle vehicle = rivalObject.GetComponent<VehicleRivalNormalController>();
        
        // A value of zero means the rival keeps its own value, so zero itself cannot be set from
        // here.
        if (defaultVelocity != 0.0f)
        {
            vehicle.defaultVelocityProperty = this.defaultVelocity;
        }
        if (minimumVelocity != 0.0f)
        {
            vehicle.minimumVelocityLimitProperty = this.minimumVelocity;
        }
        if (maximumVelocity != 0.0f)
        {
            vehicle.maximumVelocityLimitProperty = this.maximumVelocity;
        }

		Destroy(this.gameObject);
	}
}
