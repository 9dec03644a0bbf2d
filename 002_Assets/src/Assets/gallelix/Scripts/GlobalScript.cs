using UnityEngine;

public class GlobalScript : MonoBehaviour
{

    public Vector3 nowCameraPos;
    public bool isTopPlayMode;
    public bool isGranpriPlayMode;
    public int editGridParam;
    public bool isMechanecsOff;
    public int editAssetID;

    //メカニクスオフ用チャレンジNo
    public string mechanicsOffID = "0";

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
