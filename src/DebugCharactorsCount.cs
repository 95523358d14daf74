/*
 * Destroys its own GameObject on Awake, so the label never appears.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class DebugCharactorsCount : MonoBehaviour {
	
    void Awake () {
		Destroy(gameObject);
	}
	

}
