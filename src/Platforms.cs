/*
 * Platform gating: Current lists the platforms this build counts as, which are always Unknown,
 * Android and ChinaTelecom. Is tests whether any given platform is among them. Each component's
 * Awake activates or deactivates its game object according to whether its own list matches, and
 * can also destroy it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public enum Platform {
  Unknown,
  Editor,
    Web,
    ChinaTelecom,
		ChinaMobile,
		ChinaUnicom,
    Wechat,
  iPhone,
  Android,
  Symbian,
}
public class Platforms : MonoBehaviour {
  
	// Reverse platforms
	public bool reverse = false;
    // Auto destory game when on invalid platform
  	public bool autoDestory = false;
    public List<Platform> platforms;
    
	/// <summary>
	/// A new list is built on every read, so each platform checked rebuilds it.
	/// </summary>
	static List<Platform> Current {
		get {
			var platforms = new List<Platform>();
			// Default value
		   	platforms.Add(Platform.Unknown);

            // Specified the current platform by build channel
			platforms.Add(Platform.Android);
			platforms.Add(Platform.ChinaTelecom);
		   
		    return platforms;
		}
	}
  
  	// Check game instance platform
  	public static bool Is(params Platform[] platforms) {
     	 return platforms.Any(platform => Current.Contains(platform));
  	}

  	static bool _Is(Platform platform) {
      	return Current.Contains(platform);
  	}

  	void Awake() {
    	// Example: with platforms [Web] nothing matches, so enabled is false unless reverse flips
    	// it to true; an empty list also matches nothing.
    	var enabled = reverse ? !platforms.Exists(_Is) : platforms.Exists(_Is);
    	if(!enabled) {
      		Debug.LogError(string.Format("[Platforms] {0} is not valid on this platform, {1}!", name, autoDestory ? "auto destory" : "set inactive"));
    	}
    
    	gameObject.SetActive(enabled);
    
    	if(autoDestory && !enabled) {
      		Destroy(gameObject);
    	}
	}
}
