/*
 * Draws an integer as a right-aligned row of GUITexture digit images, one child object per digit,
 * placed from x leftward starting with the ones digit. Start sizes a reusable pool of maxDigits
 * slots and draws once; Update redraws only when number differs from the last drawn value. Slots
 * are created on first use and hidden, not destroyed, when fewer digits are needed.
 */
using UnityEngine;

public class GUITextureNumber : MonoBehaviour {
	public bool fillWithZero = false;
	public float x = 0;
	public float y = 0;
	public int number = 0;
	public int maxDigits = 8;
	public float space = 10;
	public float scale = 1;
	public Texture[] numberTextures = new Texture[10];
	public GameObject numberObjectPrefab = null;
	private int numberBuf;	
	private GameObject[] numberObjects;

	void Start () {
		numberObjects = new GameObject[maxDigits];
		resetNumberObject();
	}

	void Update () {
		if( number != numberBuf ){
			resetNumberObject();
			numberBuf = number;
		}
	}
	
	void resetNumberObject () {
		float now_x = x;
		for(int i = 0; i < maxDigits; i++){
			// Integer division shifts digit i to the ones place, e.g. 305 at i=1 gives 30, and %
			// 10 below yields 0.
			int keta = number / (int)Mathf.Pow(10,i);
			// Stops at the first position with no higher digits, but digit 0 is always drawn so
			// zero shows as "0"; fillWithZero keeps leading zeros up to maxDigits.
			if(keta == 0 && i > 0 && !fillWithZero){
				for(int j = i; j < maxDigits; j++){
					if(numberObjects[j]!=null){
						numberObjects[j].guiTexture.enabled = false;
					}
				}
				break;
			}
			
			keta = keta % 10;
			
			Texture keta_texture = numberTextures[keta];
			
			if(numberObjects[i]==null){
				numberObjects[i] = Instantiate (numberObjectPrefab) as GameObject;
			}
			
			numberObjects[i].transform.parent = this.gameObject.transform;
			numberObjects[i].guiTexture.enabled = true;
			numberObjects[i].guiTexture.texture = keta_texture;
			// Subtracting the width puts this digit's right edge at now_x.
			numberObjects[i].guiTexture.pixelInset = new Rect(now_x-keta_texture.width*scale, y, keta_texture.width*scale, keta_texture.height*scale);
			
			Vector3 np =  numberObjects[i].transform.localPosition;
			np.z = this.gameObject.transform.position.z;
			numberObjects[i].transform.localPosition = np;
			
			// Moves left past this digit plus the scaled gap for the next, more significant digit.
			now_x -= keta_texture.width*scale + space*scale;
		}
	}
}
