/*
 * On Awake, scales the listed objects' local positions and local scales by CourseDefinition's
 * preset factors, then removes this component at Start. A CourseDefinition must exist in the
 * scene. Each axis is scaled only when its flag is set, and z is left unchanged.
 */
using UnityEngine;

public class CoursePreset : MonoBehaviour {
    public PRESET_TYPE type;

    public GameObject originationObject;
    public GameObject additionalObject;
    public bool isScalableHorizontal;
    public bool isScalableVertical;
    public GameObject[] positionScaleObjects;
    public GameObject[] localScaleObjects;

    private CourseDefinition courseDefinition;

    void Awake () {
        courseDefinition = FindObjectOfType(typeof(CourseDefinition)) as CourseDefinition;

        ScalePosition(courseDefinition.presetPositionScale.x, courseDefinition.presetPositionScale.y);
        ScaleLocal(courseDefinition.presetLocalScale.x, courseDefinition.presetLocalScale.y);
    }
    
    void Start () {
        // Removes only this component; the scaled objects keep their new values.
        Destroy(this);
    }

    /// <summary>
    /// Example: localPosition (2, 3, 5) with xscale 1.5, yscale 2 and only horizontal scaling
    /// becomes (3, 3, 5).
    /// </summary>
    public void ScalePosition (float xscale, float yscale) {
        foreach(GameObject o in positionScaleObjects){
            Vector3 p = o.transform.localPosition;
            o.transform.localPosition = new Vector3(p.x * (isScalableHorizontal? xscale : 1f), 
                                                    p.y * (isScalableVertical? yscale : 1f),
                                                    p.z);
        }
    }

    public void ScaleLocal (float xscale, float yscale) {
        foreach(GameObject o in localScaleObjects){
            Vector3 p = o.transform.localScale;
            o.transform.localScale = new Vector3(p.x * (isScalableHorizontal? xscale : 1f), 
                                                 p.y * (isScalableVertical? yscale : 1f),
                                                 p.z);
        }
    }
}
