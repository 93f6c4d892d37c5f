// A plain stand-in for the ad service: it reaches no ad network and shows nothing. It only notes what
// was asked of it, and, like an ad service, takes no interstitial request before its networks load.
using System.Collections.Generic;

public class AdsManager
{
	public static bool networksLoaded;
	public static List<string> requested = new List<string> ();

	public static void loadNetworks ()
	{
		networksLoaded = true;
	}

	public static void loadAdmobIntrestitial ()
	{
		if (networksLoaded) requested.Add ("Admob");
	}

	public static void loadAdmobIntrestitialGP ()
	{
		if (networksLoaded) requested.Add ("AdmobGP");
	}
}
