/*
 * Splash screen that prepares ad networks in Awake, requests two interstitial ads in Start, then
 * loads the MainMenu scene after a two-second coroutine wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISplashScreen : MonoBehaviour 
{
	
	public UISplashScreen ()
	{

	}
	
	#region Updates
	void Awake ()
	{
        AdsManager.loadNetworks();
	}
	
	void Start () 
	{
		AdsManager.loadAdmobIntrestitial ();
		AdsManager.loadAdmobIntrestitialGP();
		StartCoroutine (NextScene(2.0f));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	IEnumerator NextScene (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel ("MainMenu");
	}

	#endregion
}
