/*
 * Drives the game's menus through the GameTest helpers (Boot, Tap, Find, Text) and checks what
 * each screen shows and saves: startup, the tutorial setting and its run, the chapter map and
 * briefing, the locked Infinity alert, mute and the message queues. A restart is Engine.Reset
 * followed by Boot, with OnApplicationQuit broadcast first where the saved file is read. One test
 * drives MonoStateMachine directly with small counting states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanbenex;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Each test starts from a new save with the tutorial off, so Boot lands on the main menu;
	/// tests that need the tutorial turn the flag back on before booting.
	/// </summary>
	public MenuTests()
	{
		NewSave();
		GameController.ShowToturial = false;
	}

	[Fact]
	public void StartLogsTheSessionSkipsLoginAndShowsTheMainMenuWithThePlayerBar()
	{
		Assert.Contains("[Flurry] Start Session", Log(Boot));
		Assert.IsType<MainMenuUIState>(Screen);
		// Login is passed through rather than skipped entirely, so it stays recorded as the main
		// menu's previous state while its panel is hidden.
		Assert.IsType<LoginUIState>(Screen.previousState);
		Assert.False(Find("Login").activeSelf);
		// Coins and diamonds use the N0 format, which groups thousands, while the level is shown
		// unformatted.
		Assert.Equal(GameController.PlayerCash.ToString("N0"), Text("PlayerBar/Coins"));
		Assert.Equal(GameController.PlayerDiamond.ToString("N0"), Text("PlayerBar/Diamonds"));
		Assert.Equal(GameController.PlayerLevel.ToString(), Text("PlayerBar/Level"));
	}

	[Fact]
	public void TutorialTurnedOffInTheSettingsIsSavedAndStillOffAfterARestart()
	{
		GameController.ShowToturial = true;
		Boot();
		Tap("MainMenu/Settings");
		Tap("Settings/Tutorial");
		Tap("Settings/Close");
		Assert.False(GameController.ShowToturial || Find("Settings").activeSelf);
		// Quitting is what writes the save; CopySave then lets xDataPrefs read the file as
		// written, before the restart.
		Engine.Broadcast("OnApplicationQuit", null);
		CopySave();
		Assert.False(xDataPrefs.Get<bool>("UserDocument", "ShowToturial", true));
		Engine.Reset();
		Boot();
		Tap("MainMenu/Settings");
		// The toggle is checked when the tutorial is off, which is why its Off child is the
		// visible one.
		Assert.True(Find("Settings/Tutorial").GetComponent<UIToggle>().value);
		Assert.True(Find("Settings/Tutorial/Off").activeSelf && !Find("Settings/Tutorial/On").activeSelf);
	}

	[Fact]
	public void TutorialPlaysUnderItsOwnHudWhichHidesAtItsVictoryForTheResults()
	{
		GameController.ShowToturial = true;
		Boot();
		Tap("MainMenu/SinglePlayer", 0.5f);
		GameObject hud = UnityEngine.Object.FindObjectOfType<TotorialGamingUIState>().gameObject;
		// The tutorial HUD's C4 counter mirrors the stock of item Xhp02.
		Assert.Equal(Stock("Xhp02").ToString(), hud.transform.Find("C4/Stock").GetComponent<UILabel>().text);
		// Within five seconds the tutorial level reaches victory, after which its HUD hides, the
		// results screen takes over and the tutorial flag is cleared.
		Engine.Run(5f);
		Assert.False(hud.activeSelf);
		Assert.IsType<GameOverUIState>(Screen);
		Assert.False(GameController.ShowToturial);
	}

	[Fact]
	public void SinglePlayerListsTheChapterOpensTheUnlockedBriefingAndGoesOnToTheGuns()
	{
		Boot();
		Tap("MainMenu/SinglePlayer");
		Assert.IsType<MapUIState>(Screen);
		// Rows are named after their UnLockIndex padded to three digits, so the map with index 1
		// is found at Table/001.
		GameMapModel[] maps = GameMapDataBase.Instance.chapterMaps["Chapter1"].OrderBy(m => m.UnLockIndex).ToArray();
		Func<GameMapModel, string> item = m => string.Format("Map/NormalMode/Chapter1/Table/{0:d3}", m.UnLockIndex);
		Assert.Equal(maps.Select(m => Localization.Get(m.ID)), maps.Select(m => Text(item(m) + "/Name")));
		// Only the first map in unlock order shows its Open label; every later one has alpha 0.
		Assert.Equal(maps.Select((m, i) => i == 0 ? 1f : 0f), maps.Select(m => Find(item(m) + "/Open").GetComponent<UILabel>().alpha));

		// A locked map ignores the tap, so the map screen stays.
		Tap(item(maps[1]));
		Assert.IsType<MapUIState>(Screen);
		Tap(item(maps[0]));
		Assert.IsType<MissionUIState>(Screen);
		Assert.Equal(Localization.Get(maps[0].ID), Text("Mission/Info/Name"));
		Assert.Equal(maps[0].VictoryDescription, Text("Mission/Info/Victory"));
		Assert.Equal(maps[0].LoseDescription, Text("Mission/Info/Lose"));
		Assert.Equal(maps[0].Reward.ToString(), Text("Mission/Info/Reward"));
		Tap("Mission/Back");
		Assert.IsType<MapUIState>(Screen);
		Assert.False(Find("Mission").activeSelf);

		// Reopening the briefing and continuing hides both the map and mission panels on the way
		// to gun selection.
		Tap(item(maps[0]));
		Tap("Mission/Continue");
		Assert.IsType<SelectGunsUIState>(Screen);
		Assert.False(Find("Map").activeSelf || Find("Mission").activeSelf);
	}

	[Fact]
	public void InfinityWhileLockedAlertsItsTextAndOkClosesItOnceShown()
	{
		GameController.InfinityModeUnlocked = false;
		Boot();
		// With Infinity locked, its button raises an alert and the main menu stays.
		Tap("MainMenu/Infinity", 0.2f);
		Assert.IsType<MainMenuUIState>(Screen);
		Assert.Equal(Localization.Get("msg-infinitymode-locked"), Text("Message/Alert/Label"));
		// While the alert fades in, the UI camera takes no input.
		Tap("Message/Alert/OK", 0.5f);
		Assert.True(Find("Message/Alert").activeSelf);
		Tap("Message/Alert/OK");
		Assert.False(Find("Message/Alert").activeSelf);
	}

	[Fact]
	public void MuteSilencesSoundAndMusicAndIsShownOnTheNextVisit()
	{
		Boot();
		Assert.Equal(0f, Find("MainMenu/Mute/Muted").GetComponent<UILabel>().alpha);
		Tap("MainMenu/Mute");
		Assert.Equal(0f, NGUITools.soundVolume);
		Assert.Equal(0f, GameObject.Find("BGM Source").GetComponent<AudioSource>().volume);
		// Mute must come back from the save: the toggle is on, the Muted label shows and
		// background music starts silent.
		Engine.Reset();
		Boot();
		Assert.True(Find("MainMenu/Mute").GetComponent<UIToggle>().value);
		Assert.Equal(1f, Find("MainMenu/Mute/Muted").GetComponent<UILabel>().alpha);
		Assert.Equal(0f, GameObject.Find("BGM Source").GetComponent<AudioSource>().volume);
	}

	/// <summary>
	/// Counts begin calls so a test can tell a fresh start from a resumed state; update does
	/// nothing, so no frame work interferes.
	/// </summary>
	class Counted : MonoState<object>
	{
		public int begins;
		public override void begin() { base.begin(); begins++; }
		public override void update(float deltaTime) { }
	}
	/// <summary>
	/// Separate subclasses are needed because the machine looks states up by exact type:
	/// changeState&lt;Counted&gt; throws KeyNotFoundException even though every state derives from
	/// it.
	/// </summary>
	class First : Counted { }
	class Second : Counted { }
	class Third : Counted { }

	[Fact]
	public void StateMachineKeepsAnUnendedPreviousStateAndEndsItOnTheNextFullChange()
	{
		GameObject go = new GameObject("States");
		First a = go.AddComponent<First>();
		Second b = go.AddComponent<Second>();
		Third c = go.AddComponent<Third>();
		MonoStateMachine<object> machine = new MonoStateMachine<object>(null, a);
		machine.addState(b);
		machine.addState(c);
		Assert.Same(a, machine.changeState<First>());
		Assert.Equal(1, a.begins);

		// Passing false keeps the current state active beside the new one and records it as the
		// new one's previous state.
		machine.changeState<Second>(false);
		Assert.True(a.isActived && b.isActived);
		Assert.Same(a, b.previousState);
		// Going back deactivates Second but does not begin First again, so its count stays 1.
		Assert.Same(a, machine.changeToPreviousState());
		Assert.True(a.begins == 1 && !b.isActived);

		machine.changeState<Second>(false);
		// A full change ends everything active, including First left over from the partial change,
		// leaving only Third.
		machine.changeState<Third>();
		Assert.Equal(new object[] { c }, machine.activedState);
		Assert.Throws<KeyNotFoundException>(() => machine.changeState<Counted>());
	}

	[Fact]
	public void MessagesWaitInTheirQueueAndShowOneAtATime()
	{
		Boot();
		List<string> closed = new List<string>();
		// Alerts and drop-down messages queue separately, so the first of each shows at once and
		// the second waits; each alert's callback runs when its OK is tapped.
		UIMessage.ShowAlert("first", () => closed.Add("first"));
		UIMessage.ShowAlert("second", () => closed.Add("second"));
		UIMessage.ShowDropDownMessage("drop 1");
		UIMessage.ShowDropDownMessage("drop 2");
		Engine.Run(1f);
		Assert.Equal("first", Text("Message/Alert/Label"));
		Assert.Equal("drop 1", Text("Message/DropDown/Label"));

		Tap("Message/Alert/OK");
		Assert.Equal("second", Text("Message/Alert/Label"));
		Assert.Equal(new[] { "first" }, closed);
		// The second drop-down appears once the first has had its time on screen, independent of
		// the alerts.
		Engine.Run(1.5f);
		Assert.Equal("drop 2", Text("Message/DropDown/Label"));
		Tap("Message/Alert/OK");
		Assert.Equal(new[] { "first", "second" }, closed);
		Assert.False(Find("Message/Alert").activeSelf);

		// An alert that its predecessor's callback queues is shown in turn.
		UIMessage.ShowAlert("third", () => UIMessage.ShowAlert("fourth"));
		Engine.Run(1f);
		Tap("Message/Alert/OK");
		Assert.Equal("fourth", Shown("Message/Alert/Label"));
	}
}
