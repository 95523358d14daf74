/// <summary>
/// Gun-list state for secondary weapons; also checks the secondary toggle.
/// </summary>
public class SecondaryGunsState : AbstractGunsState
{
	public override void begin ()
	{
		base.begin();
		_context.secondaryToggle.value = true;
	}
	protected override ItemTypes Type
	{
		get { return ItemTypes.SecondaryGun; }
	}
}
