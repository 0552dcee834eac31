// Stand-ins for the ad plug-ins, one component each, named after the fields that hold them: an
// ad service is not rebuilt. Each keeps whether its banner shows and how many interstitials or
// lists it showed, and prints a line for each call.
using System;
using UnityEngine;

public class nend : MonoBehaviour {
	public bool bannerShown;

	void Show(){ bannerShown = true; Console.WriteLine("nend: banner shown"); }
	void Hide(){ bannerShown = false; Console.WriteLine("nend: banner hidden"); }
}

public class adMob : MonoBehaviour {
	public bool bannerShown;
	public int interstitials;

	void ShowBanner(){ bannerShown = true; Console.WriteLine("adMob: banner shown"); }
	void HideBanner(){ bannerShown = false; Console.WriteLine("adMob: banner hidden"); }
	void ShowInterstitialBanner(){ interstitials++; Console.WriteLine("adMob: interstitial " + interstitials); }
}

public class GameFeat : MonoBehaviour {
	public int lists;

	void loadGF(){ lists++; Console.WriteLine("GameFeat: game list shown"); }
}
