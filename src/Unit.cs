/// <summary>
/// Enemy unit kinds; level data uses a kind's value as the index of its money and health
/// coefficients.
/// </summary>
public class Unit
{
	public enum UnitType
	{
		UT_FOOT_SOLDIER_FIRE,
		UT_FOOT_SOLDIER_ICE,
		UT_FOOT_SOLDIER_POISON,
		UT_FOOT_SOLDIER_SHADOW,
		UT_WARLOCK_FIRE,
		UT_WARLOCK_ICE,
		UT_WARLOCK_POISON,
		UT_WARLOCK_SHADOW,
		UT_DEMONOLOG_FIRE,
		UT_DEMONOLOG_ICE,
		UT_DEMONOLOG_POISON,
		UT_DEMONOLOG_SHADOW,
		UT_STROMSTEIN,
		UT_OGER,
		Jhorai,
		Gundella,
		Nuada,
		SillThe,
		MarauderRider,
		SmallGolem,
		GoldGolem,
		BigGolem,
		Blackwing,
		Sorcerer
	}
}
