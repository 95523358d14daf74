/*
 * Checks that player values survive a save to disk and that a version-1 save is carried into the
 * current store exactly once.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
	[Fact]
	public void ProfileIsReadBackFromDiskAfterRestart()
	{
		new GameObject("Initialize").AddComponent<Initialize>();
		GameController.PlusOrMinusPlayerCash(50);
		GameController.PlusOrMinusPlayerDiamond(-3);
		GameController.PlusPlayerExp(150);
		Engine.Broadcast("OnApplicationQuit", null);

		CopySave();

		// Stored numbers are shifted right by 8 bits before comparing, so only their upper bits
		// hold the amount.
		Assert.Equal(GameController.PlayerCash, (uint)(xDataPrefs.Get<ulong>("UserDocument", "PlayerCash", 0UL) >> 8));
		Assert.Equal(GameController.PlayerDiamond, (uint)(xDataPrefs.Get<ulong>("UserDocument", "PlayerDiamond", 0UL) >> 8));
		uint exp = (uint)(xDataPrefs.Get<ulong>("UserDocument", "PlayerExp", 0UL) >> 8);
		Assert.Equal(GameController.PlayerExp, exp);
		// The saved experience must fall within the current level's band, from LevelExp(level) up
		// to one below LevelExp(level + 1).
		Assert.InRange(exp, GameController.LevelExp(GameController.PlayerLevel), GameController.LevelExp(GameController.PlayerLevel + 1) - 1);
	}

	[Fact]
	public void VersionOneSaveIsMigratedOnce()
	{
		string dir = NewSave();
		string v1 = Path.Combine(dir, "xDataPrefs1_UserDocument.json");
		// Each version-1 entry is stored as a pair of type name and value text.
		File.WriteAllText(v1, "{\"PlayerName\":[\"String\",\"Old\"],\"PlayerCash\":[\"UInt64\",\"51201\"]}");
		File.WriteAllText(Path.Combine(dir, "xDataPrefs1_Items.json"), "{\"Xhp02\":[\"Int32\",\"3\"]}");

		UpgradeFrom1To2.UpgradeToVersion2();

		Assert.Equal("Old", xDataPrefs.Get<string>("UserDocument", "PlayerName", null));
		Assert.Equal(51201UL, xDataPrefs.Get<ulong>("UserDocument", "PlayerCash", 0UL));
		// A diamond value is present after migration although the version-1 file had none.
		Assert.Equal(2561UL, xDataPrefs.Get<ulong>("UserDocument", "PlayerDiamond", 0UL));
		Assert.Equal(3, xDataPrefs.Get<int>("Items", "Xhp02", 0));
		Assert.False(xDataPrefs2.IsExists);

		// A second run over a changed version-1 file leaves the migrated name as it was, so
		// migration happens only once.
		File.WriteAllText(v1, "{\"PlayerName\":[\"String\",\"Again\"]}");
		UpgradeFrom1To2.UpgradeToVersion2();
		Assert.Equal("Old", xDataPrefs.Get<string>("UserDocument", "PlayerName", null));
	}
}
