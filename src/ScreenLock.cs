using UnityEngine;

public class ScreenLock : MonoBehaviour
{

  /// <summary>
  /// Locks at start; Update relocks on the next left click after unlocking.
  /// </summary>
  void Start() {
		Screen.lockCursor = true;
		
	}
	
	// Update is called once per frame
	void Update () {
	  //处理焦点事件
		if( !Screen.lockCursor && Input.GetMouseButtonDown(0) ) //如果没有锁定鼠标
		{
			Screen.lockCursor = true; //那么就锁定鼠标
		}
	}
	
}
