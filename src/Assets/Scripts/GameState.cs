/// <summary>
/// Game screens and play state, plus the two game modes.
/// </summary>
public enum GameState
{
	GAMEMENU,
	GAMEMAP,
	GAMESHOP,
	GAMESETTING,
	GAMESWITCHWEAPONS,
	GAMERANK,
	GAMEPLAY,
	GAMERATE
}

public enum GameMode
{
	DefaultMode,
	Custom
}
