using UnityEngine;

/// <summary>
/// アイテム画面の一行
/// </summary>
public class ItemInfoButton : MonoBehaviour {
	
	public int Index;
	
	/// <summary>
	/// 所持数
	/// </summary>
	[System.NonSerialized]public int Count;
	
	/// <summary>
	/// 使用中
	/// </summary>
	[System.NonSerialized]public bool Setting;
	
	/// <summary>
	/// 名前（オブジェクト名がテキストのキー）
	/// </summary>
	public exSpriteFont NameShow;
	
	/// <summary>
	/// 所持数テキスト
	/// </summary>
	public exSpriteFont CountText;
	
	/// <summary>
	/// 使うボタン
	/// </summary>
	public exSprite UseButton;
	
	/// <summary>
	/// 使うボタンのテキスト
	/// </summary>
	public exSpriteFont UseLabel;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		Count = PlayerController.sInstance.ItemCount[Index];
		ShowUse();
	}
	
	/// <summary>
	/// 使うを表示
	/// </summary>
	public void ShowUse()
	{
		Setting = false;
		UseLabel.text = GameString.GetString("ITEM_USE");
		UseButton.color = Color.white;
	}
	
	/// <summary>
	/// 使うのをやめるを表示
	/// </summary>
	public void ShowUnuse()
	{
		Setting = true;
		UseLabel.text = GameString.GetString("ITEM_UNUSE");
	}
	
	/// <summary>
	/// 使うボタンをグレーに（押すと買ってねと出る）
	/// </summary>
	public void DisableUse()
	{
		UseButton.color = Color.gray;
	}
	
	/// <summary>
	/// 所持数を表示
	/// </summary>
	public void UpdateContents()
	{
		CountText.text = "x" + Count;
	}
}
