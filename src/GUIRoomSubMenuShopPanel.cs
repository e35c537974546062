/*
 * Handles two shop buttons. LoginBonus hides the shop and shows a login bonus panel that keeps a
 * reference back to it. CloseShop, only when IsShowByCoinPanel is set, hides both the shop and the
 * menu behind it; other taps do nothing.
 */
using UnityEngine;

/// <summary>
/// ショップ（購入はこのコードにない）
/// </summary>
public class GUIRoomSubMenuShopPanel : GUIPanel {
	
	/// <summary>
	/// アイテム画面から単独で表示された
	/// </summary>
	[System.NonSerialized]public bool IsShowByCoinPanel;
	
	/// <summary>
	/// OnButtonPressed
	/// </summary>
	public override void OnButtonPressed(Transform iTransform)
	{
		if(iTransform.name == "LoginBonus"){
			// ログインボーナスを見る（閉じたらショップに戻る）
			GUIRoomLoginBonusPanel bonus = GUIPanelManager.Create("GUIRoomLoginBonusPanel").GetComponent<GUIRoomLoginBonusPanel>();
			bonus.ShopPanel = this;
			Hide();
			bonus.Show();
		}
		else if(iTransform.name == "CloseShop" && IsShowByCoinPanel){
			// 隠れているメニューも閉じる
			Hide();
			GUIRoomMenuPanel.sInstance.Hide();
		}
	}
}
