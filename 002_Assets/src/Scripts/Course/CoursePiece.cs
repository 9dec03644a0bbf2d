/*
 * Plain data for one course column: its index, x, height, mesh objects and attached objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoursePiece {
    public int index;
    public List<GameObject> bindObjects = new List<GameObject>();
    public GameObject colliderObject;
    public GameObject skinObject;
    public float position;
    public float height;
    public bool isInstantiated;
}
