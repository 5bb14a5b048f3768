/*
 * In Awake, moves each listed object one unit on every axis and back, leaving its position
 * unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerFix : MonoBehaviour {
    public List<GameObject> triggers = new List<GameObject>();

	void Awake () {
        foreach(GameObject go in triggers)
        {
            go.transform.position += Vector3.one;
            go.transform.position -= Vector3.one;
        }
	}
}
