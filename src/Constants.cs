public static class Constants
{
	// Coin price of each of the five horses; the first is owned from the start.
	public static int[] PLAYER_PRICES = { 0, 500, 1000, 1500, 2000 };
	// Set for the chosen horse by PlayerController.HorseSpeed.
	public static float PLAYER_SPEED_FACTOR = 1f;

	// The chosen horse, which UserPrefs keeps as currentPlayer.
	public static int HorseIndex
	{
		get { return UserPrefs.currentPlayer; }
	}
}
