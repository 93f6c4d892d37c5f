/*
 * Static helpers that scale values from a 960 by 640 design layout to the current screen, plus key
 * and network checks. getX and percX map design pixels proportionally: 480 on a 1920-wide screen
 * gives 960. The other scaling helpers multiply by 640/960 times the screen aspect, which gives 1
 * on a 3:2 screen and about 1.185 on 16:9.
 */
using UnityEngine;

public class Utils
{
	public static float getX (float valX)
	{
		float perc = (valX / 960) * 100;
		return (perc / 100) * Screen.width;
	}
	
	public static float getY (float valY)
	{
		float perc = (valY / 640) * 100;
		return (perc / 100) * Screen.height;
	}
	/// <summary>
	/// This is an instance method, unlike the rest, so calling it needs a Utils object.
	/// </summary>
	public bool isBackKeyPressed ()
	{
		return Input.GetKeyDown (KeyCode.Escape);
	}
	public static float percX (float valX)
	{
		float perc = (valX / 960) * 100;
		return (perc / 100) * Screen.width;
	}
	
	public static float percY (float valY)
	{
		float perc = (valY / 640) * 100;
		return (perc / 100) * Screen.height;
	}
	public static Vector3 getVector3(Vector3 vect){
		vect.x = vect.x * (640.0f / 960.0f) * ((float)Screen.width / Screen.height);
		return vect;
	}
	
	/// <summary>
	/// Scales local x scale and x position in place, so a second call on the same transform applies
	/// the factor again.
	/// </summary>
	public static void makeMultiresObject(Transform obj){
		float x = obj.localScale.x;
		
		float valx = x * (640.0f / 960.0f) * ((float)Screen.width / Screen.height);
		
		
		obj.localScale = new Vector3(valx, obj.localScale.y, obj.localScale.z);

		float posx = obj.localPosition.x * (640.0f / 960.0f) * ((float)Screen.width / Screen.height);
		obj.localPosition = new Vector3(posx, obj.localPosition.y, obj.localPosition.z);
	}
	
	public static float getMultiObjectX(Transform obj){
		float x = obj.localScale.x;
		float valx = x * (640.0f / 960.0f) * ((float)Screen.width / Screen.height);
		return valx;
	}
	
	/// <summary>
	/// The same factor as getMultiObjectX, so a 960 by 640 screen keeps the y scale.
	/// </summary>
	public static float getMultiObjectY(Transform obj){
		float y = obj.localScale.y;
		float valy = y * (640.0f / 960.0f) * ((float)Screen.width / Screen.height);
		return valy;
	}
	
	public static float getMultiObjPosX(float x){
		float valx = x * (640.0f / 960.0f) * ((float)Screen.width / Screen.height);
		return valx;
	}
	
	/// <summary>
	/// Counts mobile data or local network reachability as connected.
	/// </summary>
	public static bool isInternetConnected(){
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){
			return true;
		}else{
			return false;
		}
	}

}
