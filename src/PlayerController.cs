/*
 * Keeps the player's points, coins, item counts, selected item and collection, loaded from
 * PlayerPrefs in Awake and written back by SaveGame. Free coins refill one per CoinUpOnline
 * seconds, up to MaxDefaultCoinCount. The refill clock is Time.time plus OnlineCoinCalcrateTime,
 * so time spent closed counts. GetCoin1 applies due refills whenever it is read, and Update reads
 * it each frame to refresh the face panel.
 */
using System;
using UnityEngine;

/// <summary>
/// プレイヤーの状態（PlayerPrefs に保存）
/// </summary>
public class PlayerController : MonoBehaviour {
	
	public static PlayerController sInstance;
	
	/// <summary>
	/// 無料コインの最大数
	/// </summary>
	public int MaxDefaultCoinCount = 5;
	
	/// <summary>
	/// 無料コインが1枚戻るまでの秒数
	/// </summary>
	public float CoinUpOnline = 600f;
	
	[NonSerialized]public int Point;
	
	/// <summary>
	/// アイテム画面の行ごとの所持数（0 は数えない）
	/// </summary>
	public int[] ItemCount = new int[4];
	
	/// <summary>
	/// 選んだアイテム（-1: なし）
	/// </summary>
	[NonSerialized]public int SelectedItemIndex = -1;
	
	[NonSerialized]public bool PlayedOnce;
	
	[NonSerialized]public int DoublePoint;
	
	/// <summary>
	/// 集めたコレクション
	/// </summary>
	public bool[] Collection = new bool[20];
	
	/// <summary>
	/// 閉じていた間の時間（時計は Time.time + これ）
	/// </summary>
	[NonSerialized]public float OnlineCoinCalcrateTime;
	
	/// <summary>
	/// 最後に無料コインが戻った時計の時刻
	/// </summary>
	[NonSerialized]public float LastCoinAddDate;
	
	int mCoin1;
	int mCoin2;
	
	/// <summary>
	/// 読み込み
	/// </summary>
	void Awake(){
		sInstance = this;
		
		Point = PlayerPrefs.GetInt("Point", 0);
		mCoin1 = PlayerPrefs.GetInt("Coin1", MaxDefaultCoinCount);
		mCoin2 = PlayerPrefs.GetInt("Coin2", 0);
		for(int i=0; i<ItemCount.Length; i++){
			ItemCount[i] = PlayerPrefs.GetInt("ItemCount" + i, 0);
		}
		SelectedItemIndex = PlayerPrefs.GetInt("SelectedItemIndex", -1);
		PlayedOnce = PlayerPrefs.GetInt("PlayedOnce", 0) == 1;
		DoublePoint = PlayerPrefs.GetInt("DoublePoint", 0);
		string collection = PlayerPrefs.GetString("Collection", string.Empty);
		// One character per slot, '1' meaning collected; a shorter string leaves the rest false,
		// and extra characters are ignored.
		for(int i=0; i<collection.Length && i<Collection.Length; i++){
			Collection[i] = collection[i] == '1';
		}
		
		long last = long.Parse(PlayerPrefs.GetString("LastCoinAddDate", DateTime.Now.Ticks.ToString()));
		// The pref holds the wall-clock ticks of the last refill; subtracting Time.time makes the
		// clock read seconds since that refill, with LastCoinAddDate at 0. Saved 1500 s ago with
		// three of five free coins: GetCoin1 adds two and leaves LastCoinAddDate at 1200.
		OnlineCoinCalcrateTime = (float)TimeSpan.FromTicks(DateTime.Now.Ticks - last).TotalSeconds - Time.time;
		LastCoinAddDate = 0;
	}
	
	/// <summary>
	/// 無料コインが戻ったら部屋に表示
	/// </summary>
	void Update(){
		int coin = mCoin1;
		if(GetCoin1() != coin){
			GUIRoomFacePanel.sInstance.Refresh();
		}
	}
	
	/// <summary>
	/// 保存
	/// </summary>
	public static void SaveGame()
	{
		PlayerController player = sInstance;
		PlayerPrefs.SetInt("Point", player.Point);
		PlayerPrefs.SetInt("Coin1", player.mCoin1);
		PlayerPrefs.SetInt("Coin2", player.mCoin2);
		for(int i=0; i<player.ItemCount.Length; i++){
			PlayerPrefs.SetInt("ItemCount" + i, player.ItemCount[i]);
		}
		PlayerPrefs.SetInt("SelectedItemIndex", player.SelectedItemIndex);
		PlayerPrefs.SetInt("PlayedOnce", player.PlayedOnce ? 1 : 0);
		PlayerPrefs.SetInt("DoublePoint", player.DoublePoint);
		PlayerPrefs.SetString("Collection", string.Concat(Array.ConvertAll(player.Collection, c => c ? "1" : "0")));
		
		float sinceLast = Time.time + player.OnlineCoinCalcrateTime - player.LastCoinAddDate;
		// Stores now minus the seconds since the last refill, the refill's wall-clock time, which
		// Awake turns back into the offset.
		PlayerPrefs.SetString("LastCoinAddDate", (DateTime.Now.Ticks - (long)(sinceLast * TimeSpan.TicksPerSecond)).ToString());
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// 無料コイン（時間で最大数まで戻る）
	/// </summary>
	public int GetCoin1()
	{
		float now = Time.time + OnlineCoinCalcrateTime;
		// While full, the refill point follows the clock, so a refill comes CoinUpOnline after the
		// last read at the maximum.
		if(mCoin1 >= MaxDefaultCoinCount){
			LastCoinAddDate = now;
		}
		while(mCoin1 < MaxDefaultCoinCount && now - LastCoinAddDate >= CoinUpOnline){
			mCoin1 ++;
			// Advancing by exactly CoinUpOnline, not to now, keeps the leftover time toward the
			// next coin.
			LastCoinAddDate += CoinUpOnline;
		}
		return mCoin1;
	}
	
	/// <summary>
	/// 購入・ボーナスのコイン
	/// </summary>
	public int GetCoin2(){ return mCoin2; }
	
	public void SetCoin2(int coin){ mCoin2 = coin; }
	
	public int GetCoin(){ return GetCoin1() + mCoin2; }
	
	/// <summary>
	/// コインを1枚使う（無料コインから）
	/// </summary>
	public void UseCoin()
	{
		// Free coins are spent first; callers first check that GetCoin() is above zero, as
		// CoinRequestDialog does.
		if(GetCoin1() > 0){
			mCoin1 --;
		}
		else{
			mCoin2 --;
		}
	}
	
	/// <summary>
	/// コレクション率 0..1
	/// </summary>
	public float GetCollectionRate()
	{
		return (float)Array.FindAll(Collection, c => c).Length / Collection.Length;
	}
	
	/// <summary>
	/// ましおの段階（コレクション率から）
	/// </summary>
	public int GetHonorIndex()
	{
		// Rate times four, floored: 5 of 20 gives 1, 19 of 20 gives 3, only 20 of 20 gives 4,
		// matching HONOR_0 to HONOR_4.
		return Mathf.FloorToInt(GetCollectionRate() * 4);
	}
	
	/// <summary>
	/// ましおのテキスト
	/// </summary>
	public string GetHonor()
	{
		return GameString.GetString("HONOR_" + GetHonorIndex());
	}
}
