using UnityEngine;
using System.Collections.Generic;


public class BaseWall : MonoBehaviour
{
    public GameObject prefabWall;
    List<GameObject> wallSet = new List<GameObject>();

    public void MakeWall(int startX, int startY, int endX, int endY)
    {
		if (startX == endX) {
			return;
		}

	}






    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
