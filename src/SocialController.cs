/*
 * Wraps Unity's Social API in one persistent component for leaderboards and achievements. Each
 * public call goes through Authenticated, which runs the action at once when the local user is
 * signed in. Otherwise it either drops the action or, for the UI calls, signs in first and runs it
 * on success.
 */
using UnityEngine;

public class SocialController : MonoBehaviour
{
    void Awake()
    {
        // A second copy in a new scene destroys itself, so only the singleton instance survives
        // loads and runs Init.
        SocialController instance = Singleton<SocialController>.Instance;
        if (instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Init();
        }
    }
	// Use this for initialization
	void Start ()
	{
	}

	void OnApplicationPause (bool isPause)
	{
		if (!isPause) {
			// With reSignIn false, this re-authenticates only a user who is already signed in;
			// otherwise nothing happens.
			Authenticated (AuthenticateUser);
		}
	}

	void AuthenticateUser ()
	{
		AuthenticateUser (null);
	}

	void AuthenticateUser (System.Action onComplete)
	{
		if (Social.localUser != null) {
			Social.localUser.Authenticate ((bool b) => {
				// A failed sign-in is only logged, and onComplete runs only on success.
				if (!b) {
					Debug.LogError ("Failed to authenticate");
				} else if (onComplete != null) {
					onComplete ();
				}
			});
		}
	}

	void Init ()
	{}

	public void ReportLeaderBoardScores (string id, long value)
	{
		Authenticated (() => {
			Social.ReportScore (value, id, (bool success) => {
				Debug.Log ((success) ? "Reported score successfully" : "Failed to report score");
			});
		});
	}

	public void ReportAchievementCompleted (string id)
	{
		Authenticated (() => {
		    
			// Progress 100 marks the achievement fully completed.
			Social.ReportProgress (id, 100, (bool result) => {
			    if (result)
			    {
                    Debug.Log ("Report Achievement Success");
                }
			    else
			    {
                    Debug.LogError ("Report Achievement Failed");
			    }
			});
		});
	}

	public void ShowLeaderBoardUI ()
	{
		// Passing true makes a signed-out user sign in first, then the UI opens after success.
		Authenticated (Social.ShowLeaderboardUI, true);
	}

	public void ShowAchievementUI ()
	{
		Authenticated (Social.ShowAchievementsUI, true);
	}

	bool Authenticated (System.Action action)
	{
		return Authenticated (action, false);
	}

	/// <summary>
	/// The return value is the state at call time, so it is false even when a deferred sign-in
	/// later succeeds.
	/// </summary>
	bool Authenticated (System.Action action, bool reSignIn)
	{
		System.Action result = () => {
			if (action != null) {
				action ();
			}
		};

		if (Social.localUser.authenticated) {
			result ();
		} else if (reSignIn) {
			AuthenticateUser (result);
		}

		return Social.localUser.authenticated;
	}
}
