/*
 * Three toggles pick low, medium or high quality as 0, 1 and 2. Choosing a level other than the
 * saved one asks the player to confirm: OK saves it and quits the application, while cancel
 * re-runs Start to set the toggles back to the saved level.
 */
using UnityEngine;

public class QualitySettingToogles : MonoBehaviour {
	[SerializeField]
	UIToggle[] toogles;
	// Use this for initialization
	void Start () {
		for (int i = 0,j = toogles.Length; i < j; i++) {
			toogles[i].value = GameController.Quality == i;
		}
	}
	
	public void OnLowQualityToogleValueChanged(){
		if(UIToggle.current.value){
			this.SetQuality(0);
		}
	}
	public void OnMediumQualityToogleValueChanged(){
		if(UIToggle.current.value)
			this.SetQuality(1);
	}
	public void OnHighQualityToogleValueChanged(){
		if(UIToggle.current.value){
			this.SetQuality(2);
		}
	}


	void SetQuality(int quality)
	{
		if(GameController.Quality != quality){
			UIMessage.ShowConform("msg-android-set-quality-restart-game","lb-quit-game",null,(obj)=>{
				if(obj == UIMessage.ConformEnum.OK){
					GameController.Quality = quality;
					Application.Quit();
				}else{
					Start ();
				}
			},false);
		}
	}
}
