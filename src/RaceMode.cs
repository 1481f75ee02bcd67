/// <summary>
/// Holds the integer constant for the online race mode.
/// </summary>
public static class RaceMode
{
	public const int OnlineRace = 2;
}
