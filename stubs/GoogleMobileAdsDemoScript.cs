// Plain stand-in for Google's mobile ads script: no ad is shown, the request is only reported.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void ShowInterstitial() { Console.WriteLine("interstitial asked for (no ad is shown)"); }
}
