/// <summary>
/// The screen MyGUIScript draws, or the stage the level in play is at.
/// </summary>
public enum GameState
{
	MainMenu,
	LevelSelection,
	HowToPlay,
	StatsMenu,
	OptionsMenu,
	InProgress,
	Paused,
	GameOver,
	KargoEksik,
	KargoReady,
	HandBrake
}
