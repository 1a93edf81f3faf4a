/*
 * Launches the rigidbody diagonally at Globals.moonspeed once the game starts, and zeroes its
 * velocity while stopmoon is 1.
 */
using UnityEngine;
 
public class  Ball: MonoBehaviour{
	
	int once;
	
	public float maxSpeed;
	
	private Vector2 movement;

	void Update(){  
		if (Globals.gamestarted == 1 && once == 0 && Globals.stopmoon == 0) {
			once = 1;
			// Vector2.one.normalized is about (0.707, 0.707), so a speed of 5 gives about (3.54,
			// 3.54).
			rigidbody2D.velocity = Vector2.one.normalized * Globals.moonspeed;
		}
		if (Globals.gamestarted == 1 && once == 1 && Globals.stopmoon == 1) {	
			once = 1;
			float moveHorizontal = 0;
			float moveVertical = 0;
			movement = new Vector2 (moveHorizontal*maxSpeed,moveVertical*maxSpeed);
			rigidbody2D.velocity = movement;
			// Clearing once lets the first branch relaunch the body after stopmoon returns to 0.
			once = 0;
		}
	}
}
