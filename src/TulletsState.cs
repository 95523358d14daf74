/*
 * Tab state listing every tullet model that opens on the equipped one. Arrow clicks move through
 * the list, clamped at both ends, and each move refreshes the arrow buttons. The info panel adds a
 * fire frequency slider that fades in and out with the other info.
 */
using UnityEngine;
using Prime31.StateKit;
using System;
public class TulletsState : AbstractTulletState
{
	protected TulletModel[] tullets;

	public override int ItemsLength {
		get {
			return tullets.Length;
		}
	}

	public override void onInitialized ()
	{
		base.onInitialized ();
		// Loaded once here; ItemsLength and every index below refer to this array.
		tullets = ItemsDataBase.Instance.GetAllTullets();
		end();
	}
	public override void begin ()
	{
		// IndexOf gives -1 when the equipped tullet is not in the list, and the clamp turns that
		// into 0, the first tullet; the index is set before base.begin runs.
		currentShowingIndex = Array.IndexOf(tullets,ItemsDataBase.Instance.GetEquipedTullet());
		currentShowingIndex = Mathf.Clamp(currentShowingIndex,0,tullets.Length - 1);
		base.begin ();
		RefreshArrowButtons(tullets.Length);
		_context.tulletToggle.value = true;
	}
	public override void reason ()
	{

	}
	
	public override void update (float deltaTime)
	{

	}

	public override void ShowNextItem ()
	{
		// Clamped at the end of the list, so with 5 tullets, next at index 4 stays at 4; previous
		// at index 0 likewise stays at 0.
		int index = Mathf.Clamp(currentShowingIndex + 1,0,tullets.Length - 1);
		ShowItem(index);
	}
	public override void ShowPreviousItem ()
	{
		int index = Mathf.Clamp(currentShowingIndex - 1,0,tullets.Length - 1);
		ShowItem(index);
	}




	protected override void ShowItemInfos ()
	{
		base.ShowItemInfos ();
		_context.TulletFreqquencySliderTween.Play(true);
		TulletModel model = this.tullets[this.currentShowingIndex];
		// Frequency per minute is drawn on a scale from 20 to 330.
		_context.SetLengthChangeSliderValues(
			_context.TulletFreqquencySlider
			,model.FrequencyPerMin
			,model.NextLevelFrequencyPerMin
			,model.MaxLevelFrequencyPerMin
			,330
			,20
			);
	}

	protected override void HideItemInfos ()
	{
		base.HideItemInfos ();
		_context.TulletFreqquencySliderTween.Play(false);
	}


	public override BaseItemModel CurrentShowingItem {
		get {
			return this.tullets[currentShowingIndex];
		}
	}

	protected override void ShowItem (int index)
	{
		base.ShowItem (index);
		RefreshArrowButtons(tullets.Length);
	}

}
