/*
 * Holds the game's display texts in a fixed table from key to Japanese text. GetString returns the
 * key itself when the key is not in the table, so a missing text shows as its key and does not
 * throw.
 */
using System.Collections.Generic;

/// <summary>
/// ゲームのテキスト
/// </summary>
public class GameString {
	
	/// <summary>
	/// Numbered keys follow indexes in the code: HONOR_0 to HONOR_4 for GetHonorIndex, TUTORIAL_0
	/// to TUTORIAL_8 for the tutorial's StateIndex. ITEM_GET, NOT_POINT and LOGIN_ITEM_GET hold
	/// placeholders such as {0} that GetString returns unfilled.
	/// </summary>
	static Dictionary<string, string> sTable = new Dictionary<string, string>() {
		{ "GAME_CONTINUE", "前回の続きから遊びますか？" },
		{ "USE_COIN", "コインを1枚使って遊びますか？" },
		{ "NOT_COIN", "コインがありません" },
		{ "HAVE_POINT", "もっているポイント" },
		{ "ITEM_MANZOKU", "まんぞく度" },
		{ "ITEM_NAGAMOCHI", "ながもち度" },
		{ "GET_FROM_SHOP", "ショップで手に入る" },
		{ "ITEM_USE", "つかう" },
		{ "ITEM_UNUSE", "やめる" },
		{ "ITEM_NAME1", "ねこじゃらし" },
		{ "ITEM_NAME2", "ボール" },
		{ "ITEM_NAME3", "おもちゃばこ" },
		{ "ITEM_NAME4", "カリカリ" },
		{ "ITEM_NAME5", "コイン" },
		{ "ITEM_NAME6", "ポイント2倍" },
		{ "ITEM_BALL", "ボール" },
		{ "ITEM_OMOTYABADO", "おもちゃばこ" },
		{ "ITEM_KARIKARI", "カリカリ" },
		{ "ITEM_GET", "{0}ptで{1}と交換しますか？" },
		{ "NOT_POINT", "{1}には{0}pt必要です" },
		{ "PLEASE_BUY_ITEM", "アイテムを手に入れてください" },
		{ "TANI1", "枚" },
		{ "COMMON_POINT", "ポイント" },
		{ "LOGIN_BONUS_CAPTION", "ログインボーナス" },
		{ "LOGIN_ITEM_GET", "{0}日目のボーナス：{1} {2}をもらいました" },
		{ "HONOR_0", "みならい" },
		{ "HONOR_1", "ねこ好き" },
		{ "HONOR_2", "ねこ使い" },
		{ "HONOR_3", "ねこ博士" },
		{ "HONOR_4", "ましお" },
		{ "TUTORIAL_0", "ようこそ！" },
		{ "TUTORIAL_1", "アイテムをあげましょう" },
		{ "TUTORIAL_2", "アイテムを押してください" },
		{ "TUTORIAL_3", "つかうを押してください" },
		{ "TUTORIAL_4", "アイテムは右上に出ます" },
		{ "TUTORIAL_5", "ゲームでポイントをためます" },
		{ "TUTORIAL_6", "ポイントでアイテムと交換" },
		{ "TUTORIAL_7", "ゲームはコイン1枚" },
		{ "TUTORIAL_8", "ゲームを押してください" },
	};
	
	/// <summary>
	/// テキスト（ないキーはそのまま）
	/// </summary>
	public static string GetString(string key)
	{
		string text;
		// Lookup is exact and case-sensitive: GetString("TUTORIAL_9") returns "TUTORIAL_9".
		return sTable.TryGetValue(key, out text) ? text : key;
	}
}
