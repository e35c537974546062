/*
 * Tests that start the room scene from a prefs file, drive it with tap and wait commands, and
 * check the report text, the saved prefs, the log and the scene objects. Each test starts its own
 * scene through Room, so no test depends on another. Room.Run returns only the report after its
 * last command.
 */
using UnityEngine;
using Xunit;

/// <summary>The room screen (GUIRoomFacePanel) and the start.</summary>
public class FaceTests {
	[Fact]
	public void FirstStartShowsTheRoomAndTheTutorialAndKeepsTheDay(){
		// An empty prefs file stands for a first start. The test expects today's date to be
		// written to Ashiato before any command runs.
		string shown = Room.Start("");
		Assert.Contains("TextPoint: 0\n", shown);
		Assert.Contains("TextCoin: 5\n", shown);
		Assert.Contains("TutoMessage: ようこそ！", shown);
		Assert.Contains("Ashiato=" + Room.Today + ",", Room.Saved);
	}

	[Fact]
	public void StatusShowsPointsCoinsCollectionAndHonor(){
		// A first start shows 5 coins, so the 7 expected here is those 5 plus Coin2=2. With
		// Collection=11111, five entries are collected, which gives a gauge width of 0.25.
		string shown = Room.Played("Point=300\nCoin2=2\nCollection=11111\n");
		Assert.Contains("TextPoint: 300\n", shown);
		Assert.Contains("TextCoin: 7\n", shown);
		Assert.Contains("TextHonor: ねこ好き\n", shown);
		Assert.Equal(0.25f, Room.Find("CollectionGauge").transform.localScale.x);
		Assert.Equal(1, Room.Find("Honor").GetComponent<exSprite>().index);
	}

	[Fact]
	public void RefreshWithHonorPunchesAndSoundsOnlyWhenTheHonorChanged(){
		// A call that leaves the honor unchanged must log nothing. Marking entries 0 to 9 as
		// collected raises the honor to ねこ使い, and only then do the punch and the sound appear in
		// the log.
		Room.Played();
		Engine.Log.Clear();
		GUIRoomFacePanel.sInstance.RefreshWithHonor();
		Assert.Empty(Engine.Log);
		for(int i = 0; i < 10; i++){ PlayerController.sInstance.Collection[i] = true; }
		GUIRoomFacePanel.sInstance.RefreshWithHonor();
		Assert.Equal(new[] { "iTween.PunchScale Honor", "SE2 PlayOneShot ITEM_MATATABI" }, Engine.Log);
		Assert.Equal("ねこ使い", GUIRoomFacePanel.sInstance.TextHonor.text);
	}

	[Fact]
	public void FreeCoinTimerCountsDownAndAddsACoin(){
		// With the default coins the timer text is absent. With Coin1=4 it starts at 09:59. After
		// 590 seconds it shows 00:09, and 10 more seconds bring the coins back to 5 and remove the
		// timer.
		Assert.DoesNotContain("TextTime", Room.Played());
		Assert.Contains("TextTime: 09:59\n", Room.Played("Coin1=4\n"));
		Assert.Contains("TextTime: 00:09\n", Room.Run("wait 590"));
		string shown = Room.Run("wait 10");
		Assert.Contains("TextCoin: 5\n", shown);
		Assert.DoesNotContain("TextTime", shown);
	}

	[Fact]
	public void SolitaireSpendsACoinOnYesOnly(){
		Room.Played();
		Assert.Contains("Text: コインを1枚使って遊びますか？", Room.Run("tap Solitaire"));
		Room.Run("tap No");
		Assert.Null(GameManager.sInstance.Solitaire);
		// The tap on Yes is what spends the coin and hides the face, so the report and the saved
		// Coin1=4 come from that last command.
		Assert.Contains("log: GUIRoomFacePanel Animation.Play FaceHide", Room.Run("tap Solitaire", "tap Yes"));
		Assert.NotNull(GameManager.sInstance.Solitaire);
		Assert.Contains("Coin1=4", Room.Saved);
	}

	[Fact]
	public void SolitaireWithNoCoinStartsNothingButASavedOneContinuesFree(){
		Room.Played("Coin1=0\n");
		Assert.Contains("Text: コインがありません", Room.Run("tap Solitaire", "tap Yes"));
		Assert.Null(GameManager.sInstance.Solitaire);
		Room.Played("Coin1=0\nSolitaireSave=1\n");
		Assert.Contains("Text: 前回の続きから遊びますか？", Room.Run("tap Solitaire"));
		Room.Run("tap Yes");
		Assert.NotNull(GameManager.sInstance.Solitaire);
	}

	[Fact]
	public void SavedMineSweeperRefusedClearsTheSaveAndAsksForACoin(){
		Room.Played("MineSweeperSave=1\n");
		Assert.Contains("Text: コインを1枚使って遊びますか？", Room.Run("tap MineSweeper", "tap No"));
		// The default of 1 here proves that the save was written as 0; a deleted key would read
		// back as 1.
		Assert.Equal(0, PlayerPrefs.GetInt("MineSweeperSave", 1));
		Room.Run("tap Yes");
		Assert.NotNull(GameManager.sInstance.MineSweeper);
		Assert.Contains("Coin1=4", Room.Saved);
	}

	[Fact]
	public void ButtonsOpenCollectionItemMenuAndRoom(){
		Room.Played();
		Assert.Contains("panels: GUIRoomFacePanel GUIRoomCollectionPanel\n", Room.Run("tap Collection"));
		Assert.Contains(" GUIRoomItemPanel", Room.Run("tap Item"));
		Assert.Contains(" GUIRoomMenuPanel", Room.Run("tap Menu"));
		Assert.Contains(" GUIRoomRoomPanel", Room.Run("tap Room"));
	}

	[Fact]
	public void TutorialLetsOnlyItsButtonWork(){
		Room.Start("");
		// StateIndex starts at 0, so the first Item tap is ignored. The two TutoMessage taps then
		// move the step from 0 to 1 to 2. After that the Menu and Collection taps are still
		// ignored, and only Item at step 2 opens its panel.
		Assert.StartsWith("panels: GUIRoomFacePanel\n", Room.Run("tap Solitaire", "tap Item", "tap TutoMessage", "tap TutoMessage", "tap Menu", "tap Collection"));
		Assert.StartsWith("panels: GUIRoomFacePanel GUIRoomItemPanel\n", Room.Run("tap Item"));
		// Step 8 is the wait for a game. Solitaire asks its question there, and the tutorial panel
		// is gone.
		GUIMainTutoPanel.sInstance.StateIndex = 8;
		Assert.Contains("Text: コインを1枚使って遊びますか？", Room.Run("tap Solitaire"));
		Assert.Null(Room.Find("GUIMainTutoPanel"));
	}

	[Fact]
	public void DeviceLayoutMovesButtonsOnIPadAndNexus7(){
		// Room.Start passes the device name through DEVICE_MODEL. The CoinBack x position is -70
		// on iPad, -40 on Nexus 7 and 0 on iPhone.
		Room.Start("", "iPad");
		Assert.Equal(-70f, Room.Find("CoinBack").transform.localPosition.x);
		Assert.Equal(1f, Room.Find("Solitaire").GetComponent<exSprite>().scale.x);
		Assert.Equal(-5f, Room.Find("Solitaire").transform.localPosition.x);
		Assert.Equal(5f, Room.Find("MineSweeper").transform.localPosition.x);
		Room.Start("", "Nexus 7");
		Assert.Equal(-40f, Room.Find("CoinBack").transform.localPosition.x);
		Room.Start("", "iPhone");
		Assert.Equal(0f, Room.Find("CoinBack").transform.localPosition.x);
	}

	[Fact]
	public void ItemIconHiddenOnlyWhenNoItemIsSelected(){
		Room.Played();
		Assert.False(Room.Find("ItemIcon").active);
		Room.Played("SelectedItemIndex=2\n");
		Assert.True(Room.Find("ItemIcon").active);
	}
}
