/*
 * Copies saved data from the old xDataPrefs2 store into xDataPrefs once: base player info first,
 * then items, then pack records. After all three succeed, the old store is deleted and the
 * UserDocument flag UpgradeFrom1.x is cleared, so later calls skip the work.
 */
using System;

using UnityEngine;

public class UpgradeFrom1To2
{
	public UpgradeFrom1To2 ()
	{

	}
	public static void UpgradeToVersion2()
	{
		if(xDataPrefs2.IsExists && xDataPrefs.Get("UserDocument","UpgradeFrom1.x",true)){
			// An exception is logged and leaves the old store and the flag as they were, so the
			// next call tries again and copies values that were already written once more.
			try {
				DoUpgrade ();
				xDataPrefs2.Delete();
				xDataPrefs.Set ("UserDocument","UpgradeFrom1.x",false);
			} catch (Exception ex) {
				Debug.LogException(ex);
			}
		}

	}

	static void DoUpgrade()
	{
		DoUpgradeBaseInfo();
		DoUpgradeItems();
		DoUpgradeChinaTelecomAddons();
	}

	static void DoUpgradeChinaTelecomAddons(){
		xDataPrefs.Set("NewPackTick",xDataPrefs2.Get("NewPackTick",0));
		xDataPrefs.Set("NewPack",xDataPrefs2.Get("NewPack",0));
		xDataPrefs.Set("NewPackIsPurchased",xDataPrefs2.Get("NewPackIsPurchased",false));
		xDataPrefs.Set("EpicPack",xDataPrefs2.Get("EpicPack",0));
		xDataPrefs.Set("EpicPackIsPurchased",xDataPrefs2.Get("EpicPackIsPurchased",false));
	}

	static void DoUpgradeItems(){
		// Entries from both Guns and Items land in the Items section; Items is copied second, so
		// for a key present in both, its value is the last one written.
		var map = xDataPrefs2.GetKeyValues("Guns");
		foreach (var kv in map) {
			xDataPrefs.Set("Items",kv.Key,kv.Value);
		}
		map = xDataPrefs2.GetKeyValues("Items");
		foreach (var kv in map) {
			xDataPrefs.Set("Items",kv.Key,kv.Value);
		}
	}


	static void DoUpgradeBaseInfo(){
		GetAndSet("UserDocument","PlayerName","Player");
		GetAndSet("UserDocument","PlayerCash",25601uL);
		GetAndSet("UserDocument","PlayerDiamond",2561uL);
		GetAndSet("UserDocument","PlayerExp",1uL);
		GetAndSet("UserDocument","DoubleCoins",false);
		GetAndSet("UserDocument","RemoveAds",false);
	}
	
	/// <summary>
	/// Reads the old value, falling back to data when it is absent, and writes it to the new store;
	/// for example, a missing PlayerCash becomes 25601.
	/// </summary>
	static void GetAndSet<T>(string index, string key, T data){
		var collection = xDataPrefs2.Get(index,key,data);
		xDataPrefs.Set(index,key,collection);
	}
}
