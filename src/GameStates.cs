/// <summary>
/// The states of a mission that GamePlayGUI runs.
/// </summary>
public enum GameStates {
	PLAY,
	PAUSED,
	FAILED,
	COMPLETED
}
