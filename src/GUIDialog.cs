/*
 * Shows a message with Ok or Yes and No buttons and reports the tapped one. Show creates a new
 * dialog under the GUI root or the given parent, shows it, sets the text and toggles the buttons.
 * A button tap hides it, calls Callback, then destroys it.
 */
using UnityEngine;

/// <summary>
/// ダイアログ
/// </summary>
public class GUIDialog : GUIPanel {
	
	public enum GUIDialogButton { Ok, Yes, No, YesNo }
	
	public delegate void DialogCallback(GUIDialog dialog, GUIDialogButton button);
	
	/// <summary>
	/// ボタンが押された時に呼ばれる
	/// </summary>
	public DialogCallback Callback;
	
	/// <summary>
	/// 本文
	/// </summary>
	public exSpriteFont Text;
	
	/// <summary>
	/// ダイアログを表示（parent が null なら GUI の直下）
	/// </summary>
	public static GUIDialog Show(Transform parent, string text, GUIDialogButton buttons, bool modal)
	{
		GUIDialog dialog = GUIPanelManager.Create("GUIDialog").GetComponent<GUIDialog>();
		if(parent != null){
			dialog.transform.parent = parent;
		}
		dialog.Show();
		
		dialog.Text.text = text;
		foreach(GUIDialogButton button in new GUIDialogButton[]{ GUIDialogButton.Ok, GUIDialogButton.Yes, GUIDialogButton.No }){
			// YesNo turns on Yes and No and turns off Ok; Ok, Yes or No turns on only that button.
			dialog.Foreground.transform.Find(button.ToString()).gameObject.active = button == buttons || (buttons == GUIDialogButton.YesNo && button != GUIDialogButton.Ok);
		}
		return dialog;
	}
	
	/// <summary>
	/// 押されたボタンで閉じる
	/// </summary>
	public override void OnButtonPressed(Transform iTransform)
	{
		GUIDialogButton button;
		// A tap on a child whose name is no GUIDialogButton name, such as Text, is ignored and the
		// dialog stays open.
		if(!System.Enum.TryParse(iTransform.name, out button)){ return; }
		
		Hide();
		if(Callback != null){
			Callback(this, button);
		}
		// Callback runs before the destroy, so it can open another dialog, as CoinRequestDialog
		// does when there is no coin.
		Destroy(gameObject);
	}
}
