/// <summary>
/// Static mode type and neverRateUs flag, kept across scenes.
/// </summary>
public static class Variables
{
	public enum ModeType
	{
		NormalMode,
		DoubleBetMode
	}

	public static ModeType currentModeType;
	public static bool neverRateUs;
}
