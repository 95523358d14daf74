/*
 * Opens the shared SocialController's leaderboard UI when clicked.
 */
using UnityEngine;

public class LeaderBoardButton : MonoBehaviour {

	void OnClick()
	{
		        Singleton<SocialController>.Instance.ShowLeaderBoardUI();
		
	}

}
