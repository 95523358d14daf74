using UnityEngine;
using System;

/// <summary>
/// 抽象枪械的状态，子类用Type表示不同种类的枪械
/// </summary>
public abstract class AbstractGunsState : AbstractTulletState
{
	protected GunModel[] guns;

	protected abstract ItemTypes Type { get; }

	public override int ItemsLength
	{
		get { return guns.Length; }
	}

	public override void onInitialized ()
	{
		base.onInitialized ();
		guns = ItemsDataBase.Instance.GetAllGunsByType(Type);
		// Hidden until the tab is chosen, as TulletsState does.
		end();
	}

	public override void begin ()
	{
		// Opens on the gun ShowGunByID asks for, else on the equipped gun while ShowEquiped holds;
		// otherwise the gun shown last stays. The clamp turns a missing gun (-1) into the first.
		if (_context.RecommandGun != null) {
			currentShowingIndex = Array.IndexOf(guns, _context.RecommandGun);
		} else if (_context.ShowEquiped) {
			currentShowingIndex = Array.IndexOf(guns, ItemsDataBase.Instance.GetEquipedGuns()[(int)Type]);
		}
		currentShowingIndex = Mathf.Clamp(currentShowingIndex, 0, guns.Length - 1);
		base.begin ();
		RefreshArrowButtons(guns.Length);
	}

	public override void reason ()
	{
	}

	public override void update (float deltaTime)
	{
	}

	public override void ShowNextItem ()
	{
		// Clamped, so at either end the same gun is shown again.
		ShowItem(Mathf.Clamp(currentShowingIndex + 1, 0, guns.Length - 1));
	}

	public override void ShowPreviousItem ()
	{
		ShowItem(Mathf.Clamp(currentShowingIndex - 1, 0, guns.Length - 1));
	}

	protected override void ShowItemInfos ()
	{
		base.ShowItemInfos ();
		_context.AmmoSliderTween.Play(true);
		_context.ReloadDurationSliderTween.Play(true);
		GunModel model = guns[currentShowingIndex];
		_context.SetLengthChangeSliderValues(_context.AmmoSlider, model.CurrentMaxAmmo, model.NextLevelMaxAmmo, model.MaxLevelMaxAmmo, 150, 0);
		// Reload time falls with level, so its scale runs from 5 s down to 0.
		_context.SetLengthChangeSliderValues(_context.ReloadDurationSlider, model.CurrentReloadDuration, model.NextLevelReloadDuration, model.MaxLevelReloadDuration, 0, 5);
	}

	protected override void HideItemInfos ()
	{
		base.HideItemInfos ();
		_context.AmmoSliderTween.Play(false);
		_context.ReloadDurationSliderTween.Play(false);
	}

	public override BaseItemModel CurrentShowingItem
	{
		get { return guns[currentShowingIndex]; }
	}

	protected override void ShowItem (int index)
	{
		base.ShowItem (index);
		RefreshArrowButtons(guns.Length);
	}
}
