/*
 * Sorts a fixed array in place with Utility.QuickSort over indexes 0 to Length − 1 and logs each
 * element.
 */
using UnityEngine;

public class TestSort : MonoBehaviour {
	// Use this for initialization
	void Start () {
		int[] array = new int[]{1,6,2,7,33,3,5,4,90,532,55,6};
		Utility.QuickSort(array,0,array.Length-1);
		foreach (int t in array) {
			Debug.Log(t);
		}		
	}
}
