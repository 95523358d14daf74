using UnityEngine;

/// <summary>
/// Player totals kept in the "PlayerInfo" section of xDataPrefs and saved on every change.
/// </summary>
public static class PlayerInfo
{
	const string Index = "PlayerInfo";

	/// <summary>
	/// Keeps the highest score set.
	/// </summary>
	public static int BestScores
	{
		get { return xDataPrefs.Get<int>(Index, "BestScores", 0); }
		set
		{
			if (value > BestScores)
			{
				SetAndSave("BestScores", value);
			}
		}
	}

	public static int ZombiesKilledInTotal
	{
		get { return xDataPrefs.Get<int>(Index, "ZombiesKilledInTotal", 0); }
		set { SetAndSave("ZombiesKilledInTotal", value); }
	}

	public static int PurchasedGuns
	{
		get { return xDataPrefs.Get<int>(Index, "PurchasedGuns", 0); }
		set { SetAndSave("PurchasedGuns", value); }
	}

	static void SetAndSave(string key, int value)
	{
		xDataPrefs.Set(Index, key, value);
		xDataPrefs.Save(Index);
	}
}
