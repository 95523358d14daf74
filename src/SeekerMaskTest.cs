/*
 * Empty component that also runs in edit mode; Start and Update do nothing.
 */
using UnityEngine;
[ExecuteInEditMode]
public class SeekerMaskTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
