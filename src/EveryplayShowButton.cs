/*
 * Clicking opens the Everyplay view and passes along the path set in the inspector.
 */
using UnityEngine;

public class EveryplayShowButton : MonoBehaviour {	
	
	[SerializeField]
	private string path;
	
	void OnClick () {
		EveryplayManager.Show(path);
	}
}
