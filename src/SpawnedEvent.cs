/*
 * Plays a scripted event when the object is spawned. It moves the event camera to the player
 * camera's pose, plays the event animation at one-tenth speed, freezes gameplay, and eases the
 * camera back to its authored local position. Once the slowed clip has finished plus one second,
 * the object despawns itself from the Humanoid pool. Disabling it unfreezes play and restores the
 * player camera through the base class.
 */
using UnityEngine;

public class SpawnedEvent : AbstractSpawnedEvent {		
		public Animation EventAnimation;
	
	protected float animationEndTime=0;
		protected override void Awake(){
				if(EventCameraTransform==null){
						Camera[] cameras=GetComponentsInChildren<Camera>(true);//contain the camera in inactive.
						if(cameras.Length>0 && cameras[0]!=null){//default use the first one.
								EventCameraTransform=cameras[0].transform;
						}
				}
				base.Awake();
		}
		
		protected override void OnEnable(){
		animationEndTime=0;
				base.OnEnable();
				MoveEventCamera();
				if(EventAnimation!=null){
						foreach(AnimationState state in EventAnimation){
								state.normalizedTime=0;
								state.speed=0.1f;
						}
				PlayEventAnimation();
				}
				
				FreezeAll(true);
		}
		protected override void OnDisable(){
								base.OnDisable ();
								FreezeAll(false);
							}
	
		protected virtual void FreezeAll(bool isFreeze){
				GamingManager.FreezeAll(isFreeze);
		}
	
	protected virtual void PlayEventAnimation(){	
		EventAnimation.Play();
		// Clip length is divided by the 0.1 speed set in OnEnable, plus one second, so a 2 s clip
		// ends 21 s after play starts. Only the default clip's length is used.
		animationEndTime=Time.time+EventAnimation.clip.length/0.1f + 1;
	}
	
	protected virtual void Update(){
		// An animationEndTime of 0 means no animation was played, so events without EventAnimation
		// are never despawned here.
		if(animationEndTime!=0 && Time.time> animationEndTime && PathologicalGames.PoolManager.Pools["Humanoid"].IsSpawned(m_Transform)){
			PathologicalGames.PoolManager.Pools["Humanoid"].Despawn(m_Transform);
		}
	}
	

		
		protected virtual void MoveEventCamera(){
			EventCameraTransform.position=GamingManager.PlayerFPSCamera.position;
			EventCameraTransform.eulerAngles=GamingManager.PlayerFPSCamera.eulerAngles;
				stepIndex=0;	
				currentStartTime=Time.time;
				moveStartPosition=EventCameraTransform.localPosition;
				
		}
		
	protected virtual void LateUpdate(){//update the camera
		// Each step lasts one second. Step 0 holds the camera at the player's pose, step 1 lerps
		// it back to cameraStartPosition, and step 2 calls NextEvent when its second ends. At step
		// 3 the sequence stops.
		if(stepIndex<3){
			
			float percent=(Time.time-currentStartTime)/1f;
			
			switch (stepIndex) {
			case 1:{
				EventCameraTransform.localPosition=Vector3.Lerp(moveStartPosition,cameraStartPosition,percent);
				break;
			}
			case 2:{
				if(percent>1){
					
					NextEvent();
				}
				break;
			}
			default:
				break;
			}
			if(percent>1){
				stepIndex++;
				currentStartTime=Time.time;
			}
			}
	}
	
	protected virtual void NextEvent(){
	}
	
	protected virtual void PasuleEveryThing(){
		
	}
}
