using UnityEngine;

public class car2arow : MonoBehaviour {
	private float speed = 0f;
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		if(GameUIScript.Instance.OnPressNitro == true && GameUIScript.Instance.PlayerNitroNum > 0){
			// Holding nitro with fuel spins at 3000 degrees per second. Releasing it decays the
			// spin to 0 within 1 s.
			speed = 3000;
		}
		else{
			speed -= 3000 * Time.deltaTime;
			if(speed <= 0){
				speed = 0;
			}
		}
		transform.Rotate(0f,0f, speed * Time.deltaTime);
	}//End of Update()
}
