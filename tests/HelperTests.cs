/*
 * Checks the helper classes one at a time, outside any level: timers, the threaded processor,
 * sorting, the root solver, platform gating, panel switches, a counting tween, the recording
 * toggle, payment, random maps, achievements, user images and queued message boxes. When a
 * component's fields must be set before it wakes, it is added to an inactive object, set up and
 * then activated. Calls to the Java side are read back from AndroidJavaObject.Calls, and its
 * callbacks are driven through AndroidJavaProxy.Invoke. Engine steps frames, runs seconds of play
 * and broadcasts Unity messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.belranex.egame;
using com.belranex.egame.smspay;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	[Fact]
	public void IctTimersFireByTheirTypeAndPauseHoldsTheElapsedTime()
	{
		int once = 0, loop = 0, idle = 0, calls = 0, unscaled = 0;
		ICT[] timers = {
			new ICT(0.1f, () => once++, ICTType.Once, false), new ICT(0.1f, () => loop++, ICTType.Loop, false),
			new ICT(0.1f, () => idle++, ICTType.Idle, false), new ICT(0.1f, () => ++calls == 3, ICTType.Loop, false),
			new ICT(0.1f, () => unscaled++, ICTType.Once, true) };
		// With timeScale at 0, only the unscaled timer (last argument true) advances, and it fires
		// within ten frames.
		foreach (ICT t in timers) t.Start();
		Time.timeScale = 0f;
		for (int i = 0; i < 10; i++) { Engine.Step(); foreach (ICT t in timers) t.Invoke(); }
		Assert.Equal(new[] { 0, 0, 0, 0, 1 }, new[] { once, loop, idle, calls, unscaled });
		Time.timeScale = 1f;
		// Over fifty frames at normal speed the Once timer fires once and closes, and the Loop
		// timer fires every 0.1 s. The Idle timer fires once and is left disabled but not closed.
		// The Loop whose callback returns a bool stops when it returns true on the third call.
		for (int i = 0; i < 50; i++) { Engine.Step(); foreach (ICT t in timers) t.Invoke(); }
		Assert.True(once == 1 && timers[0].IsClosed);
		Assert.InRange(loop, 8, 10);
		Assert.True(idle == 1 && !timers[2].Enabled && !timers[2].IsClosed);
		Assert.True(calls == 3 && !timers[3].Enabled);

		ICT paused = new ICT(1f, () => once++, ICTType.Once, false);
		paused.Start();
		Engine.Run(0.5f);
		// Pause2 freezes Elapsed at 0.5 s through a second of play; after Resume2, another 0.3 s
		// makes it 0.8.
		paused.Pause2();
		Engine.Run(1f);
		Assert.Equal(0.5f, paused.Elapsed, 3);
		paused.Resume2();
		Engine.Run(0.3f);
		Assert.Equal(0.8f, paused.Elapsed, 3);
		// After plain Pause, the second that passes still lets the next Invoke fire the timer.
		paused.Pause();
		Engine.Run(1f);
		paused.Invoke();
		Assert.Equal(1, once);
		// Started again, the timer fires a second time when Invoke is called 0.3 s later.
		paused.Start();
		Engine.Run(0.3f);
		paused.Invoke();
		Assert.Equal(2, once);
	}

	[Fact]
	public void ThreadProcessorRunsEveryItemOnceAcrossItsSlices()
	{
		// Twenty-three items, with a null at index 5.
		List<string> items = Enumerable.Range(0, 23).Select(i => i == 5 ? null : "item" + i).ToList();
		List<string> done = new List<string>();
		// The lock guards done against adds from several threads at once; item7 throws on purpose.
		new ThreadProcessor<string>().Process(items, s =>
		{
			if (s == "item7") throw new InvalidOperationException("bad item");
			lock (done) done.Add(s);
		}, true);
		// Each non-null item except the one that throws is handled exactly once: the null is
		// skipped, and one failure does not stop the rest.
		Assert.Equal(items.Where(s => s != null && s != "item7").OrderBy(s => s), done.OrderBy(s => s));
	}

	[Fact]
	public void QuickSortsOrderValuesAndComponentsByName()
	{
		int[] numbers = { 5, 3, 9, 1, 5, 8, 2, 7 };
		// Both bounds are inclusive, so the last index passed is Length - 1; duplicates are kept.
		Utility.QuickSort(numbers, 0, numbers.Length - 1);
		Assert.Equal(new[] { 1, 2, 3, 5, 5, 7, 8, 9 }, numbers);
		Component[] nodes = new[] { "c", "a", "d", "b" }.Select(n => (Component)new GameObject(n).transform).ToArray();
		// Components are ordered by the names of their objects.
		Utility.QuickSortComponent(nodes, 0, nodes.Length - 1);
		Assert.Equal("abcd", string.Concat(nodes.Select(n => n.name)));
	}

	[Fact]
	public void QuadraticCountsAndFindsItsRoots()
	{
		float[] x = new float[2];
		// x² - 3x + 2 has two roots, written into x in rising order.
		Assert.Equal(2, Roots.Quadratic(1f, -3f, 2f, x));
		Assert.Equal(new[] { 1f, 2f }, x);
		// x² + 1 has no real root. x² - 4x + 4 has one double root at 2, and with a = 0 the linear
		// 2x - 6 = 0 gives 3.
		Assert.Equal(0, Roots.Quadratic(1f, 0f, 1f, x));
		Assert.Equal(1, Roots.Quadratic(1f, -4f, 4f, x));
		Assert.Equal(2f, x[0]);
		Assert.Equal(1, Roots.Quadratic(0f, 2f, -6f, x));
		Assert.Equal(3f, x[0]);
	}

	[Fact]
	public void PlatformsKeepOnlyObjectsOfThisBuildAndFixThem()
	{
		// The test build counts as Android and not iPhone, and an empty list matches nothing.
		Assert.True(Platforms.Is(Platform.iPhone, Platform.Android));
		Assert.False(Platforms.Is(Platform.iPhone) || Platforms.Is());
		GameObject ios = Gated("Ios", Platform.iPhone, false, false), notIos = Gated("NotIos", Platform.iPhone, true, false);
		GameObject web = Gated("Web", Platform.Web, false, true);
		// One frame after activation the iPhone-only object is switched off and its reversed twin
		// stays on. The web-only object with autoDestory set is destroyed, so Unity's comparison
		// makes it equal null.
		Engine.Step();
		Assert.True(!ios.activeSelf && notIos.activeSelf && web == null);

		GameObject go = new GameObject("Fixed");
		go.SetActive(false);
		PlatformsFixLocalPosition position = go.AddComponent<PlatformsFixLocalPosition>();
		position.platforms = new List<Platform> { Platform.ChinaTelecom };
		position.localPosition = new Vector3(1f, 2f, 3f);
		PlatformsFixLocalScale scale = go.AddComponent<PlatformsFixLocalScale>();
		scale.platforms = new List<Platform> { Platform.iPhone };
		scale.localScale = Vector3.zero;
		// Activation applies the position fix, whose listed platform matches this build; the
		// iPhone-only scale fix leaves the scale at one.
		go.SetActive(true);
		Assert.Equal(new Vector3(1f, 2f, 3f), go.transform.localPosition);
		Assert.Equal(Vector3.one, go.transform.localScale);
	}

	static GameObject Gated(string name, Platform platform, bool reverse, bool destroy)
	{
		GameObject go = new GameObject(name);
		// The object stays inactive while platforms, reverse and autoDestory are set, so the
		// component sees them when it activates.
		go.SetActive(false);
		Platforms p = go.AddComponent<Platforms>();
		p.platforms = new List<Platform> { platform };
		p.reverse = reverse;
		p.autoDestory = destroy;
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void PanelSwitcherFadesAndDropsFromPanelToPanel()
	{
		// While a switch runs, the switcher turns off the current UICamera, which blocks input,
		// and turns it back on when the switch ends.
		UICamera.current = new GameObject("Camera").AddComponent<UICamera>();
		GameObject a = new GameObject("A"), b = new GameObject("B");
		a.AddComponent<UIPanel>();
		b.AddComponent<UIPanel>().alpha = 0f;
		b.SetActive(false);
		int done = 0;
		// A fade ends within 1.6 s. The old panel finishes at alpha 0 and inactive, the new one at
		// alpha 1 and active, and the callback runs once.
		UIPanelSwitcher.AlphaSwitch(a, b, () => done++);
		Engine.Step();
		Assert.False(UICamera.current.enabled);
		Engine.Run(1.6f);
		Assert.True(done == 1 && UICamera.current.enabled && !a.activeSelf && b.activeSelf);
		Assert.Equal(0f, a.GetComponent<UIPanel>().alpha);
		Assert.Equal(1f, b.GetComponent<UIPanel>().alpha);

		// A drop ends within 0.6 s, with the shown panel at the origin and the hidden one 768
		// units down.
		UIPanelSwitcher.DropSwitch(b, a, () => done++);
		Engine.Run(0.6f);
		Assert.True(done == 2 && UICamera.current.enabled && !b.activeSelf && a.activeSelf);
		Assert.Equal(Vector3.zero, a.transform.localPosition);
		Assert.Equal(-768f, b.transform.localPosition.y);

		// Two panels fade out to one callback, which does not come again when one of them is shown
		// later; with no panel left to fade out, the target still shows.
		GameObject c = new GameObject("C");
		c.AddComponent<UIPanel>();
		UIPanelSwitcher.AlphaSwitch(new[] { a, c }, b, () => done++);
		Engine.Run(1.6f);
		Assert.True(done == 3 && b.activeSelf && !c.activeSelf);
		UIPanelSwitcher.AlphaSwitch(c, a, () => done++);
		Engine.Run(1.6f);
		Assert.True(done == 4 && a.activeSelf);
	}

	[Fact]
	public void TweenLongCountsUpOnItsLabel()
	{
		GameObject go = new GameObject("Number");
		UILabel label = go.AddComponent<UILabel>();
		// Halfway through the one-second tween the value lies strictly between its start and 1234;
		// at the end the label shows 1234 with group separators.
		TweenLong tween = TweenLong.Begin(go, 1f, 1234L);
		Engine.Run(0.5f);
		Assert.InRange(tween.value, 1L, 1233L);
		Engine.Run(0.6f);
		Assert.Equal(1234L.ToString("N0"), label.text);
		// A change of 4 at 10 a second takes no time: it is shown at once.
		TweenLong.Begin(go, 10, 1238);
		Assert.Equal(1238L.ToString("N0"), label.text);
	}

	[Fact]
	public void EveryplayToggleFollowsNothingOverEveryplayNone()
	{
		GameObject go = new GameObject("Everyplay");
		UIToggle toggle = go.AddComponent<UIToggle>();
		// Tapping the toggle flips its own value but leaves GameController.EnableEveryplay
		// unchanged, and the manager reports every support flag as false.
		go.AddComponent<EveryplayToogle>();
		Engine.Step();
		bool enabled = GameController.EnableEveryplay, shown = toggle.value;
		UICamera.Tap(go);
		EveryplayManager.StartRecording();
		EveryplayManager.Show();
		Assert.True(toggle.value != shown && GameController.EnableEveryplay == enabled);
		Assert.False(EveryplayManager.CanEnableEveryPlay || EveryplayManager.IsSupported || EveryplayManager.IsRecordingSupported);
	}

	[Fact]
	public void PayPluginPaysAtOnceInTestModeElseTheJavaSideAnswers()
	{
		GameObject go = new GameObject("Pay");
		go.SetActive(false);
		PayPlugin pay = go.AddComponent<PayPlugin>();
		// isTest is set while the object is inactive so that it is in place when the component
		// wakes. In test mode Pay reports success at once, so null failure and cancel handlers are
		// accepted.
		pay.isTest = true;
		go.SetActive(true);
		List<string> got = new List<string>();
		Action pay2 = () => PayPlugin.Pay("B", a => got.Add("paid " + a), (a, code, msg) => got.Add(a + code + msg), a => got.Add("cancel " + a));
		PayPlugin.Pay("A", a => got.Add("paid " + a), null, null);
		Assert.Equal(new[] { "paid A" }, got);

		pay.isTest = false;
		// Outside test mode Pay calls the Java pay method with the ID, and the answers come back
		// through the proxy.
		pay2();
		Assert.Equal("com.belranex.unity.egame.smspay.offline.PayPlugin.pay(B)", AndroidJavaObject.Calls.Last());
		AndroidJavaProxy java = AndroidJavaObject.Proxies.Last();
		java.Invoke("onPayFailed", new object[] { "B", -104 });
		java.Invoke("onPayCancel", new object[] { "B" });
		java.Invoke("onPaySuccess", new object[] { "B" });
		// Answers from the Java side are held until the next frame, then delivered in the order
		// they arrived. The failure handler receives the ID, the code and ErrMsg's text for that
		// code.
		Assert.Single(got);
		Engine.Step();
		Assert.Equal(new[] { "paid A", "B-104" + ErrMsg.Get(-104), "cancel B", "paid B" }, got);
		// Pausing the application forwards OnPause to the Java side.
		Engine.Broadcast("OnApplicationPause", true);
		Assert.EndsWith("PayPlugin.OnPause()", AndroidJavaObject.Calls.Last());
	}

	[Fact]
	public void ToolsAskTheJavaSideForMoreGamesAndExitOnEscape()
	{
		GameObject link = new GameObject("MoreGames");
		link.AddComponent<BelranexLink>();
		// Tapping the link asks the Java side for MoreGames.
		UICamera.Tap(link);
		Assert.Equal("com.belranex.unity.egame.Tools.MoreGames()", AndroidJavaObject.Calls.Last());
		UIController ui = UIController.Instance;
		Engine.Step();
		// Once the UI controller is up and a frame has run, releasing Escape asks the Java side to
		// exit.
		Input.ReleaseKey(KeyCode.Escape);
		Assert.Equal("com.belranex.unity.egame.Tools.Exit()", AndroidJavaObject.Calls.Last());
	}

	[Fact]
	public void RandomGameMapNeverPicksTheLastMap()
	{
		HashSet<GameMap> maps = new HashSet<GameMap>();
		// Over 300 draws the set must cover every GameMap except the last, and hold nothing else.
		for (int i = 0; i < 300; i++) maps.Add(GameController.RandomGameMap());
		Assert.Equal(Enum.GetValues(typeof(GameMap)).Cast<GameMap>().SkipLast(1), maps.OrderBy(m => m));
	}

	[Fact]
	public void SocialControllerReportsACompletedAchievementOnceSignedIn()
	{
		SocialController social = Singleton<SocialController>.Instance;
		// Reporting needs the local user signed in; a completed achievement is sent as 100
		// percent.
		Social.localUser.Authenticate(null);
		social.ReportAchievementCompleted("first-kill");
		Assert.Equal(new KeyValuePair<string, double>("first-kill", 100), Social.Achievements.Last());
	}

	[Fact]
	public void UserImagesShowTheFirstPictureAvailableAndClicksSkipMissingOnes()
	{
		GameObject[] images = { UserImage(), UserImage() };
		PlayerDetails.ImageIdx = 0;
		// Only GameCenter gets a texture, so Facebook has nothing to show.
		foreach (GameObject go in images) go.transform.FindChild("GameCenter").GetComponent<UITexture>().mainTexture = new Texture();
		UIUserImage.RefreshAll();
		// Both images follow the shared PlayerDetails.ImageIdx, so Shown gives a single name when
		// they agree.
		Assert.Equal("GameCenter", Shown(images));
		// Two taps reach the Default sprite. The next tap, on the other image, skips the missing
		// Facebook picture and stops at index 1, GameCenter.
		UICamera.Tap(images[0]);
		UICamera.Tap(images[0]);
		Assert.Equal("Default", Shown(images));
		UICamera.Tap(images[1]);
		Assert.True(PlayerDetails.ImageIdx == 1 && Shown(images) == "GameCenter");
	}

	static GameObject UserImage()
	{
		GameObject go = new GameObject("UserImage");
		foreach (string name in new[] { "Facebook", "GameCenter" }) new GameObject(name).AddComponent<UITexture>().transform.parent = go.transform;
		new GameObject("Default").AddComponent<UISprite>().transform.parent = go.transform;
		go.AddComponent<UIUserImage>();
		return go;
	}

	static string Shown(GameObject[] images)
	{
		// Single throws unless exactly one widget per image is enabled; Distinct merges equal
		// names across the images.
		return string.Join(",", images.Select(go => go.GetComponentsInChildren<UIWidget>().Single(w => w.enabled).name).Distinct());
	}

	[Fact]
	public void NotEnoughMessagesAskInTurnAndReportTheAnswer()
	{
		UIController ui = UIController.Instance;
		Engine.Step();
		List<UIMessage.ConformEnum> got = new List<UIMessage.ConformEnum>();
		// The three messages queue and are shown one at a time, each about a second after the
		// previous one closes.
		UIMessage.ShowNotEnoughCoins(got.Add);
		UIMessage.ShowNotEnoughDiamons(got.Add);
		UIMessage.ShowNotEnoughCoinsAndDiamons(got.Add);
		foreach (string key in new[] { "NotEnoughCoins", "NotEnoughDiamons", "NotEnoughCoinsAndDiamons" })
		{
			Engine.Run(1.1f);
			Assert.Equal(Localization.Get(key), Text("Message/Conform/Label"));
			Assert.Equal(Localization.Get("Yes"), Text("Message/Conform/OK/Label"));
			// The second message is cancelled and the others confirmed, and each handler receives
			// its own answer.
			Tap(got.Count == 1 ? "Message/Conform/Cancel" : "Message/Conform/OK", 0);
		}
		Assert.Equal(new[] { UIMessage.ConformEnum.OK, UIMessage.ConformEnum.Cancel, UIMessage.ConformEnum.OK }, got);
		// Half a second after the last answer the box has closed.
		Engine.Run(0.6f);
		Assert.False(Find("Message/Conform").activeSelf);
	}

	[Fact]
	public void FirstPayDropsItsMessageUntilPaid()
	{
		UIController ui = UIController.Instance;
		Engine.Step();
		SaleAddition.IsPaid = false;
		// While unpaid, the first-pay note drops down and goes away after about two seconds; once
		// paid, nothing drops.
		SaleAddition.FirstPay();
		Assert.Equal(Localization.Get("Sale-FirstPay"), Shown("Message/DropDown/Label"));
		Engine.Run(2.1f);
		Assert.False(Find("Message/DropDown").activeSelf);
		SaleAddition.IsPaid = true;
		SaleAddition.FirstPay();
		Assert.False(Find("Message/DropDown").activeSelf);
	}
}

