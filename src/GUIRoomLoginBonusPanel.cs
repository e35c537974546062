/*
 * Shows the login bonus stamp card and pays the day's reward. The count of collected stamps is
 * read from PlayerPrefs "DailyBonusCount". When IsBoot is set, OnPreShow raises it by one. All
 * earlier stamps show at once, and OnPostShow stamps the newest one with a punch animation. After
 * the card hides, the boot path grants the reward for that day from 1 to 7, wraps the count to 0
 * after day 7, and saves. When IsBoot is not set, hiding opens ShopPanel instead. Both paths
 * destroy the panel.
 */
using UnityEngine;

// ログインボーナス
public class GUIRoomLoginBonusPanel : GUIPanel {
	
	/// <summary>
	/// テキスト表示
	/// </summary>
	public exSpriteFont DateCount;
	
	/// <summary>
	/// キャプション表示
	/// </summary>
	public exSpriteFont LoginBonusCaption;
	
	/// <summary>
    /// スタンプカウント
	/// </summary>
	public int FlagCount;
	
	public GameObject[] StampList;
	
	public GameObject particle;
	
	public GUIRoomSubMenuShopPanel ShopPanel;
	
	// 起動直後表示ならtrue
	public bool IsBoot = false;
	
	/// <summary>
	/// OnButtonDown
    /// </summary>
	/// <param name='iTransform'></param>
	public override void OnButtonDown (Transform iTransform)
	{
        // Any button press closes the card.
        Hide ();
	}
	
	// 表示時に呼ばれるコールバック
	public override void OnPreShow()
	{
		
		base.OnPreShow();
		foreach(GameObject obj in StampList){
			obj.active = false;
		}
		
		// Holds the number of stamps already collected, from 0 to 6 once a full week has wrapped.
		FlagCount = PlayerPrefs.GetInt("DailyBonusCount",0);

		LoginBonusCaption.text = GameString.GetString("LOGIN_BONUS_CAPTION");
		
		// 起動直後
		DateCount.text = FlagCount.ToString ();
		if(IsBoot){					
			particle.active = true;

			FlagCount ++;	
			// With a stored count of 2, FlagCount becomes 3. Stamps 0 and 1 show now, and stamp 2
			// appears in OnPostShow. StampList must have at least FlagCount entries.
			for(int i=0;i<FlagCount-1;i++){
				StampList[i].active = true;
			}
			
			DateCount.text = FlagCount.ToString ();

			iTween.PunchScale(DateCount.gameObject,Vector3.one,0.3f);
		}
		else{
			particle.active = false;
			for(int i=0;i<FlagCount;i++){
                StampList[i].active = true;
			}
		}
	}
	
	public override void OnPostShow ()
	{
		Debug.Log("PostShow");
		base.OnPostShow ();
		if(IsBoot){
			// Shows the stamp for today that OnPreShow held back.
			StampList[FlagCount-1].active = true;
			iTween.PunchScale(StampList[FlagCount-1],Vector3.one * 2,1.5f);
		}
	}
	
	
	/// <summary>
	/// Hide後に呼ばれるコールバックメソッド
	/// </summary>
	public override void OnPostHide()
	{
		base.OnPostHide();

		// ログインボーナスはランダムを消して、日付順にする
		if(IsBoot){
			GUIDialog dialog = null;
			// Each day of the week gives a fixed reward and a dialog naming it. Counts outside 1
			// to 7 give nothing and show no dialog.
			switch(FlagCount){
				case 1:
					PlayerController.sInstance.ItemCount[1] ++;
					dialog = GUIDialog.Show(null, string.Format(GameString.GetString("LOGIN_ITEM_GET"),FlagCount,GameString.GetString("ITEM_BALL"),string.Empty),GUIDialog.GUIDialogButton.Ok,true);
				break;
				case 2:
					PlayerController.sInstance.SetCoin2(PlayerController.sInstance.GetCoin2() + 1);
					dialog = GUIDialog.Show(null, string.Format(GameString.GetString("LOGIN_ITEM_GET"),FlagCount,GameString.GetString("ITEM_NAME5"),"1" + GameString.GetString("TANI1")),GUIDialog.GUIDialogButton.Ok,true);
				break;
				case 3:
					PlayerController.sInstance.Point += 200;
					dialog = GUIDialog.Show(null, string.Format(GameString.GetString("LOGIN_ITEM_GET"),FlagCount,GameString.GetString("COMMON_POINT"),"200Pt"),GUIDialog.GUIDialogButton.Ok,true);
				break;
				
				case 4:
					PlayerController.sInstance.DoublePoint ++;
					dialog = GUIDialog.Show(null, string.Format(GameString.GetString("LOGIN_ITEM_GET"),FlagCount,GameString.GetString("ITEM_NAME6"),"1" + GameString.GetString("TANI1")),GUIDialog.GUIDialogButton.Ok,true);
				break;
				
				case 5:
					PlayerController.sInstance.ItemCount[2] ++;
					dialog = GUIDialog.Show(null, string.Format(GameString.GetString("LOGIN_ITEM_GET"),FlagCount,GameString.GetString("ITEM_OMOTYABADO"),string.Empty),GUIDialog.GUIDialogButton.Ok,true);
				break;
				
				case 6:
					PlayerController.sInstance.Point += 500;
					dialog = GUIDialog.Show(null, string.Format(GameString.GetString("LOGIN_ITEM_GET"),FlagCount,GameString.GetString("COMMON_POINT"),"500Pt"),GUIDialog.GUIDialogButton.Ok,true);
				break;
				
				case 7:
					PlayerController.sInstance.ItemCount[3] ++;
					dialog = GUIDialog.Show(null, string.Format(GameString.GetString("LOGIN_ITEM_GET"),FlagCount,GameString.GetString("ITEM_KARIKARI"),string.Empty),GUIDialog.GUIDialogButton.Ok,true);
				break;
			}

			// After the seventh day, the stored count returns to 0, so the next boot starts at day
			// 1.
			if(FlagCount == 7){
				FlagCount = 0;
			}

			GUIRoomFacePanel.sInstance.Refresh ();
			// The count is written and flushed before the player data save below.
			PlayerPrefs.SetInt("DailyBonusCount",FlagCount);
			PlayerPrefs.Save();
			
			base.OnPostHide();
			
			PlayerController.SaveGame();
		}else{
            // When not shown at boot, closing the card leads on to the shop panel.
            ShopPanel.Show();
		}
		
		
		// 動的作成は削除する
		Destroy(this.gameObject);
	}
}
