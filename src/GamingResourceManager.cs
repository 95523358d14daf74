/*
 * Caches Resources.Load results by path in the singleton instance, so repeated loads of one path
 * return the same object.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
/// <summary>
/// 游戏资源管理
/// </summary>
public class GamingResourceManager : MonoBehaviour {
    private Dictionary<string, UnityEngine.Object> resources = new Dictionary<string, UnityEngine.Object>();

    public static GamingResourceManager Instance {
        get {
            return Singleton<GamingResourceManager>.Instance;
        }
    }
    public static void Destroy() {
        
    }

    public static T Load<T>(string resourcePath) where T : UnityEngine.Object {
        if (Instance == null) {
            // Returns null when the singleton is not available.
            return null;
        }
        UnityEngine.Object resource = null;
        // Results are cached even when the load returns null, so a missing path is not retried.
        // The cache ignores T, so a later Load with another type gets the cached object cast with
        // as.
        if (!Instance.resources.TryGetValue(resourcePath, out resource)) {
            resource = UnityEngine.Resources.Load<T>(resourcePath);
            Instance.resources.Add(resourcePath, resource);
        }
        return resource as T;
    }
}
