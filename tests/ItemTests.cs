/*
 * Tests of the item screen: selecting and unselecting an item, trading points for items, the shop,
 * the back key and the tutorial's item step. Each test runs taps and waits through Room and checks
 * the report text, the saved prefs and the positions and colours in the scene.
 */
using UnityEngine;
using Xunit;

/// <summary>The item screen (GUIRoomItemPanel).</summary>
public class ItemTests {
	/// <summary>
	/// Find returns the newest object with that name, so a row from the most recently opened item
	/// panel is found.
	/// </summary>
	static GameObject Row(int index) => Room.Find("Row" + index);

	[Fact]
	public void ShowingFillsTextsCountsAndPutsTheBubbleAtTheSelectedRow(){
		// Index 1 is selected and has 3 in stock, so its row shows x3 and the unuse label. Use_3
		// is expected gray because ItemCount2 is not in these prefs, and the bubble is expected 45
		// above the selected row.
		Room.Played("Point=120\nItemCount1=3\nSelectedItemIndex=1\n");
		string shown = Room.Run("tap Item");
		Assert.Contains("ITEM_NAME2: ボール\nManzoku: まんぞく度\nNagamochi: ながもち度\nGET_FROM_SHOP: ショップで手に入る\nCount: x3\nLabel: やめる", shown);
		Assert.Contains("HavePoint: もっているポイント\nTextPoint: 120pt\n", shown);
		Assert.Equal(Color.white, Room.Find("Use_1").GetComponent<exSprite>().color);
		Assert.Equal(Color.gray, Room.Find("Use_3").GetComponent<exSprite>().color);
		Assert.Equal(Row(1).transform.position.y + 45f, Room.Find("Fukidashi").transform.position.y);
	}

	[Fact]
	public void UseSelectsUnselectsOrAsksToBuyAndClosesHalfASecondLater(){
		Room.Played("ItemCount2=1\n");
		// Use_3 selects index 2, for which ItemCount2=1 is set. After a use the bubble is expected
		// 50 above the row, not 45.
		Room.Run("tap Item", "tap Use_3");
		Assert.Equal(Row(2).transform.position.y + 50f, Room.Find("Fukidashi").transform.position.y);
		// The panel is still open after 0.3 seconds and closed after 0.6, so it closes somewhere
		// in that span.
		Assert.Contains("GUIRoomItemPanel", Room.Run("wait 0.3"));
		Assert.StartsWith("panels: GUIRoomFacePanel\n", Room.Run("wait 0.3"));
		Assert.Contains("SelectedItemIndex=2", Room.Saved);
		Assert.Equal(2, Room.Find("ItemIcon").GetComponent<exSprite>().index);

		// Tapping Use on the row that is already selected unselects it. That saves -1 and hides
		// the icon.
		Room.Run("tap Item", "tap Use_3", "wait 1");
		Assert.Contains("SelectedItemIndex=-1", Room.Saved);
		Assert.False(Room.Find("ItemIcon").active);

		// Index 1 has no stock. Its Use asks the player to get the item, and the selection stays
		// at -1.
		Assert.Contains("Text: アイテムを手に入れてください", Room.Run("tap Item", "tap Use_2"));
		Room.Run("wait 1");
		Assert.Equal(-1, PlayerController.sInstance.SelectedItemIndex);
	}

	[Fact]
	public void CloseSavesTheSelectionAndShowsTheBubbleOnlyWhenSelected(){
		Room.Played("SelectedItemIndex=0\n");
		Assert.StartsWith("panels: GUIRoomFacePanel\n", Room.Run("tap Item", "tap Close"));
		Assert.True(ItemController.sInstance.Fukidashi.gameObject.active);
		Assert.Contains("SelectedItemIndex=0", Room.Saved);
		// Use_1 on the selected index 0 unselects it, so Close then hides the bubble.
		Room.Run("tap Item", "tap Use_1", "tap Close");
		Assert.False(ItemController.sInstance.Fukidashi.gameObject.active);
	}

	[Fact]
	public void GetTradesPointsForAnItemOnYes(){
		Room.Played("Point=250\n");
		// The trade is 250 - 200 = 50 points. Refusing leaves 250, and Yes updates the face text,
		// the panel's point text and the saved ItemCount2 in one step. With 50 points, Get_4 at
		// 300 points only shows a message.
		Assert.Contains("Text: 200ptでおもちゃばこと交換しますか？", Room.Run("tap Item", "tap Get_3"));
		Room.Run("tap No");
		Assert.Equal(250, PlayerController.sInstance.Point);
		string shown = Room.Run("tap Get_3", "tap Yes");
		Assert.Contains("TextPoint: 50\n", shown);
		Assert.Contains("ショップで手に入る\nCount: x1\n", shown);
		Assert.Contains("TextPoint: 50pt\n", shown);
		Assert.Contains("ItemCount2=1", Room.Saved);
		Assert.Contains("Text: カリカリには300pt必要です", Room.Run("tap Get_4"));
		Assert.Equal(50, PlayerController.sInstance.Point);
	}

	[Fact]
	public void BuyShowsTheShopAloneAndItsCloseClosesTheMenu(){
		Room.Played();
		Assert.StartsWith("panels: GUIRoomFacePanel ShopPanel\n", Room.Run("tap Item", "tap Buy_2"));
		Assert.False(GUIRoomMenuPanel.sInstance.gameObject.active);
		Assert.Contains("log: Native.SetShopMenuButton False", Room.Run("tap CloseShop"));
		Assert.Null(Room.Find("GUIRoomMenuPanel"));
	}

	[Fact]
	public void BackKeyClosesOnlyOnceThePlayerHasPlayed(){
		// This start has today's footprint but no PlayedOnce, and here back leaves the panel open.
		Room.Start("Ashiato=" + Room.Today + ",\n");
		Assert.Contains("GUIRoomItemPanel", Room.Run("tap Item", "back"));
		Room.Played();
		Assert.StartsWith("panels: GUIRoomFacePanel\n", Room.Run("tap Item", "back"));
	}

	[Fact]
	public void TutorialStepThreeTakesOnlyUse(){
		Room.Start("");
		// Two TutoMessage taps reach the item step. In the tutorial, Close and Get_2 do nothing,
		// even after a wait of one second. Only Use_1 closes the panel, saves index 0 and moves
		// the text on.
		Room.Run("tap TutoMessage", "tap TutoMessage", "tap Item", "tap Close", "tap Get_2");
		Assert.StartsWith("panels: GUIRoomFacePanel GUIRoomItemPanel\n", Room.Run("wait 1"));
		string shown = Room.Run("tap Use_1");
		Assert.StartsWith("panels: GUIRoomFacePanel\n", shown);
		Assert.Contains("TutoMessage: アイテムは右上に出ます", shown);
		Assert.Contains("SelectedItemIndex=0", Room.Saved);
	}
}
