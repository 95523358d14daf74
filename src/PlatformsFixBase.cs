/*
 * Base component that, each time it is enabled, calls fix only if one of its listed platforms is
 * current according to Platforms.Is.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public abstract class PlatformsFixBase : MonoBehaviour {
  	public List<Platform> platforms;
  	void OnEnable() {
	    if(Platforms.Is(platforms.ToArray())) {
	    	fix();
		}
	}

	protected abstract void fix();
}
