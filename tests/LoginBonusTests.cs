/*
 * Tests of the login bonus card. A start whose last footprint is yesterday opens the card, and a
 * touch gives that day's bonus and saves the next count. When the card is opened from the shop, it
 * only shows progress.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The login bonus card (GUIRoomLoginBonusPanel).</summary>
public class LoginBonusTests {
	/// <summary>
	/// This uses the same format as Room.Today, so it can be joined onto an Ashiato line.
	/// </summary>
	static string Yesterday => DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd");

	static bool[] Stamps() => Enumerable.Range(1, 7).Select(i => Room.Find("Stamp" + i).active).ToArray();

	[Fact]
	public void NewDayShowsTheCardAndATouchGivesTheDaysBonus(){
		// A saved count of 2 shows day 3 with three stamps. Touching the card gives 200Pt, saves 3
		// and appends today. A later start on the same day shows no card.
		string shown = Room.Played("Ashiato=" + Yesterday + ",\nDailyBonusCount=2\n");
		Assert.Contains("panels: GUIRoomFacePanel GUIRoomLoginBonusPanel\n", shown);
		Assert.Contains("DateCount: 3\nLoginBonusCaption: ログインボーナス\n", shown);
		Assert.True(Room.Find("particle").active);
		Assert.Equal(new[] { true, true, true, false, false, false, false }, Stamps());
		shown = Room.Run("tap Card");
		Assert.Contains("Text: 3日目のボーナス：ポイント 200Ptをもらいました", shown);
		Assert.Contains("TextPoint: 200\n", shown);
		Assert.Contains("DailyBonusCount=3", Room.Saved);
		Assert.Contains("Ashiato=" + Yesterday + "," + Room.Today + ",", Room.Saved);
		Assert.DoesNotContain("GUIRoomLoginBonusPanel", Room.Played());
	}

	/// <summary>
	/// Each row gives a saved count, its bonus text and the pref it writes. The count after a touch
	/// is (count + 1) % 7, so 6 saves 0.
	/// </summary>
	[Theory]
	[InlineData(0, "ボール ", "ItemCount1=1")]
	[InlineData(1, "コイン 1枚", "Coin2=1")]
	[InlineData(3, "ポイント2倍 1枚", "DoublePoint=1")]
	[InlineData(4, "おもちゃばこ ", "ItemCount2=1")]
	[InlineData(5, "ポイント 500Pt", "Point=500")]
	[InlineData(6, "カリカリ ", "ItemCount3=1")]
	public void EachDayGivesItsBonusAndTheSeventhStartsAgain(int count, string bonus, string saved){
		Room.Played("Ashiato=" + Yesterday + ",\nDailyBonusCount=" + count + "\n");
		Assert.Contains(bonus + "をもらいました", Room.Run("tap Card"));
		Assert.Contains(saved, Room.Saved);
		Assert.Contains("DailyBonusCount=" + (count + 1) % 7, Room.Saved);
	}

	[Fact]
	public void FromTheShopTheCardGivesNothingAndShowsTheShopAgain(){
		// Played already holds today's footprint, so the card opened from the shop shows the saved
		// count of 2 with no particle. A touch returns to the shop and changes nothing.
		Room.Played("DailyBonusCount=2\n");
		string shown = Room.Run("tap Menu", "tap Shop", "tap LoginBonus");
		Assert.Contains(" GUIRoomLoginBonusPanel\n", shown);
		Assert.Contains("DateCount: 2\n", shown);
		Assert.False(Room.Find("particle").active);
		Assert.Equal(new[] { true, true, false, false, false, false, false }, Stamps());
		shown = Room.Run("tap Card");
		Assert.Contains(" ShopPanel\n", shown);
		Assert.DoesNotContain("GUIDialog", shown);
		Assert.Equal(2, PlayerPrefs.GetInt("DailyBonusCount", 0));
	}
}
