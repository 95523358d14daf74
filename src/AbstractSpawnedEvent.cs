/*
 * Serves as the base component for a spawned scripted event that has its own camera. Awake records
 * that camera's starting local position. While the component is enabled, the player's first-person
 * camera object is deactivated, and it is reactivated on disable. Subclasses use the shared step,
 * timing and start-position fields to move the camera.
 */
using UnityEngine;

public  abstract class AbstractSpawnedEvent : MonoBehaviour {
	public Transform EventCameraTransform;
	protected Vector3 cameraStartPosition;
	protected int stepIndex=0;
	protected float currentStartTime;
	protected Vector3 moveStartPosition;
	
	private Transform _Transform;
	protected Transform m_Transform {
		get {
			if(_Transform==null){
				_Transform=transform;
				
			}
			return _Transform;
		}
		
	}
	
	protected virtual void Awake(){
		cameraStartPosition=EventCameraTransform.localPosition;
	}
	
	protected virtual void OnEnable(){
		if(GamingManager.PlayerFPSCamera!=null){
			GamingManager.PlayerFPSCamera.gameObject.SetActive(false);
		}
	}
	
	
	protected virtual void OnDisable(){
		if(GamingManager.PlayerFPSCamera!=null){
			GamingManager.PlayerFPSCamera.gameObject.SetActive(true);
		}
	}
}
