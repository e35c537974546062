/*
 * Shows the item panel, where the player picks which item to carry, buys more through the shop, or
 * exchanges points for items. Each ItemInfoButton in Items lines up by index with
 * PlayerController.ItemCount. Index 0 is special: it can be chosen even with a count of zero, and
 * its count is never refreshed. The local Selected index tracks the choice on screen and is copied
 * into PlayerController.SelectedItemIndex and saved when the panel closes or an item is used.
 * While the panel is open, the ItemController object is turned off. OnPreHide turns it back on and
 * restarts its speech balloon animation.
 */
using UnityEngine;
using System;

// アイテム情報画面
public class GUIRoomItemPanel : GUIPanel {

	/// <summary>
	/// Buttons are indexed like PlayerController.ItemCount, and each button's Index picks its
	/// ItemInfo in ItemController.Items.
	/// </summary>
	public ItemInfoButton[] Items;
	
	/// <summary>
	/// 選択画面移動用吹き出し
	/// </summary>
	public Transform Fukidashi;
	
	/// <summary>
	/// ポイント表示
	/// </summary>
	public exSpriteFont HavePoint;
	
	/// <summary>
	/// ポイント表示
	/// </summary>
	public exSpriteFont TextPoint;
	
	/// <summary>
	/// 選択されたインデックス
	/// </summary>
	[System.NonSerialized]public int Selected = -1;
	
	/// <summary>
	/// OnPreShow
	/// </summary>
	public override void OnPreShow()
	{
		base.OnPreShow();
		
		// Disabled while this panel is open; OnPreHide turns it back on.
		ItemController.sInstance.gameObject.active = false;
		
		Fukidashi.gameObject.active = false;

		for(int i=0; i<Items.Length ; i++)
		{
			Items[i].Init();
			
			// Labels are localized by child name. Any other child whose name matches the item's
			// NameShow object gets that item's name string.
			exSpriteFont[] texts = Items[i].GetComponentsInChildren<exSpriteFont>();
			foreach(exSpriteFont text in texts)
			{
				if(text.name == "Manzoku"){
					text.text = GameString.GetString ("ITEM_MANZOKU");
				}
				else if(text.name == "Nagamochi"){
					text.text = GameString.GetString ("ITEM_NAGAMOCHI");
				}
				else if(text.name == "GET_FROM_SHOP"){
					text.text = GameString.GetString ("GET_FROM_SHOP");
				}
				else if(text.name == Items[i].NameShow.name){
					text.text = GameString.GetString (Items[i].NameShow.name);
				}
			}
			
			
			// アイテムを持って無い場合は、入れるアイテムが無いので設定できない
			// アイテムを使いきると、一度アイテム画面を閉じないと選択できない
			if(PlayerController.sInstance.ItemCount[i] == 0 && i != 0){
				// Items other than index 0 cannot be set when the player holds none.
				Items[i].DisableUse();
			}
			
			// The item already selected shows the balloon 45 units above its row, and Selected
			// starts out matching it.
			if(i == PlayerController.sInstance.SelectedItemIndex){
				// 吹き出しモード
				Fukidashi.gameObject.active = true;
				Items[i].ShowUnuse();
				
				// アイテムに吹き出しが置く
				Fukidashi.position = new Vector3(Fukidashi.position.x, Items[i].transform.position.y + 45f, Fukidashi.position.z);
				
				Selected = i;
			}
		}
		
		HavePoint.text = GameString.GetString("HAVE_POINT");
		UpdateCount();
	}
	
	/// <summary>
	/// UpdateCount
	/// </summary>
	private void UpdateCount(){
		// アイテムの所持数更新
		// バルスはプレイヤーの状態じゃないので0をスキップ
		for(int i=1;i<PlayerController.sInstance.ItemCount.Length;i++){
			// Starts at 1, and Items needs at least as many entries as ItemCount.
			Items[i].Count = PlayerController.sInstance.ItemCount[i];
			Items[i].UpdateContents();
		}
		
		// ポイントは決め打ち
		TextPoint.text = PlayerController.sInstance.Point.ToString() + "pt";
		
		// Keeps the room screen's counters in step after a point exchange.
		GUIRoomFacePanel.sInstance.Refresh();
	}
	
	/// <summary>
	/// OnPreHide
	/// </summary>
	public override void OnPreHide()
	{
		base.OnPreHide();
		
		// Restores the ItemController object that OnPreShow disabled. Its balloon is shown only if
		// an item is selected, then bobs 50 units up and down.
		ItemController.sInstance.gameObject.active = true;
		
		// 選ばれてれば右上に表示する
		if(PlayerController.sInstance.SelectedItemIndex > -1){
			ItemController.sInstance.Fukidashi.gameObject.active = true;
			ItemController.sInstance.Fukidashi.transform.localScale = Vector3.one;
		}else{
			ItemController.sInstance.Fukidashi.gameObject.active = false;
		}
		
		// 吹き出し移動
		iTween.MoveTo(ItemController.sInstance.Fukidashi.gameObject,
		iTween.Hash(
		"y", 50,
		"time",0.2,
		"easetype", iTween.EaseType.linear,
		"looptype",iTween.LoopType.pingPong,
		"islocal",true
		));
	}
	
	/// <summary>
	/// OnPostHide
	/// </summary>
	public override void OnPostHide()
	{
		base.OnPostHide();
		
		// Each panel is created fresh by its opener, so it destroys itself once hidden.
		Destroy(gameObject);
	}
	
	/// <summary>
	/// カラー更新
	/// </summary>
	/// <param name="color"></param>
	private void OnColorUpdate(Color color)
	{
		ItemController.sInstance.Fukidashi.color = color;
	}
	
	/// <summary>
	/// 吹き出しカラー更新コールバック
	/// </summary>
	private void AddColorChange()
	{
		// 消えていく
		iTween.ScaleTo(ItemController.sInstance.Fukidashi.gameObject,
		iTween.Hash(
		"scale", Vector3.zero,
		"time", 0.5,
		"easetype", iTween.EaseType.linear,
		"oncomplete", "ScaleOut",
		"oncompletetarget",this.gameObject
		));
	}
	
	/// <summary>
	/// アイテムをしまうコールバック
	/// </summary>
	private void ScaleOut(){
		ItemController.sInstance.Fukidashi.gameObject.active = false;
	}
	
	/// <summary>
	/// アイテム変更
	/// </summary>
	public void ChangeItem()
	{
		// Runs 0.5 s after a Use press. It hides the panel, commits Selected to PlayerController,
		// saves, and tells ItemController to show the new item.
		Hide ();
		
		PlayerController.sInstance.SelectedItemIndex = Selected;
		PlayerController.SaveGame();
		
		ItemController.sInstance.ChangeItemForShow();
	}
	
	// 既存の（おもちゃばこ、てぶくろｐを持つ、アイテム）を解除してから選択しなおし
	/// <summary>
	/// OnButtonPressed
	/// </summary>
	/// <param name='iTransform'>
	/// I transform.
	/// </param>
	public override void OnButtonPressed (Transform iTransform){
		
		if(GUIMainTutoPanel.sInstance != null)
		{
			// In the tutorial, only step 3 accepts input, and only Use buttons act on it.
			if(GUIMainTutoPanel.sInstance.StateIndex != 3){return;}
			
			// 使う
			if(iTransform.name.StartsWith("Use")){
				
				// Button names follow the pattern "Use_N" with a 1-based number, so "Use_2"
				// toggles index 1. A non-numeric suffix makes Convert.ToInt32 throw.
				UpdateFukidashi(Convert.ToInt32(iTransform.name.Replace("Use_",string.Empty))-1);
				
				PlayerController.sInstance.SelectedItemIndex = Selected;
				PlayerController.SaveGame();

				ItemController.sInstance.ChangeItemForShow();

				GUIMainTutoPanel.sInstance.StateIndex ++;
				GUIMainTutoPanel.sInstance.ShowDialog();

				Hide();
			}
			
			return;
		}
		
		// 閉じる
		if(iTransform.name == "Close"){
			
			// Close also commits Selected, even when nothing changed.
			Hide ();
			
			PlayerController.sInstance.SelectedItemIndex = Selected;
			PlayerController.SaveGame();
			ItemController.sInstance.ChangeItemForShow();
		}
		else if(iTransform.name.StartsWith("Use")){
			
			// 使う
			UpdateFukidashi(Convert.ToInt32(iTransform.name.Replace("Use_",string.Empty))-1);
			
			// 使うを押したらラグをもたして、コールバック
			Invoke("ChangeItem",0.5f);
		}
		else if(iTransform.name.StartsWith("Buy")){
			// ショップへ
			
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("GUI/GUIRoomMenuPanel"));
			// The menu panel is created but left inactive. Only its shop sub-panel is placed at
			// the origin and shown, and IsShowByCoinPanel is set on it.
			GUIRoomMenuPanel mp = obj.GetComponent<GUIRoomMenuPanel>();
			mp.transform.parent = GUIPanelManager.sInstance.transform;
			
			mp.gameObject.SetActiveRecursively(false);
			
			GUIRoomSubMenuShopPanel shop = mp.Shop.GetComponent<GUIRoomSubMenuShopPanel>();
			shop.transform.localPosition = Vector3.zero;
			shop.Foreground.transform.localPosition = Vector3.zero;
			shop.Show();
			shop.IsShowByCoinPanel = true;
			
			Hide();
		}
		else if(iTransform.name.StartsWith("Get")){
			// ポイントからアイテムを交換
			ItemInfoButton info = iTransform.parent.GetComponent<ItemInfoButton>();

			ItemInfo item = ItemController.sInstance.Items[info.Index];

			// A price equal to the current points is accepted. Points are only deducted after Yes
			// in the confirmation dialog.
			if(item.Price <= PlayerController.sInstance.Point){
				// 購入確認
				GUIDialog dialog = GUIDialog.Show(transform,
				                                  string.Format(GameString.GetString("ITEM_GET"), item.Price, info.NameShow.text),
				                                  GUIDialog.GUIDialogButton.YesNo,true);
				dialog.Callback = delegate(GUIDialog d, GUIDialog.GUIDialogButton button) {
					if(button == GUIDialog.GUIDialogButton.Yes){
						// Deducts the price, adds one of the item, refreshes the counts and the
						// room screen, re-initializes the button, and saves.
						PlayerController.sInstance.Point -= item.Price;
						PlayerController.sInstance.ItemCount[item.Index]++;
						UpdateCount ();
						info.Init();
						PlayerController.SaveGame();
					}
				};
			}
			else{
				// 交換できないよ
				GUIDialog.Show(transform, string.Format(GameString.GetString("NOT_POINT"),item.Price, info.NameShow.text), GUIDialog.GUIDialogButton.Ok,true);
			}
		}
	}
	
	/// <summary>
	/// 吹き出しを移動
	/// </summary>
	/// <param name="index"></param>
	public void UpdateFukidashi(int index){
		// Pressing Use on the item already set turns it off: the selection returns to -1 and the
		// balloon is hidden.
		if(Items[index].Setting){
			// 使用中ならしまう
			PlayerController.sInstance.SelectedItemIndex = -1;
			
			Items[index].ShowUse();
			
			Selected = -1;
			Fukidashi.gameObject.SetActiveRecursively(false);
		}
		else{
			// 他のアイテムを未使用に
			for(int i=0;i<Items.Length;i++){
				// All buttons are reset to the unused look, and empty items other than index 0 are
				// disabled again.
				Items[i].ShowUse();
				
				// アイテムを持って無い場合は、入れるアイテムが無いので設定できない
				// アイテムを使いきると、一度アイテム画面を閉じないと選択できない
				if(PlayerController.sInstance.ItemCount[i] == 0 && i != 0){
					Items[i].DisableUse();
				}
			}
			
			// SelectedItemIndex takes the index before the count check. Selected and the balloon
			// change only when the item can be used.
			PlayerController.sInstance.SelectedItemIndex = index;
			
			// アイテムをもってるか＆バルスはでもいい
			if(Items[index].Count > 0 || index == 0){
				
				
				// 選択されたのは未使用にして、更新
				Items[index].ShowUnuse();
				
				// 吹き出しを表示
				Fukidashi.gameObject.SetActiveRecursively(true);
				// Places the balloon 50 units above the chosen row. OnPreShow uses 45.
				Fukidashi.position = new Vector3(Fukidashi.position.x, Items[index].transform.position.y  + 50f, Fukidashi.position.z);
				Selected = index;
			}
			else{
				GUIDialog.Show(transform, GameString.GetString("PLEASE_BUY_ITEM"), GUIDialog.GUIDialogButton.Ok,true);
			}
		}
	}
	
	/// <summary>
	/// Escape
	/// </summary>
	public override void OnEscape ()
	{
		// Escape is ignored until the player has played once.
		if(!PlayerController.sInstance.PlayedOnce){return;}
		base.OnEscape ();
	}
}
