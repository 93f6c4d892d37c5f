/*
 * Sends messages to the Broadcaster object when this body collides: DecreaseBar for Path
 * colliders, WaterGameOver for Animals colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class collisionhealthdown : MonoBehaviour
{
 
		public  bool detectcollision=true;

	public void OnCollisionEnter(Collision collision)
	{
	
		if (collision.collider.tag == "Path" && detectcollision) {

			GameObject.Find("Broadcaster").SendMessage("DecreaseBar");
			// Blocks further Path hits until DecreaseLife re-enables detection three seconds
			// later.
			detectcollision=false;
			StartCoroutine("DecreaseLife");
			
		}
		if(collision.collider.tag=="Animals")
		{

			GameObject.Find("Broadcaster").SendMessage("WaterGameOver");
		}

	}
	
	
	IEnumerator DecreaseLife()
		{
		yield return new WaitForSeconds(3);
		detectcollision=true;
 		
		}
 
}
