using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the gun offered for trial, saved in the "TrialGun" section. Once its Date has passed, a
/// trial-able gun not yet bought, picked at random, takes its place.
/// </summary>
public class TrialGunManager : MonoBehaviour
{
	public static TrialGunManager Instance
	{
		get { return Singleton<TrialGunManager>.Instance; }
	}

	private TrialGunModel trialGun;
	private bool ending;

	public TrialGunModel TrialGun
	{
		get
		{
			if (trialGun == null)
			{
				trialGun = Load();
			}
			if (trialGun.Date < (NetworkTime.UtcNow ?? DateTime.UtcNow) && !ending)
			{
				// The expired trial ends first, by its own rule: while it ends, it is still the one offered.
				ending = true;
				trialGun.RemainCount = 0;
				ending = false;
				trialGun = NewTrialGun();
				Save();
			}
			return trialGun;
		}
	}

	TrialGunModel Load()
	{
		TrialGunModel model = new TrialGunModel();
		model.ID = xDataPrefs.Get<string>("TrialGun", "ID", null);
		model.Type = xDataPrefs.Get<ItemTypes>("TrialGun", "Type", ItemTypes.SniperRifle);
		model.Date = xDataPrefs.Get<DateTime>("TrialGun", "Date", DateTime.MinValue);
		model.PreviousEquiedID = xDataPrefs.Get<string>("TrialGun", "PreviousEquiedID", null);
		// Rising from 0, so the setter lets the saved count in.
		model.RemainCount = xDataPrefs.Get<int>("TrialGun", "RemainCount", 0);
		return model;
	}

	TrialGunModel NewTrialGun()
	{
		List<GunModel> guns = new List<GunModel>();
		for (int i = 0; i < 3; i++)
		{
			guns.AddRange(Array.FindAll(ItemsDataBase.Instance.GetAllGunsByType((ItemTypes)i), g => g.TrialAble && !g.IsPurchased));
		}
		// With nothing left to try, an empty model (no ID, no rounds) is offered to nobody.
		return guns.Count == 0 ? new TrialGunModel() : new TrialGunModel(guns[UnityEngine.Random.Range(0, guns.Count)]);
	}

	void Save()
	{
		xDataPrefs.Set("TrialGun", "ID", trialGun.ID);
		xDataPrefs.Set("TrialGun", "Type", trialGun.Type);
		xDataPrefs.Set("TrialGun", "Date", trialGun.Date);
		xDataPrefs.Set("TrialGun", "PreviousEquiedID", trialGun.PreviousEquiedID);
		xDataPrefs.Set("TrialGun", "RemainCount", trialGun.RemainCount);
		xDataPrefs.Save("TrialGun");
	}

	void OnApplicationPause(bool pause)
	{
		if (pause && trialGun != null)
		{
			Save();
		}
	}

	void OnApplicationQuit()
	{
		if (trialGun != null)
		{
			Save();
		}
	}
}
