/// <summary>
/// Upgrade items; level data uses an item's value as the index of its tower slot.
/// </summary>
public class UpgradeItems
{
	public enum Items
	{
		Fire,
		Ice,
		Poison,
		Shadow,
		Blink,
		Sniper
	}
}
