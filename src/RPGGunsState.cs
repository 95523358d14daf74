/// <summary>
/// Gun-list state for RPG weapons that also checks the RPG toggle.
/// </summary>
public class RPGGunsState : AbstractGunsState
{
	public override void begin ()
	{
		base.begin();
		_context.rpgToggle.value = true;
	}
	protected override ItemTypes Type
	{
		get { return ItemTypes.RPG; }
	}
}
