/*
 * Builds three background tiles side by side under this object, starting half the camera aspect
 * left of centre and overlapping by margin, then moves them left by scrollSpeed every frame. A
 * tile that passes one tile width beyond the left start jumps right to the end of the row.
 */
using UnityEngine;

public class MapScroll : MonoBehaviour
{
	private float turnPoint;
	public float scrollSpeed  = 0.0001f;
	
	private GameObject [] bg;
	public float margin       = 0.01f;
	private int tilingNum     = 3;
	
	void Awake()
	{
		float padding = GameObject.Find("BGCamera").camera.aspect;
		bg = new GameObject[tilingNum];
		for(int i=0; i < tilingNum; ++i)
		{
			bg[i] = Instantiate(Resources.Load("Prefabs/Menu/BGMap") as GameObject) as GameObject;
			bg[i].transform.parent = transform;
			bg[i].layer = gameObject.layer;
			Vector3 pos = bg[i].transform.localPosition;
			pos.x = -padding/2 + bg[i].renderer.bounds.size.x * i - margin*i;
			bg[i].transform.localPosition = pos;
		}
		turnPoint = -padding/2 - bg[0].renderer.bounds.size.x;
	}
	void Update()
	{
		for(int i=0; i < tilingNum; ++i)
		{
			Vector3 pos = bg[i].transform.localPosition;
			pos.x -= scrollSpeed;
			
			if(pos.x < turnPoint)
			{
				// Example: with tile width 1 and margin 0.01, a tile moves right by 3 − 0.02 =
				// 2.98, the width of the whole strip.
				pos.x += (bg[i].renderer.bounds.size.x) * tilingNum - margin*(tilingNum-1);
			}
			
			bg[i].transform.localPosition = pos;
		}
	}
}
