/*
 * Clicking the attached object opens the SocialController achievement UI.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour {
	void OnClick() {
		Singleton<SocialController>.Instance.ShowAchievementUI();
	}
}
