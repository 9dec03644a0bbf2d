/*
 * Holds block data and camera position and size across scene loads, since Awake marks the
 * component DontDestroyOnLoad; values go in through the setters and are read back later through
 * the getters.
 */
using UnityEngine;

public class PartsData : MonoBehaviour {
	// csvファイルを取得したか？
	public bool isRead;
	
	private int[] parts;
	private int size;

	//カメラ回りの情報.
	private Vector3 cameraPos;
	private float cameraSize;



	// Use this for initialization
	void Awake () {
		size = 0;
		isRead = true;
		//ファイルロードした情報をゲームの終了まで保持_返信用.
		DontDestroyOnLoad (this);
	}
	
    void Start()
    {
    }

    void Update()
    {
    }

	public Vector3 getCameraPos(){
		return cameraPos;
	}

	public float getCameraSize(){
		return cameraSize;
	}

	public void setCameraInfo(Vector3 pos, float size){
		//最低値設定.
		if (pos.x < 512f) {
			pos.x = 512f;
		}
		cameraPos = pos;
		cameraSize = size;
	}



	public void saveBlockData(int[] floor, int size){
		this.size = size;
		// Copies the first size entries, so floor needs at least size items; getBlockData returns
		// this same array, null until this runs.
		parts = new int[size];

		for (int i = 0; i < size; i++) {
			parts[i] = floor[i];
			Debug.Log("parts["+i+"] = "+parts[i]);
		}
		Debug.Log("saveBlockData size = "+size);
	}

	public int[] getBlockData(){
		return parts;
	}

	public int getBlockSize(){
		return size;
	}
}
