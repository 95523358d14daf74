using UnityEngine;

public class TestMono : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Logs when Unity reports this renderer as visible to a camera.
	/// </summary>
	void OnWillRenderObject(){
		print("OnWillRenderObject");
	}
	void OnBecameVisible(){
	    print("OnBecameVisible");
	}
}
