/*
 * Static ad entry point that is called with an ADPlaceMent value.
 */
using UnityEngine;

public class CBPHAdManager {

	public static void ShowAd(ADPlaceMent place) {
		
	}		
	
}
