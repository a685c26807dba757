/// <summary>
/// Holds nine achievement identifier strings as compile-time constants, so callers use these fields
/// instead of repeating literals. Because they are const, each value is copied into the calling
/// code when it is compiled.
/// </summary>
public static class GPSPanda
{
	public const string achievement_lengedary_fish = "ACHIEVEMENT_ID_LEGENDARY_FISH";
	public const string achievement_level_10 = "ACHIEVEMENT_ID_LEVEL_10";
	public const string achievement_level_20 = "ACHIEVEMENT_ID_LEVEL_20";
	public const string achievement_level_30 = "ACHIEVEMENT_ID_LEVEL_30";
	public const string achievement_level_40 = "ACHIEVEMENT_ID_LEVEL_40";
	public const string achievement_full_of_happiness = "ACHIEVEMENT_ID_FULL_OF_HAPPINESS";
	public const string achievement_full_of_food = "ACHIEVEMENT_ID_FULL_OF_FOOD";
	public const string achievement_clean = "ACHIEVEMENT_ID_CLEAN";
	public const string achievement_sleepy = "ACHIEVEMENT_ID_SLEEPY";

}
