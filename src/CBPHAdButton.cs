/*
 * Stores an ad placement chosen in the Unity inspector for this object.
 */
using UnityEngine;

public class CBPHAdButton : MonoBehaviour {
	
	[SerializeField]
	private ADPlaceMent place;
}
