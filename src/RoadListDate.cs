/*
 * Holds road prefab references: random pieces, plus left and right lane-change pieces.
 */
using UnityEngine;

public class RoadListDate : MonoBehaviour {

    public RoadList[] Levellist;
    public GameObject[] roadList;
    public GameObject l;
    public GameObject r;

	void Start () {
	
	}
	
	void Update () {
	
	}

}
