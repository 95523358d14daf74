/*
 * On a listed platform, sets the local scale to the configured vector each time it is enabled.
 */
using UnityEngine;

public class PlatformsFixLocalScale : PlatformsFixBase {
	
	public Vector3 localScale;
  
  protected override void fix() {
	    transform.localScale = localScale;
	}
}
