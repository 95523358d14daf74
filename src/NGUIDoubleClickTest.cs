/*
 * Logs NGUI click and double-click events to the console.
 */
using UnityEngine;

public class NGUIDoubleClickTest : MonoBehaviour {

	void OnClick () {
		print("Click");
	}
	
	void OnDoubleClick () {
		print("DoubleClick");
	}
	
}
