/*
 * Checks the loaded game data: items, guns and turrets, chapter maps and their unlock indexes,
 * localized texts for every entry, and enemy waves and spawns for every level. Each test reads
 * from the database singletons and DatabaseManager tables and checks that they agree with one
 * another and with the GameMap and GameVictoryType enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DataTests : GameTest
{
	// A save of its own, so that no other test's purchases or equips show here.
	public DataTests()
	{
		NewSave();
	}

	[Fact]
	public void ItemsDataBaseLoadsItemsGunsAndTullets()
	{
		ItemsDataBase db = ItemsDataBase.Instance;
		Assert.Equal(new[] { "Xhp02", "Xhp03", "Xhp07" }, db.GetAllItems().Select(i => i.ID));
		Assert.Equal(3, db.GetItem("Xhp07").ItemsStock);
		GunModel[] equiped = db.GetEquipedGuns();
		// Gun types 0 to 2 each have exactly one equipped gun, and it sits at the same index in
		// GetEquipedGuns.
		for (int t = 0; t < 3; t++)
		{
			GunModel[] guns = db.GetAllGunsByType((ItemTypes)t);
			Assert.All(guns, g => Assert.Equal((ItemTypes)t, g.Type));
			Assert.Same(guns.Single(g => g.IsEquiped), equiped[t]);
			Assert.True(equiped[t].IsPurchased && equiped[t].DPS > 0 && equiped[t].MaxLevel > 1);
		}
		Assert.Contains(db.GetAllGunsByType(ItemTypes.SniperRifle), g => g.TrialAble && g.UnlockLevel > 1);
		Assert.True(db.GetEquipedTullet().IsPurchased);
		Assert.Equal(2, db.GetAllTullets().Length);
	}

	[Fact]
	public void GameMapDataBaseGroupsTheChaptersWithTheirUnlockIndexes()
	{
		GameMapDataBase db = GameMapDataBase.Instance;
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, db.chapterMaps["Chapter1"].Select(m => m.UnLockIndex).OrderBy(i => i));
		Assert.Equal(2, db.infinityChapterMaps["Infinity"].Count);
		Assert.Equal(0, db.ChapterUnlockIndex["Chapter1"].CurrentUnlockIndex);
		Assert.True(db.ChapterUnlockIndex.ContainsKey("Infinity"));
		List<GameMapModel> maps = AllMaps();
		// Every GameMap name has a map, and every victory type is used by at least one map.
		Assert.Equal(Enum.GetNames(typeof(GameMap)).OrderBy(n => n), maps.Select(m => m.ID).OrderBy(n => n));
		Assert.Equal(Enum.GetNames(typeof(GameVictoryType)).Length, maps.Select(m => m.VictoryType).Distinct().Count());
	}

	[Fact]
	public void EveryMapGunAndItemHasItsTexts()
	{
		ItemsDataBase items = ItemsDataBase.Instance;
		IEnumerable<BaseItemModel> all = items.GetAllItems().Cast<BaseItemModel>().Concat(items.GetAllTullets())
			.Concat(Enumerable.Range(0, 3).SelectMany(t => items.GetAllGunsByType((ItemTypes)t)));
		// A text lookup that returns the key unchanged is treated as a missing text.
		Assert.All(all, i => Assert.NotEqual(i.ID, Localization.Get(i.ID)));
		Assert.All(items.GetAllItems(), i => Assert.Contains(" ", Localization.Get(i.Description)));
		foreach (GameMapModel m in AllMaps())
		{
			Assert.NotEqual(m.ID, Localization.Get(m.ID));
			// Requiring a space means each text reads as a sentence rather than a bare key.
			Assert.All(new[] { m.Description, m.Chat, m.VictoryDescription, m.LoseDescription }, s => Assert.Contains(" ", s));
			Assert.True(m.RecommendGun == "" || Localization.Get(m.RecommendGun) != m.RecommendGun);
		}
	}

	[Fact]
	public void EachLevelHasWavesThatSpawnKnownEnemies()
	{
		HumanoidDataBase humanoids = HumanoidDataBase.Instance;
		foreach (string level in Enum.GetNames(typeof(GameMap)).Concat(new[] { "toturial" }))
		{
			// Table names are built from the level name plus "Wave" or "Spawn"; "toturial" is
			// spelled as the table name uses it.
			EnemyWaveModel[] waves = DatabaseManager.GetAllByTable<EnemyWaveModel>(level + "Wave");
			EnemySpawnModel[] spawns = DatabaseManager.GetAllByTable<EnemySpawnModel>(level + "Spawn");
			// Every wave has spawns and every spawn belongs to a wave, in the same order.
			Assert.Equal(waves.Select(w => w.WaveID), spawns.Select(s => s.WaveID).Distinct());
			Assert.All(spawns, s => Assert.True(s.Duration > 0 && humanoids.GetHealthModel(s.EnemyName) != null && humanoids.GetMoveModel(s.EnemyName) != null));
			// A kill-count map can be won with the first round of its waves.
			GameMapModel map = AllMaps().Find(m => m.ID == level);
			if (map != null && map.VictoryType == GameVictoryType.KillZombiesCount)
				Assert.True(spawns.Where(s => humanoids.GetZombieModel(s.EnemyName) != null).Sum(s => s.EnemyCount) >= map.VictoryAmount);
		}
		// Survivors have no zombie model, and defence buildings have health but no move model.
		Assert.Equal(10, humanoids.GetZombieModel("Zombie01").AttackDamage);
		Assert.Null(humanoids.GetZombieModel("Survivor01"));
		Assert.NotNull(humanoids.GetMoveModel("Car01"));
		Assert.Null(humanoids.GetMoveModel("DefenceBuilding01"));
		Assert.Equal(1000f, humanoids.GetHealthModel("DefenceBuilding01").MaxHealth);
	}
}
