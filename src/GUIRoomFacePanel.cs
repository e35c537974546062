/*
 * Drives the main room screen: the point, coin and honor counters, the countdown to the next coin,
 * and the buttons that start Solitaire or MineSweeper or open the item, menu, room and collection
 * panels. Awake stores the single instance in sInstance, and other panels call Refresh on it after
 * they change player data. Update keeps the coin countdown current each frame. OnButtonPressed
 * routes presses by button name. While a tutorial panel exists, it only lets through the buttons
 * for the current tutorial step. The game buttons check a saved-game flag in PlayerPrefs to offer
 * continuing a game or to open the coin dialog.
 */
using UnityEngine;

/// <summary>
/// メインルーム画面
/// </summary>
public class GUIRoomFacePanel : GUIPanel {
	
	/// <summary>
	/// シングルトン
	/// </summary>
	public static GUIRoomFacePanel sInstance;
	
	/// <summary>
	/// ポイントテキスト
	/// </summary>
	public exSpriteFont TextPoint;
	
	/// <summary>
	/// コインテキスト
	/// </summary>
	public exSpriteFont TextCoin;
	
	/// <summary>
	/// ましおテキスト
	/// </summary>
	public exSpriteFont TextHonor;

	/// <summary>
	/// ましおアイコン
	/// </summary>
	public exSprite HonorBackground;
	
	/// <summary>
	/// ゲーム開始確認ダイアログ（コイン消費）
	/// </summary>
	public CoinRequestDialog UseCoin;
	
	/// <summary>
	/// ゲーム開始確認ダイアログ（チケット消費）
	/// </summary>
	public TicketRequestDialog UseTicket;
	
	/// <summary>
	/// チケット取得までの時間テキスト
	/// </summary>
	public exSpriteFont TextTime;
	
	/// <summary>
	/// コインの中のゲージ
	/// </summary>
	public GameObject CollectionGauge;
	
   /// <summary>
    /// ソリティアボタン
    /// </summary>
    public Transform Solitaire;

    /// <summary>
    /// マインスイーパーボタン
    /// </summary>
    public Transform MineSweeper;
	
	/// <summary>
	/// ボトム
	/// </summary>
	public GameObject BottomGroup;
	
	/// <summary>
	/// トップ
	/// </summary>
	public GameObject TopGroup;
    
    /// <summary>
    /// コレクション
    /// </summary>
    GameObject mTempObject;
    
    public GameObject CollectionNew;
    
    public GameObject ItemIcon;

    public GameObject IconCoin;

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake(){
		
		// Other panels reach this screen through sInstance, so only one instance is expected at a
		// time.
		sInstance = this;

        // Device model strings are upper-cased before searching, so the match ignores case. Only
        // iPad and Nexus 7 models get layout adjustments.
        if (SystemInfo.deviceModel.ToUpper().IndexOf("IPAD") > -1)
        {
            // On iPad the coin block moves 70 units left; the Nexus 7 branch below moves it 40.
            Transform CoinBase = transform.Find("UI_UP/CoinBack");
            CoinBase.localPosition += Vector3.left * 70f;

            #region sprite spacing
            // On iPad the two game buttons are reset to unit scale and each moved 5 units outward,
            // giving 10 units more space between them.
            Solitaire.GetComponent<exSprite>().scale = Vector2.one;
            MineSweeper.GetComponent<exSprite>().scale = Vector2.one;
            Solitaire.localPosition += Vector3.left * 5f;
            MineSweeper.localPosition += Vector3.right * 5f;
            #endregion
        }
        else if(SystemInfo.deviceModel.ToUpper().IndexOf("Nexus 7".ToUpper()) > -1)
        {
            Transform CoinBase = transform.Find("UI_UP/CoinBack");
            CoinBase.localPosition += Vector3.left * 40f;
        }
	}

    public override void Start() 
    {
        // Fills the counters and the honor sprite from PlayerController, so
        // PlayerController.sInstance must already exist when Start runs.
        Refresh();
		CollectionNew.active = false;
	}
	
	/// <summary>
	/// ソリティアプレイ確認ダイアログ
	/// </summary>
	/// <returns></returns>
	public bool CheckSolitaireGame(){
		bool start = false;
		
		if(GameManager.sInstance.State == GameState.RUNNING && PlayerPrefs.GetInt("SolitaireSave",0) ==  1)
		{
			GUIDialog dialog = GUIDialog.Show(null, GameString.GetString("GAME_CONTINUE"), GUIDialog.GUIDialogButton.YesNo,true);
			// The callback runs later, when the player answers the dialog. It does nothing if a
			// Solitaire or MineSweeper game is already open in GameManager.
			dialog.Callback = delegate(GUIDialog d, GUIDialog.GUIDialogButton button) {
     			if(GameManager.sInstance.Solitaire == null && GameManager.sInstance.MineSweeper == null)
     			{
         			if(button == GUIDialog.GUIDialogButton.Yes){
         				// すでに遊んでる場合は続きから始める
         				GameManager.ShowSolitaire(Solitaire);

						start = true;
         			}
         			else if(button == GUIDialog.GUIDialogButton.No)
         			{
						// Choosing No clears the save flag before opening the coin dialog, so the
						// old game is no longer offered.
						PlayerPrefs.SetInt("SolitaireSave",0);
         				UseCoin.ShowPlaySolitarie(Solitaire);
         			}
    			}
			};
		}
		
		return start;
	}
	
	/// <summary>
	/// マインスイーパープレイ確認ダイアログ
	/// </summary>
	/// <returns></returns>
	public bool CheckMineSweeperGame(){
		bool start = false;
		
		if(GameManager.sInstance.State == GameState.RUNNING && PlayerPrefs.GetInt("MineSweeperSave",0) ==  1)
		{
			GUIDialog dialog = GUIDialog.Show(null, GameString.GetString("GAME_CONTINUE"), GUIDialog.GUIDialogButton.YesNo,true);
			dialog.Callback = delegate(GUIDialog d, GUIDialog.GUIDialogButton button) {
     			if(GameManager.sInstance.Solitaire == null && GameManager.sInstance.MineSweeper == null)
     			{
         			if(button == GUIDialog.GUIDialogButton.Yes){
         				// すでに遊んでる場合は続きから始める
         				GameManager.ShowMineSweeper(MineSweeper);

						start = true;
         			}
         			else if(button == GUIDialog.GUIDialogButton.No)
         			{
						// Mirrors the Solitaire branch: declining clears the MineSweeper save flag
						// and goes to the coin dialog for a new game.
						PlayerPrefs.SetInt("MineSweeperSave",0);
         				UseCoin.ShowPlayMineSweeper(MineSweeper);
         			}
    			}
			};
		}
		
		return start;
	}
	
	
	/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		// The base panel update runs only while no item is in use through ItemController.
		if(ItemController.sInstance.CurrentItem == null)	
		{
			// アイテム使っていないとき
			base.Update();
		}
		
		// コインがたまるまでの時間
		if(PlayerController.sInstance.GetCoin1() < PlayerController.sInstance.MaxDefaultCoinCount)
		{
			// The countdown's parent group is shown only while the coin count is below
			// MaxDefaultCoinCount. Checking active first avoids re-toggling the whole tree every
			// frame.
			if(!TextTime.transform.parent.gameObject.active){ TextTime.transform.parent.gameObject.SetActiveRecursively(true); }
		}
		else
		{
			if(TextTime.transform.parent.gameObject.active){ TextTime.transform.parent.gameObject.SetActiveRecursively(false); }
		}
		
		// SetActiveRecursively above also toggles TextTime itself, so this check follows the coin
		// limit.
		if(TextTime.transform.gameObject.active){
			// The remaining seconds are CoinUpOnline minus the time counted since LastCoinAddDate,
			// with OnlineCoinCalcrateTime added to the current game time. A negative result makes
			// FormatTime return a diagnostic text instead of a clock.
			TextTime.text = FormatTime(PlayerController.sInstance.CoinUpOnline - (Time.time + PlayerController.sInstance.OnlineCoinCalcrateTime - PlayerController.sInstance.LastCoinAddDate));
		}
	}
	
	/// <summary>
	/// ゼロ埋めのフォーマットを作成
	/// </summary>
	/// <returns></returns>
	public static string FormatTime(float time) 
	{
		// A negative time returns the three PlayerController timing values on separate lines
		// instead of mm:ss.
		if(time < 0) {
			return "CoinUpOnline :" + PlayerController.sInstance.CoinUpOnline + System.Environment.NewLine + "OnlineCoinCalcrateTime:" + PlayerController.sInstance.OnlineCoinCalcrateTime + System.Environment.NewLine + "LastCoinAddDate:" + PlayerController.sInstance.LastCoinAddDate;
		}

		string ret = string.Empty;

		// Minutes wrap at 60, so hours are dropped. For example, 125.7 gives 2 minutes and 5
		// seconds, or "02:05", and 3725 also gives "02:05".
		int min = Mathf.FloorToInt( time / 60f % 60f);
		// min / 10 >= 1 holds when min is 10 or more. Smaller values get a leading zero.
		if(min / 10 >= 1) {
			ret += min;
		}
		else{
			ret += "0" + min;
		}

		int sec = Mathf.FloorToInt(time % 60f) ;
		if(sec / 10 >= 1){
			ret += ":" + sec;
		}
		else{
			ret += ":0" + sec;
		}

		return ret;
	}
	
	/// <summary>
	/// OnButtonPressed
	/// </summary>
	/// <param name='iTransform'>
	/// I transform.
	/// </param>
	public override void OnButtonPressed(Transform iTransform)
	{
		// Presses are ignored while the FaceShow or FaceHide animation is playing.
		if(this.animation.isPlaying){return;}

		// チュートリアル中
		if(GUIMainTutoPanel.sInstance != null)
		{
			// Tutorial step 2 accepts only the item button. It opens the item panel and advances
			// to step 3, which GUIRoomItemPanel waits for.
			if(GUIMainTutoPanel.sInstance.StateIndex == 2)
			{
				if(iTransform.name == "Item" || iTransform.name == "ItemNoSelection"){
					// アイテム画面へ
					GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("GUI/GUIRoomItemPanel"));
					GUIRoomItemPanel ip = obj.GetComponent<GUIRoomItemPanel>();
					ip.transform.parent = transform.parent;
					ip.Show();

					GUIMainTutoPanel.sInstance.StateIndex ++;
					GUIMainTutoPanel.sInstance.ShowDialog();
				}
			}
			
			// From step 8 onward, a game button opens the coin dialog and ends the tutorial.
			if(GUIMainTutoPanel.sInstance.StateIndex >= 8)
			{
				if(iTransform.name == "Solitaire"){
					UseCoin.ShowPlaySolitarie(iTransform);

					GUIMainTutoPanel.sInstance.ToDestroy();
				}
				
				if(iTransform.name == "MineSweeper"){
					UseCoin.ShowPlayMineSweeper(iTransform);

					GUIMainTutoPanel.sInstance.ToDestroy();
				}
			}
			
			// During the tutorial, every other button is swallowed here.
			return;
		}
		
		
		// ソリティア
		if(iTransform.name == "Solitaire" && GameManager.sInstance.State == GameState.RUNNING){
			
			// A save flag of 1 means an unfinished game exists, so the continue dialog is shown
			// instead of the coin dialog.
			if(PlayerPrefs.GetInt("SolitaireSave",0) ==  1){
				CheckSolitaireGame();
			}
			else{
				UseCoin.ShowPlaySolitarie(iTransform);
			}
		}

		// マインスイーパー
		if(iTransform.name == "MineSweeper" && GameManager.sInstance.State == GameState.RUNNING)
		{
			if(PlayerPrefs.GetInt("MineSweeperSave",0) ==  1){
				CheckMineSweeperGame();
			}
			else{
				UseCoin.ShowPlayMineSweeper(iTransform);
			}
		}
		
		// コレクションプリーズ
		if(iTransform.name == "Collection"){
			GUIPanelManager.Show("GUIRoomCollectionPanel");
		}
		
		// アイテム
		if(iTransform.name == "Item" || iTransform.name == "ItemNoSelection"){
			
			// Each press creates a new item panel from Resources and parents it next to this panel
			// under the same parent. The item panel destroys itself after hiding.
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("GUI/GUIRoomItemPanel"));
			GUIRoomItemPanel ip = obj.GetComponent<GUIRoomItemPanel>();
			ip.transform.parent = transform.parent;
			ip.Show();
		}
		
		// メニュー
		if(iTransform.name == "Menu"){
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("GUI/GUIRoomMenuPanel"));
			GUIRoomMenuPanel mp = obj.GetComponent<GUIRoomMenuPanel>();
			mp.transform.parent = transform.parent;
			mp.Show();
		}
		
		// ルーム
		if(iTransform.name == "Room"){
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("GUI/GUIRoomRoomPanel"));
			GUIRoomRoomPanel rp = obj.GetComponent<GUIRoomRoomPanel>();
			rp.transform.parent = transform.parent;
			rp.Show();
		}
	}
	
	/// <summary>
	/// OnEnable
	/// </summary>
	void OnEnable()
	{
		// With no selected item (SelectedItemIndex is -1), the item icon is hidden. The null check
		// skips this when PlayerController does not exist yet.
		if(PlayerController.sInstance != null && PlayerController.sInstance.SelectedItemIndex == -1){
			// アイテムを使ってないので削除
			ItemIcon.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// ましおの更新
	/// </summary>
	public void RefreshWithHonor(){
		
		TextPoint.text = PlayerController.sInstance.Point.ToString();
		TextCoin.text  = PlayerController.sInstance.GetCoin().ToString();
		
		CollectionGauge.transform.localScale = new Vector3(PlayerController.sInstance.GetCollectionRate(), 1, 1);
		
		string honorString = PlayerController.sInstance.GetHonor();
		// The honor animation and sound play only when the honor text changes from a non-empty
		// previous value. The first fill after start, when the text is still empty, stays silent.
		if(TextHonor.text != honorString && TextHonor.text != string.Empty){
			
			iTween.PunchScale(HonorBackground.gameObject,
			iTween.Hash(
			"amount",Vector3.one * 1.1f // * 大きさ
			, "time" ,3f          // * 動作時間
			));
			
			SoundController.PlaySE(SEClips.ITEM_MATATABI,2);
		}
		
		TextHonor.text = honorString;
		
		int honor = PlayerController.sInstance.GetHonorIndex();
		// The honor index selects a frame of the default animation clip and shows that frame as a
		// static sprite. The index must be within frameInfos.
		exSpriteAnimClip.FrameInfo info = HonorBackground.GetComponent<exSpriteAnimation>().defaultAnimation.frameInfos[honor];
		HonorBackground.SetSprite(info.atlas, info.index);
	}
	
	/// <summary>
	/// Refresh
	/// </summary>
	public void Refresh(){
		
		// Same update as RefreshWithHonor, but without the honor change effect.
		TextPoint.text = PlayerController.sInstance.Point.ToString();
		TextCoin.text  = PlayerController.sInstance.GetCoin().ToString();
		
		CollectionGauge.transform.localScale = new Vector3(PlayerController.sInstance.GetCollectionRate(), 1, 1);
		
		TextHonor.text = PlayerController.sInstance.GetHonor();
		
		int honor = PlayerController.sInstance.GetHonorIndex();
		exSpriteAnimClip.FrameInfo info = HonorBackground.GetComponent<exSpriteAnimation>().defaultAnimation.frameInfos[honor];
		HonorBackground.SetSprite(info.atlas, info.index);
	}
	
	/// <summary>
	/// Hide
	/// </summary>
	public void Hide()
	{
		// While this animation plays, OnButtonPressed ignores input.
		this.animation.Play("FaceHide");
	}
	
	/// <summary>
	/// Show
	/// </summary>
	public void Show()
	{
		this.animation.Play("FaceShow");
	}
	
	/// <summary>
	/// Escape
	/// </summary>
	public override void OnEscape (){}
}
