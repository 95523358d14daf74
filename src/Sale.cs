/*
 * Sale popup that, when enabled, picks the pack to show: the current sale pack, or one from
 * SaleAddition.ShowPack if none is set. It turns on only that pack's object and its group parent.
 * Each buy button logs a Flurry click event and starts the matching purchase. The purchase
 * callback closes the popup with a reversed alpha tween, and once closing starts the ok flag
 * blocks further clicks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Sale : MonoBehaviour {
	
	public GameObject New;

	public GameObject Epic;

	public GameObject Pack1;

	public GameObject Pack2;

	public GameObject AWP;

	/// <summary>
	/// True from enable until close runs; while false, taps during the fade-out start no new
	/// purchase.
	/// </summary>
	private bool ok;
	
	void OnEnable () {
		ok = true;
		IAPSKU packType = SaleAddition.CurrentSalePack == IAPSKU.None ? SaleAddition.ShowPack() : SaleAddition.CurrentSalePack;

		// New and Epic share one parent group, shown only for those two packs; likewise SalePack2
		// turns on the Pack1 parent group and Pack2 alone.
		New.transform.parent.gameObject.SetActive(packType == IAPSKU.SaleNewPack || packType == IAPSKU.SaleEpicPack);
		New.SetActive(packType == IAPSKU.SaleNewPack);
		Epic.SetActive(packType == IAPSKU.SaleEpicPack);

		Pack1.transform.parent.gameObject.SetActive(packType == IAPSKU.SalePack1 || packType == IAPSKU.SalePack2 || packType == IAPSKU.SaleAWPPack);
		Pack1.SetActive(packType == IAPSKU.SalePack1);
		Pack2.SetActive(packType == IAPSKU.SalePack2);
		AWP.SetActive(packType == IAPSKU.SaleAWPPack);
	}

	private void close(){
		ok = false;
		// Needs a TweenAlpha on the same object.
		gameObject.GetComponent<TweenAlpha>().PlayReverse();
	}
			
	public void OnNewButtonClicked(){
		if (ok) {
			//Flurry Events
			String eventName = "Click Button";
			Dictionary <string,string> dict = new Dictionary<string, string>();
			dict.Add("Button Name", "Buy New Sale Package");
			Flurry.logEvent (eventName,dict);
			
			// close runs whatever value the callback passes, so the popup fades out after any
			// purchase outcome.
			SaleAddition.BuyNewPack(delegate(bool val) {
				close();
			});
		}
	}
	
	public void OnEpicButtonClicked(){
		if (ok) {
			//Flurry Events
			String eventName = "Click Button";
			Dictionary <string,string> dict = new Dictionary<string, string>();
			dict.Add("Button Name", "Buy Epic Sale Package");
			Flurry.logEvent (eventName,dict);
			
			SaleAddition.BuyEpicPack(delegate(bool val) {
				close();
			});
		}
	}

	public void OnPack1ButtonClicked(){
		if (ok) {
			//Flurry Events
			String eventName = "Click Button";
			Dictionary <string,string> dict = new Dictionary<string, string>();
			dict.Add("Button Name", "Buy Sale Package 1");
			Flurry.logEvent (eventName,dict);
			
			SaleAddition.BuyPack1(delegate(bool val) {
				close();
			});
		}
	}

	public void OnPack2ButtonClicked(){
		if (ok) {
			//Flurry Events
			String eventName = "Click Button";
			Dictionary <string,string> dict = new Dictionary<string, string>();
			dict.Add("Button Name", "Buy Sale Package 2");
			Flurry.logEvent (eventName,dict);
			
			SaleAddition.BuyPack2(delegate(bool val) {
				close();
			});
		}
	}

	public void OnAWPButtonClicked(){
		if (ok) {
			//Flurry Events
			String eventName = "Click Button";
			Dictionary <string,string> dict = new Dictionary<string, string>();
			dict.Add("Button Name", "Buy AWP Sale Package");
			Flurry.logEvent (eventName,dict);
			
			SaleAddition.BuyAWPPack(delegate(bool val) {
				close();
			});
		}
	}
}
