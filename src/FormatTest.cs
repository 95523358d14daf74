using UnityEngine;

public class FormatTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Three arguments for two placeholders; string.Format ignores the unused one.
		Debug.Log(string.Format("123{0}aa{1}",123,666,7777));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
