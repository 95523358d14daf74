/*
 * Shows one item model at a time under a rotating parent. It slides the new model in and the old
 * one out with iTween. All three Show methods share one iTween hash built in Awake and overwrite
 * its position entry before each move, so the outgoing and incoming moves in a single call use
 * opposite offsets. Drag input hands the parent's rotation back and forth between the user and the
 * auto-rotate tween, and RefreshLock fades a lock overlay that shows the required level.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 显示物体模型在屏幕左右的控制器
/// 如果是左右滑动，需要给他提供一个锚点和位置，表示从哪里滑进屏幕，或者从哪里滑出屏幕
/// </summary>
public class ItemModelCameraController : MonoBehaviour 
{
	
	/// <summary>
	/// Local-space offsets used as start or end points for slides, e.g. (0,0,2) for side slides and
	/// (0,2,0) for drops from the top.
	/// </summary>
	public Vector3 rightPosition = new Vector3(0, 0, 2);
	public Vector3 topPosition = new Vector3(0, 2, 0);
	
	/// <summary>
	/// 自身的游戏物体
	/// </summary>
	public GameObject cachedGameObject { get; private set; }
	
	Hashtable itweenHash = new Hashtable();
	
	void Awake () {
		// The position value here is a placeholder that every Show call replaces; islocal makes
		// each move relative to the model's parent.
		itweenHash.Add("easeType", iTween.EaseType.easeInOutExpo);
		itweenHash.Add("time", 0.5f);
		itweenHash.Add("loopType", "none");
		itweenHash.Add("position", Vector3.zero);
		itweenHash.Add("islocal", true);
		
		// Awake reads lockWidget, so it must be assigned before the object wakes.
		lockLevelLabel = lockWidget.GetComponentInChildren<UILabel>();
		lockWidgetTween = TweenAlpha.Begin(lockWidget.cachedGameObject, 0.5f, 1);
		lockWidgetTween.from = 0;
		lockWidgetTween.enabled = false;
		
		cachedGameObject = base.gameObject;
	}
	
	/// <summary>
	/// 从右边显示资源
	/// </summary>
	public void ShowFromRight (GameObject prefab) {
		if (currentShowingModel != null) {
			previousModel = currentShowingModel;
			// The outgoing model moves to -rightPosition, e.g. (0,0,-2), while the new one arrives
			// from +rightPosition, e.g. (0,0,2).
			itweenHash["position"] = - rightPosition;
			iTween.MoveTo(previousModel, itweenHash);
			
			DespawnPrevious();
		}
		
		SpawnCurrent(prefab);
		itweenHash["position"] = rightPosition;
		iTween.MoveFrom(currentShowingModel, itweenHash);
	}
	
	/// <summary>
	/// 从左边显示资源
	/// </summary>
	public void ShowFromLeft (GameObject prefab) {
		if (currentShowingModel != null) {
			previousModel = currentShowingModel;
			// Mirror of ShowFromRight: the old model leaves toward +rightPosition and the new one
			// enters from -rightPosition.
			itweenHash["position"] = rightPosition;
			iTween.MoveTo(previousModel, itweenHash);
			
			DespawnPrevious();
		}
		
		SpawnCurrent(prefab);
		itweenHash["position"] = - rightPosition;
		iTween.MoveFrom(currentShowingModel, itweenHash);
	}
	
	/// <summary>
	/// 从顶部显示资源
	/// </summary>
	public void ShowFromTop (GameObject prefab) {
		if (currentShowingModel != null) {
			previousModel = currentShowingModel;
			// The old model drops to -topPosition, and the new one descends from +topPosition.
			itweenHash["position"] = - topPosition;
			iTween.MoveTo(previousModel, itweenHash);
			
			DespawnPrevious();
		}
		
		SpawnCurrent(prefab);
		itweenHash["position"] = topPosition;
		iTween.MoveFrom(currentShowingModel, itweenHash);
	}
	
	
	
	/// <summary>
	/// Lock
	/// </summary>
	public UIWidget lockWidget;	
	private UILabel lockLevelLabel;
	private TweenAlpha lockWidgetTween;
	
	public void RefreshLock(int curLevel = 0, int unlockLevel = 0, bool isPurchased = false)
	{
		// The lock shows only for unpurchased items above the player's level; e.g. level 3 against
		// unlock level 5 shows "5", and a purchased item never shows the lock.
		if (!isPurchased && curLevel < unlockLevel) {
			lockWidgetTween.PlayForward();
			lockLevelLabel.text = unlockLevel.ToString();
		} else {
			lockWidgetTween.PlayReverse();
		}
	}
	
	/// <summary>
	/// 之前显示的模型
	/// </summary>
	GameObject previousModel;
	/// <summary>
	/// 正在显示的模型
	/// </summary>
	GameObject currentShowingModel;
	
	void DespawnPrevious () {
		if (previousModel != null) {
			// The 0.5 s delay matches the tween time, so the outgoing model finishes sliding
			// before it is destroyed.
			Destroy(previousModel, 0.5f);
			previousModel = null;
		}
	}
	
	void SpawnCurrent (GameObject toSpawn) {
		// The parent's rotation is reset before each new model, so every item starts at the same
		// angle.
		modelParentTween.ResetToBeginning();
		currentShowingModel = Instantiate(toSpawn) as GameObject;
		Transform modelTransform = currentShowingModel.transform;
		modelTransform.parent = modelParentTween.cachedTransform;
		modelTransform.localScale = Vector3.one;
		modelTransform.localPosition = Vector3.zero;
		modelTransform.localRotation = Quaternion.identity;
		vp_Layer.Set(currentShowingModel, 8, true);

		modelParentTween.enabled = true;
	}
	
	public TweenRotation modelParentTween;
	
	bool m_started;
	
	/// <summary>
	/// 停止翻转，根据鼠标/手指输入 用 transform 的直接赋值 控制物体的转动
	/// </summary>
	public void OnDrag (Vector2 delta) {
				
		// The first drag event only stops the auto-rotation, and its delta is dropped.
		if (!m_started)
		{
			m_started = true;
			modelParentTween.enabled = false; // 停止自动转动
			return;
		}
		// Horizontal drag turns the parent around its vertical axis by delta.x degrees.
		modelParentTween.cachedTransform.localEulerAngles -= (Vector3.up * delta.x);
	}
	
	/// <summary>
	/// 完成鼠标点击，利用鼠标点击后的值赋给翻转，并开启翻转自己转动
	/// </summary>
	public void OnDragEnd () {
		m_started = false;
		
		modelParentTween.value = modelParentTween.cachedTransform.localRotation;
		// The current yaw is mapped to a tween factor so the tween carries on from this angle;
		// e.g. a yaw of 90° gives 0.25.
		modelParentTween.tweenFactor = modelParentTween.cachedTransform.localEulerAngles.y / 360;
		modelParentTween.enabled = true;// 重新开启转动
	}
	
	/// <summary>
	/// 重置模型的翻转角度
	/// </summary>
	public void OnEnable () {
		// Re-enabling the object puts the model parent back at its starting rotation.
		modelParentTween.ResetToBeginning();
	}
}
