/*
 * Reports rollovers to TruckController when the truck's head touches a Road or RotateRoad
 * collider. Entering sets TurnOver and zeroes Roll, and leaving clears TurnOver. While contact
 * lasts, it adds time to BodyOnCollision.TurnOverTime and, in mode 1, tints the truck red while
 * life remains or pins life at 0.
 */
using UnityEngine;

public class HeadCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Road" || collision.gameObject.tag == "RotateRoad")
        {
            TruckController.Instance.Roll = 0;
            TruckController.Instance.TurnOver = true;
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Road" || collision.gameObject.tag == "RotateRoad")
        {
            // Called once per physics step of contact, so TurnOverTime grows by the fixed timestep
            // each step.
            BodyOnCollision.Instance.TurnOverTime += Time.deltaTime;
            if (GameController.Instance.GameMode == 1) {
                if (TruckController.Instance.nowLife > 0)
                {
                    TruckController.Instance.SetRed();
                }
                else
                {
                    TruckController.Instance.nowLife = 0;
                }
            }
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Road" || collision.gameObject.tag == "RotateRoad")
        {
            TruckController.Instance.TurnOver = false;
        }
    }
}
