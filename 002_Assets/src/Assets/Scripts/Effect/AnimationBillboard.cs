/*
 * Plays a flipbook on a MeshRenderer by giving one material at a time full alpha and making the
 * others transparent. init shows material 0 first, and anim moves on one frame for each elapsed
 * speed seconds. After the last frame it destroys the object when oneshot is set and loops
 * otherwise. Update keeps the object at the GameManager's position with z forced to 0, plus
 * offset.
 */
using UnityEngine;

public class AnimationBillboard : MonoBehaviour {
	public Vector3 offset = new Vector3();
	public float speed = 0.1f;
	public bool oneshot = true;
	protected float timer;
	protected int index;
	protected MeshRenderer mr;
	protected GameManager game;

	void Start(){
		init ();
	}

	protected void init(){
		game = FindObjectOfType(typeof(GameManager)) as GameManager;
		mr = GetComponent<MeshRenderer>();
		timer = speed;
		foreach(Material mat in mr.materials){
			mat.color = new Vector4(1,1,1,0);
		}
		mr.materials[0].color = new Vector4(1,1,1,1);
		index = 1;
	}

	protected void anim(){
		timer += Time.deltaTime;
		// Catches up several frames when deltaTime exceeds speed: with speed 0.1 and timer 0.25 it
		// steps twice and keeps 0.05.
		for(;timer >= speed;timer -= speed){
			if(index >= mr.materials.Length){
				if(oneshot){
					Destroy(gameObject);
					break;
				}else{
					index = 0;
				}
			}
			// Hides the previous frame; after a wrap to index 0 with 4 materials, (0+4-1)%4 = 3
			// hides the last one.
			mr.materials[(index + mr.materials.Length - 1) % mr.materials.Length].color = new Vector4(1,1,1,0);
			mr.materials[index].color = new Vector4(1,1,1,1);
			index++;
		}
	}
	void Update () {
		Vector3 gameObjectPosition = game.GetPosition();
		transform.position = new Vector3(gameObjectPosition.x,gameObjectPosition.y,0)+offset;
		anim();
	}
}
