/*
 * Each click cycles quality through 0, 1 and 2 and shows only the label for the current level, and
 * Update writes the local value back to GameController.Quality whenever the two differ.
 */
using UnityEngine;

public class QualitySettingButton : MonoBehaviour {

	public UILabel[] labels;

	int quality;

	// Use this for initialization
	void Start () {
		quality = GameController.Quality;
		DoRefresh();
	}
	
	void DoRefresh()
	{
		for (int i = 0; i < 3; i++) {
			labels[i].cachedGameObject.SetActive(quality == i);
		}
	}

	void OnClick(){
		quality++;
		if(quality> 2)
		{
			quality = 0;
		}

		DoRefresh();
	}


	// Update is called once per frame
	void Update () {
		if(GameController.Quality != quality){
			GameController.Quality = quality;
		}
	}
}
