/*
 * Holds panel offsets and panel coordinate lists that are set from outside; it has no behavior of
 * its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlickPanelManager : MonoBehaviour
{
    //public
    public float panelXDiff;
    public float panelYDiff;
    //policy
    public List<float> panelXList = new List<float>();
	public List<float>panelYList = new List<float>();
}
