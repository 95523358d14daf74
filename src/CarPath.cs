/*
 * A route made of several path roots. Awake collects each root's child transforms and sorts them
 * into one node list per root. Callers walk the route with GetNextPosition, check
 * ShouldStartNextPath, and call StartNextPath to move on to the next root's list; StartNextPath
 * returns false once the last root is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarPath : MonoBehaviour {
    public Transform[] paths;
    Dictionary<Transform, Transform[]> pathNodes;

    void Awake() {
        pathNodes = GetPathNodes(paths);
        GamingManager.Instance.Machine.onStateChanged += OnGamingStateChange;
        Reset();
    }

    void OnGamingStateChange() {
    }

    void Reset() {
        CurrentPath = 0;
        CurrentNode = 0;
    }

    public int CurrentPath { get; private set; }
    public int CurrentNode { get; private set; }

    /// <summary>
    /// 终点
    /// </summary>
    public Vector3 FinishPosition {
        get {
            // This is the last path root's own position, not the position of its last node.
            return paths[paths.Length - 1].position;
        }
    }

    /// <summary>
    /// 获取下一个位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetNextPosition() {
        // For a 3-node path, successive calls return node 0 and node 1 and then keep returning
        // node 2; ShouldStartNextPath is already true after the second call.
        Vector3 nextPosition = pathNodes[paths[CurrentPath]][CurrentNode].position;
        CurrentNode++;
        CurrentNode = Mathf.Clamp(CurrentNode, 0, pathNodes[paths[CurrentPath]].Length - 1);
        return nextPosition;
    }

    /// <summary>
    /// 是否应该开始下一条路径
    /// </summary>
    /// <returns></returns>
    public bool ShouldStartNextPath() {
        return CurrentNode == pathNodes[paths[CurrentPath]].Length - 1;
    }

    /// <summary>
    /// 开始下一条路线
    /// </summary>
    /// <returns>没有下一条路线时,返回false</returns>
    public bool StartNextPath() {

        if (CurrentPath == paths.Length - 1) {
            return false;
        }

        CurrentPath++;
        // The next path starts at index 1, so its node 0 is never returned.
        CurrentNode = 1;
        return true;
    }
    Dictionary<Transform, Transform[]> GetPathNodes(Transform[] paths) {
        Dictionary<Transform, Transform[]> dic = new Dictionary<Transform, Transform[]>();
        if (paths != null) {
            for (int i = paths.Length - 1; i >= 0; i--) {
                Transform[] nodes = paths[i].GetComponentsInChildren<Transform>();
                // GetComponentsInChildren includes the path root's own Transform, so Length > 1
                // requires at least one child; paths without children get no entry.
                if (nodes != null && nodes.Length > 1) {
                    Utility.QuickSortComponent(nodes, 0, nodes.Length - 1);
                    dic.Add(paths[i], nodes);
                }
            }
        }
        return dic;
    }
}
