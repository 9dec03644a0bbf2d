/*
 * On contact with a Player- or Rival-tagged collider, removes children based on a roll made once
 * at Start, plays a sound when the roll is under probability, and destroys the whole object three
 * seconds later.
 */
using UnityEngine;

public class GimmickDelete : MonoBehaviour {
	public bool seSwitch;	
	public bool delete;		
	public int probability;	

	private int random;			 
	private SoundController soundController;

	// Use this for initialization
	void Start () {
		// Integer roll from 0 to 98, made once; every later trigger reuses it.
		random = Random.Range(0 , 99);	
		soundController = GetComponentInChildren<SoundController> ();
	}

	void OnTriggerEnter(Collider col){ 
		if(col.collider.CompareTag("Player") || col.collider.CompareTag("Rival")){	
			
			if(delete){

				foreach (Transform child in transform){  
					// With probability 30 and a roll of 50, only the GimmickNotDelete child is
					// destroyed and no sound plays; a roll equal to probability removes no child.
					if(child.name != "GimmickNotDelete"){	
						if(random < probability){		
							childobject(child);			
						}	
					}else{ 
						if(random > probability){       
							childobject(child);	
						}
					}
					print ("child"+ child.ToString () + random);
				}

				if(random < probability){		
					soundController.PlaySound (0,false);	
				}
						
			}

			Destroy(gameObject, 3f); 
		}
			
	}

	void childobject(Transform childobj){ 
		Destroy (childobj.gameObject, 0f);	 
	}
		
}
