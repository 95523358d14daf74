/// <summary>
/// Base of the gun tab states; Type picks the guns shown. (Build skeleton; filled in by its own
/// issue.)
/// </summary>
public abstract class AbstractGunsState : AbstractTulletState
{
	protected GunModel[] guns = new GunModel[0];

	protected abstract ItemTypes Type { get; }

	public override int ItemsLength
	{
		get { return guns.Length; }
	}

	public override BaseItemModel CurrentShowingItem
	{
		get { return null; }
	}

	public override void ShowNextItem()
	{
	}

	public override void ShowPreviousItem()
	{
	}

	public override void update(float deltaTime)
	{
	}
}
