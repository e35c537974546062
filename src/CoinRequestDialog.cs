/*
 * Asks in a yes/no dialog whether to spend one coin on a game; on Yes it checks the coins, spends
 * one, saves and starts Solitaire or MineSweeper through GameManager. Any other answer does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// ゲーム開始確認ダイアログ（コイン消費）
/// </summary>
public class CoinRequestDialog : MonoBehaviour {
	
	/// <summary>
	/// ソリティア
	/// </summary>
	public void ShowPlaySolitarie(Transform button)
	{
		ShowPlay(button, true);
	}
	
	/// <summary>
	/// マインスイーパー
	/// </summary>
	public void ShowPlayMineSweeper(Transform button)
	{
		ShowPlay(button, false);
	}
	
	/// <summary>
	/// コインを1枚使ってゲームを始めるか聞く
	/// </summary>
	void ShowPlay(Transform button, bool solitaire)
	{
		GUIDialog dialog = GUIDialog.Show(null, GameString.GetString("USE_COIN"), GUIDialog.GUIDialogButton.YesNo, true);
		dialog.Callback = delegate(GUIDialog d, GUIDialog.GUIDialogButton pressed) {
			if(pressed != GUIDialog.GUIDialogButton.Yes){ return; }
			
			// GetCoin adds free and bought coins, so 0 means both are empty and UseCoin never runs
			// without a coin.
			if(PlayerController.sInstance.GetCoin() == 0){
				GUIDialog.Show(null, GameString.GetString("NOT_COIN"), GUIDialog.GUIDialogButton.Ok, true);
				return;
			}
			
			PlayerController.sInstance.UseCoin();
			PlayerController.SaveGame();
			
			if(solitaire){
				GameManager.ShowSolitaire(button);
			}
			else{
				GameManager.ShowMineSweeper(button);
			}
		};
	}
}
