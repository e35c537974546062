/*
 * Holds the item list and shows the player's selected item on the face panel's icon, hiding the
 * icon when no item is selected.
 */
using UnityEngine;

/// <summary>
/// アイテム
/// </summary>
public class ItemController : MonoBehaviour {
	
	public static ItemController sInstance;
	
	/// <summary>
	/// アイテム情報（アイテム画面の行の順）
	/// </summary>
	public ItemInfo[] Items;
	
	/// <summary>
	/// ゲーム中に使っているアイテム（部屋では null）
	/// </summary>
	[System.NonSerialized]public ItemInfo CurrentItem;
	
	/// <summary>
	/// 右上の吹き出し
	/// </summary>
	public exSprite Fukidashi;
	
	void Awake(){
		sInstance = this;
	}
	
	/// <summary>
	/// 選んだアイテムを部屋に表示（なければ隠す）
	/// </summary>
	public void ChangeItemForShow()
	{
		int index = PlayerController.sInstance.SelectedItemIndex;
		GameObject icon = GUIRoomFacePanel.sInstance.ItemIcon;
		
		icon.active = index > -1;
		if(index > -1){
			// SelectedItemIndex picks a frame of the icon's default clip, so it must stay below
			// the frame count; index 2 sets the sprite from frame 2's atlas and index.
			exSpriteAnimClip.FrameInfo info = icon.GetComponent<exSpriteAnimation>().defaultAnimation.frameInfos[index];
			icon.GetComponent<exSprite>().SetSprite(info.atlas, info.index);
		}
	}
}
