/*
 * On a listed platform, sets the local position to the configured vector each time it is enabled.
 */
using UnityEngine;

public class PlatformsFixLocalPosition : PlatformsFixBase {
	
	public Vector3 localPosition;
  
  protected override void fix() {
    	transform.localPosition = localPosition;
	}
}
