/// <summary>
/// ゲームの状態
/// </summary>
public enum GameState {
	RUNNING
}
