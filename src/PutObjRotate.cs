/*
 * Turns this object each frame according to its name: RotateObj1 spins about z at 15 degrees per
 * second, RotateObj2 at 30, and RotateX undoes its parent's local rotation.
 */
using UnityEngine;

public class PutObjRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.name=="RotateObj1")
        {
            transform.Rotate(new Vector3(0, 0, 1), 15 * Time.deltaTime);
        }
        else if (transform.name=="RotateObj2")
        {
            transform.Rotate(new Vector3(0, 0, 1), 30 * Time.deltaTime);
        }
        else if (transform.name=="RotateX")
        {
            transform.localEulerAngles = -transform.parent.localEulerAngles;
        }
	}
}
