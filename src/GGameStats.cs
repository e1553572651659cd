/// <summary>
/// Outlives a scene load: AI.FlyAway copies its stats here for the gameover scene, and IsFirstRun
/// stays true until the first ending is shown, so a replay skips the introduction.
/// </summary>
public static class GGameStats
{
	public static int Filth;
	public static int Oxygen;
	public static int Supply;
	public static int Electricity;
	public static int Radiation;
	public static int Food;
	public static int Crew;
	public static int Engine;
	public static bool Biomass;
	public static bool Biomass_trigger;
	public static bool Repair;
	public static bool PlantsExist;

	public static bool IsFirstRun = true;
}
