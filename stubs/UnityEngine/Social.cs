// Stand-in for Unity's Social API: a local user that signs in; scores and achievements are recorded and logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static readonly List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();
		public static readonly List<KeyValuePair<string, double>> Achievements = new List<KeyValuePair<string, double>>();
		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log(string.Format("[Social] ReportScore {0} {1}", board, score));
			Scores.Add(new KeyValuePair<string, long>(board, score));
			if (callback != null) callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log(string.Format("[Social] ReportProgress {0} {1}", achievementID, progress));
			Achievements.Add(new KeyValuePair<string, double>(achievementID, progress));
			if (callback != null) callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("[Social] ShowLeaderboardUI");
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("[Social] ShowAchievementsUI");
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			/// <summary>
			/// Signs in at once and always reports success, unlike Unity, whose active social
			/// platform may fail or call back later.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("[Social] Authenticate");
				authenticated = true;
				if (callback != null) callback(true);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}
