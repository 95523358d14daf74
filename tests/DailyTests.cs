/*
 * Tests of the daily challenge, daily rewards, stamina, Android notifications, settings, social
 * and rate-prompt features, each run against a fresh save. Tests that need network time wrap their
 * work in a TimeServer, which points the game at a loopback HTTP server whose Date header carries
 * the chosen time. Disposing the server clears that setting and runs NetworkTime again, so the
 * game is left without network time. Game settings are static and shared between tests, so tests
 * that change them put them back before they end.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class DailyTests : GameTest
{
	public DailyTests()
	{
		NewSave();
	}

	/// <summary>
	/// Fixed UTC time of day, 18:30, for the time server. It leaves about five and a half hours
	/// before the next UTC day, which the remaining-time label check depends on.
	/// </summary>
	static readonly DateTime Day = new DateTime(2024, 5, 10, 18, 30, 0, DateTimeKind.Utc);

	// A time server on a free local port: every request gets Now in its Date header.
	sealed class TimeServer : IDisposable
	{
		/// <summary>
		/// Port 0 lets the system pick a free port; the constructor reads the chosen port back from
		/// LocalEndpoint.
		/// </summary>
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		/// <summary>
		/// Public and read by the server thread on every request, so a test can move the day
		/// forward by assigning it and then running NetworkTime.
		/// </summary>
		public DateTime Now;

		public TimeServer(DateTime now)
		{
			Now = now;
			listener.Start();
			// Points the game at this server. It must be set before Boot or NetworkTime.Run, which
			// send the request.
			Environment.SetEnvironmentVariable("GAME_TIME_URL", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
			// A background thread, so a server that is never disposed does not keep the test
			// process alive.
			new Thread(() =>
			{
				try
				{
					// Serves one connection at a time until Stop makes AcceptTcpClient throw; the
					// empty catch then ends the thread.
					while (true)
						using (TcpClient client = listener.AcceptTcpClient())
						using (NetworkStream stream = client.GetStream())
						{
							// Reads the request once and ignores it; every request gets the same
							// reply.
							stream.Read(new byte[4096], 0, 4096);
							// The "r" format writes the RFC 1123 form that HTTP Date headers use.
							// Content-Length 0 and Connection close let the client finish without
							// waiting for a body.
							byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + Now.ToString("r") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
							stream.Write(reply, 0, reply.Length);
						}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			listener.Stop();
			Environment.SetEnvironmentVariable("GAME_TIME_URL", null);
			// With the URL cleared, this run leaves the game without network time. The end of the
			// first test checks for exactly that state.
			NetworkTime.Run();
		}
	}

	static string Calls(string method)
	{
		// Joins the recorded Android calls whose text contains the method name, so Assert.Contains
		// can search one string.
		return string.Join("\n", AndroidJavaObject.Calls.Where(c => c.Contains(method)));
	}

	[Fact]
	public void DailyPanelsGiveTheDaysRewardOncePerNetworkDay()
	{
		const string panel = "Daily/";
		using (TimeServer server = new TimeServer(Day))
		{
			Boot();
			Assert.True(Find("Daily").activeInHierarchy);
			uint cash = GameController.PlayerCash;
			Tap(panel + "btnReceive", Engine.FrameTime);
			Assert.Equal(cash + 100, GameController.PlayerCash);
			Assert.True(Find(panel + "Days/Day1/SpriteReceived").activeSelf && !Find(panel + "Days/Day2/SpriteReceived").activeSelf);
			Assert.Equal(Localization.Get("DC-btnAlreadyReceived"), Text(panel + "btnReceive/Label"));
			// 18:30 leaves 5 h 30 min before the next day; a few seconds have passed, so the label
			// shows 05:29:5x.
			Assert.Contains("05:29:5", Text(panel + "labRemainTime"));
			Engine.Run(1f);
			Assert.False(Find("Daily").activeSelf);
			// The challenge panel has closed; the day's rewards on the main menu are still there.
			Tap("MainMenu/Rewards/btnReceive", 0);
			Assert.True(GameController.PlayerCash == cash + 200 && xDataPrefs.Get<int>("DailyRewards", "ReceiveDays") == 1);
			// A second claim on the same day gives nothing.
			Find("MainMenu/Rewards").GetComponent<DailyRewards>().OnReceive(null);
			Assert.True(GameController.PlayerCash == cash + 200 && xDataPrefs.Get<int>("DailyRewards", "ReceiveDays") == 1);

			// The next day, past day six: day seven gives diamonds and its item.
			server.Now = Day.AddDays(1);
			NetworkTime.Run();
			// A streak of six days, so the next claim is day seven.
			xDataPrefs.Set("DailyChallenge", "ReceiveDays", 6);
			uint diamonds = GameController.PlayerDiamond;
			ItemModel item = ItemsDataBase.Instance.GetItem("Xhp07");
			int stock = item.ItemsStock;
			NGUITools.SetActive(Find("Daily"), true);
			Tap(panel + "btnReceive", 0);
			Assert.True(GameController.PlayerDiamond == diamonds + 10 && item.ItemsStock == stock + 1);
			Assert.True(Find(panel + "Days/Day7/SpriteReceived").activeSelf);
		}

		// Without network time the button asks for a connection and a claim does nothing.
		Find("Daily").SetActive(false);
		Find("Daily").SetActive(true);
		Assert.Equal(Localization.Get("DC-btnNeedNetworkConnection"), Text(panel + "btnReceive/Label"));
		Find("Daily").GetComponent<DailyChallenge>().OnReceive();
		// Still seven: the claim without network time did not move the streak.
		Assert.Equal(7, xDataPrefs.Get<int>("DailyChallenge", "ReceiveDays"));
	}

	/// <summary>
	/// One day away keeps a three-day streak. Two days away resets it to 0, and a full seven-day
	/// streak also starts over at 0.
	/// </summary>
	[Theory]
	[InlineData(1, 3, 3)]
	[InlineData(2, 3, 0)]
	[InlineData(1, 7, 0)]
	public void StreakBreaksAfterTwoDaysAwayAndRestartsAfterSeven(int daysAway, int days, int daysAfter)
	{
		using (new TimeServer(Day))
		{
			// Both time keys and both count keys are set, so the game reads one consistent earlier
			// state when it boots.
			foreach (string key in new[] { "ReceiveTime", "TodayTime" }) xDataPrefs.Set("DailyChallenge", key, Day.AddDays(-daysAway));
			foreach (string key in new[] { "ReceiveDays", "TodayCount" }) xDataPrefs.Set("DailyChallenge", key, days);
			Boot();
			Assert.Equal(daysAfter, xDataPrefs.Get<int>("DailyChallenge", "ReceiveDays"));
		}
	}

	[Fact]
	public void StaminaIsSpentRecoveredWhileAwayAndRefilledWithDiamonds()
	{
		using (new TimeServer(Day))
		{
			Boot();
			StaminaManager stamina = StaminaManager.Instance;
			Assert.True(stamina.UseStamina(3) && stamina.Stamina == 7);
			AndroidJavaObject.Calls.Clear();
			// Pausing the app schedules the full-stamina and daily-challenge notifications; the
			// Calls list was cleared just before so that only these are seen.
			Engine.Broadcast("OnApplicationPause", true);
			Assert.Contains(Localization.Get("msg-push-engery-full"), Calls("showNotification"));
			Assert.Contains(Localization.Get("msg-notification-daily-challenge"), Calls("showNotification"));

			// Away for 45 minutes: two points back and 5 minutes into the next.
			xDataPrefs.Set("UserDocument", "StaminaStartRecoveryTime", DateTime.UtcNow.AddMinutes(-45).Ticks);
			Engine.Broadcast("OnApplicationPause", false);
			Assert.NotEmpty(Calls("clearAllNotifications"));
			Assert.Equal(9, stamina.Stamina);
			Assert.InRange(stamina.SecondsLeft, 899f, 900f);

			// Grants exactly the price first, so the purchase can always be afforded; the check
			// then expects 180 diamonds spent.
			GameController.PlusOrMinusPlayerDiamond(StaminaManager.STAMINE_DIAMOND_PRICE);
			uint diamonds = GameController.PlayerDiamond;
			stamina.ShowPurchaseStamina(null);
			UIMessage.Instance.OnConform();
			Assert.True(stamina.Stamina == 10 && GameController.PlayerDiamond == diamonds - 180);
		}
	}

	/// <summary>
	/// 3000 s from 4 gives two points (2400 s), and 600 s into the next leaves 600 s. 36000 s from
	/// 8 reaches the cap of 10, and the timer shows a full 1200 s.
	/// </summary>
	[Theory]
	[InlineData(4, 3000, 6, 600)]
	[InlineData(8, 36000, 10, 1200)]
	public void StaminaGainsAPointEveryTwentyMinutesUpToFull(int before, int secondsAway, int after, int secondsLeft)
	{
		xDataPrefs.Set("UserDocument", "Stamina", before);
		xDataPrefs.Set("UserDocument", "StaminaStartRecoveryTime", DateTime.UtcNow.AddSeconds(-secondsAway).Ticks);
		StaminaManager stamina = StaminaManager.Instance;
		Assert.Equal(after, stamina.Stamina);
		Assert.InRange(stamina.SecondsLeft, secondsLeft - 1, secondsLeft);
		// Moves the recovery start back a full period, so one Step should add a point, capped at
		// 10.
		stamina.StaminaStartingRecoveryTime = DateTime.UtcNow.AddSeconds(-1200);
		Engine.Step();
		Assert.Equal(Math.Min(after + 1, 10), stamina.Stamina);
	}

	[Fact]
	public void AndroidNotificationsGoAsEpochMillisecondsWithIdsThatRestartOnClear()
	{
		NotifactionAndroid device = new NotifactionAndroid();
		// Clears first so the notification ids start at 0.
		device.CleanNotification();
		AndroidJavaObject.Calls.Clear();
		// One second after the Unix epoch goes out as 1000 ms, which shows times are sent as epoch
		// milliseconds.
		device.NotificationMessage("a", new DateTime(1970, 1, 1, 0, 0, 1, DateTimeKind.Utc), false);
		device.NotificationMessage("b", new DateTime(2024, 5, 10, 0, 0, 0, DateTimeKind.Utc), true);
		Assert.EndsWith("showNotification(0, a, 1000)", AndroidJavaObject.Calls[0]);
		Assert.EndsWith("showNotification(1, b, 1715299200000)", AndroidJavaObject.Calls[1]);
		Assert.Equal(2, PlayerPrefs.GetInt("NotificationID", 0));
		device.CleanNotification();
		// A default of 5 tells apart a counter reset to 0 from a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("NotificationID", 5));
	}

	[Fact]
	public void SettingsControlsChangeAndKeepTheirValues()
	{
		Boot();
		Tap("MainMenu/Settings");
		Tap("Settings/Quality", Engine.FrameTime);
		Assert.Equal(2, GameController.Quality);
		Tap("Settings/QualityToggles/Low", 0);
		Assert.Equal(Localization.Get("msg-android-set-quality-restart-game"), UIMessage.Instance.ConformLabel.text);
		// Cancelling the restart prompt keeps quality 2 and turns the Low toggle back off.
		Answer(false);
		Assert.True(GameController.Quality == 2 && !Find("Settings/QualityToggles/Low").GetComponent<UIToggle>().value);

		bool everyplay = GameController.EnableEveryplay;
		float aim = GameController.AimSensitivity;
		string name = GameController.PlayerName;
		Find("Settings/Aim").GetComponent<UISlider>().value = 0.75f;
		Tap("Settings/Everyplay", 0);
		Find("Settings/Name").GetComponent<UIInput>().value = "Ann";
		// The empty name that follows does not replace the saved "Ann".
		Find("Settings/Name").GetComponent<UIInput>().value = "";
		Tap("Settings/Picture", 0);
		// The slider is stored inverted: 0.75 becomes 0.25.
		Assert.Equal(0.25f, xDataPrefs.Get<float>("UserDocument", "AimSensitivity"), 3);
		// The Everyplay tap leaves the setting unchanged.
		Assert.Equal(everyplay, GameController.EnableEveryplay);
		Assert.Equal("Ann", xDataPrefs.Get<string>("UserDocument", "PlayerName"));
		Assert.True(PlayerDetails.ImageIdx == 2 && Find("Settings/Picture/Default").GetComponent<UISprite>().enabled);

		// OK takes the new quality and quits; no frame runs after that.
		Tap("Settings/QualityToggles/Medium", 0);
		Answer();
		Assert.True(Application.isQuitting && xDataPrefs.Get<int>("UserDocument", "Quality") == 1);
		// The settings are static: the other tests get them back as they were.
		GameController.AimSensitivity = aim;
		GameController.PlayerName = name;
	}

	[Fact]
	public void SocialButtonsSignInAndOpenTheirViewsAndALevelUpReportsTheScore()
	{
		Boot();
		Tap("MainMenu/Settings");
		// The exact experience needed to reach the next level. It is added back as a negative at
		// the end so the shared level is restored.
		int exp = (int)(GameController.LevelExp(GameController.PlayerLevel + 1) - GameController.PlayerExp);
		string log = Log(() =>
		{
			Tap("Settings/Leaderboard", 0);
			Tap("Settings/Achievements", 0);
			GameController.PlusPlayerExp(exp);
		});
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("[Social] ShowLeaderboardUI", log);
		Assert.Contains("[Social] ShowAchievementsUI", log);
		// After the level up, the last reported score is the new player level.
		Assert.Equal(new System.Collections.Generic.KeyValuePair<string, long>("YOUR_LEADERBOARD_ID", GameController.PlayerLevel), Social.Scores.Last());
		GameController.PlusPlayerExp(-exp);
	}

	[Fact]
	public void RatePromptOfTheShippedViewAsksOnItsMinthLaunchAndRatingEndsIt()
	{
		Boot();
		// Each launch quits, copies the save and reboots, so the launch count builds up until the
		// Min-th launch.
		for (int launch = 1; launch < Reviews.Singleton.Min; launch++)
		{
			Reviews.Run();
			Assert.False(UIMessage.Instance.Conform.activeSelf);
			Engine.Broadcast("OnApplicationQuit", null);
			CopySave();
			Engine.Reset();
			Boot();
		}
		Reviews.Run();
		Assert.Equal(Localization.Get("RateThisGame"), UIMessage.Instance.ConformLabel.text);
		Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=" + Reviews.Singleton.BundleIdentifier, Log(UIMessage.Instance.OnConform));
		Engine.Run(1f);
		// Once the player has rated, later runs never prompt again.
		for (int i = 0; i < 10; i++) Reviews.Run();
		Assert.False(UIMessage.Instance.Conform.activeSelf);
	}

	[Fact]
	public void RatePromptLaterAsksAfterTheSetDaysAndAOneOffCancelNeverAgain()
	{
		Boot();
		// A flag of -1 with a time one day short of the set days: no prompt yet.
		xDataPrefs.Set("Reviews", "flag", -1);
		xDataPrefs.Set("Reviews", "time", DateTime.Now.AddDays(1 - Reviews.Singleton.Days).ToString());
		Reviews.Run();
		Assert.False(UIMessage.Instance.Conform.activeSelf);
		xDataPrefs.Set("Reviews", "time", DateTime.Now.AddDays(-Reviews.Singleton.Days).ToString());
		Reviews.Run();
		Assert.True(UIMessage.Instance.Conform.activeSelf);
		Answer(false);
		for (int i = 0; i < 10; i++) Reviews.Run();
		Assert.False(UIMessage.Instance.Conform.activeSelf);
		// Cancelling a prompt sets the flag to 1, and no prompt follows after that.
		Assert.Equal(1, xDataPrefs.Get<int>("Reviews", "flag"));
	}
}
