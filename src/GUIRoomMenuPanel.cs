/*
 * Runs the room menu, which slides its Foreground away to show one sub-menu at a time: help,
 * settings, share, shop or footprints. ShowSubMenu marks the panel with IsClosed and tweens
 * Foreground up to y 800. ShowSubMenuComplete then hides the Foreground and activates the chosen
 * sub-menu. CloseSubMenu reverses this with a tween back to y 0. CloseSubMenuComplete clears
 * IsClosed, deactivates the sub-menu, destroys the Help object, and removes the footprint list
 * entries. The ItemController object is turned off while the menu is open. sInstance is cleared
 * and the panel destroyed after hiding.
 */
using UnityEngine;

/// <summary>
/// Gui room menu panel.
/// </summary>
public class GUIRoomMenuPanel : GUIPanel {
	
	/// <summary>
	/// Set in Awake and cleared in OnPostHide, so it is null whenever no menu exists.
	/// </summary>
	public static GUIRoomMenuPanel sInstance;
	
    /// <summary>
    ///　サブメニュー
    /// </summary>
    public GameObject SubMenu;
    
    /// <summary>
    /// ヘルプ
    /// </summary>
    public GameObject Help;
    
    /// <summary>
    /// せってい
    /// </summary>
    public GameObject Setting;
    
    /// <summary>
    /// シェア
    /// </summary>
    public GameObject Share;
    
    /// <summary>
    /// ショップ
    /// </summary>
    public GameObject Shop;
    
    /// <summary>
    /// あしあと
    /// </summary>
	public GameObject Ashiato;
    
    /// <summary>
    /// カレントのサブメニュー
    /// </summary>
    public GameObject CurrentSubMenu;
	
	/// <summary>
	/// Awake
	/// </summary>
	public void Awake(){
		sInstance = this;
	}
	
	/// <summary>
	/// Show前
	/// </summary>
	public override void OnPreShow()
	{
		
		// All sub-menus start hidden. The shop is parked at y -760, below the view, with its first
		// child reset.
		SubMenu.SetActiveRecursively(false);
		
		base.OnPreShow ();
		
		ItemController.sInstance.gameObject.active = false;
		
		Shop.transform.localPosition = new Vector3(0, -760, -1);
		
		Shop.transform.GetChild(0).transform.localPosition = Vector3.zero;
		
		// The More button is hidden before the show, after it, and whenever a sub-menu closes.
		Foreground.transform.Find("More").gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Show後
	/// </summary>
	public override void OnPostShow(){
		Foreground.transform.Find("More").gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Hide前
	/// </summary>
	public override void OnPreHide()
	{
		base.OnPreHide();
		
		ItemController.sInstance.gameObject.active = true;
	}
	
	/// <summary>
	/// Hide後
	/// </summary>
	public override void OnPostHide()
	{
		base.OnPostHide();

		Native.SetShopMenuButton(false);

		sInstance = null;

		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Closes the color complete.
	/// </summary>
	public override void CloseColorComplete ()
	{
		// Puts the Foreground back at its rest position before the base close handling.
		Foreground.transform.localPosition = new Vector3(0, 55, -300);
		base.CloseColorComplete ();
	}
	
	/// <summary>
	/// Raises the button pressed event.
	/// </summary>
	/// <param name='iTransform'>
	/// I transform.
	/// </param>
	public override void OnButtonPressed(Transform iTransform){
		
		if(iTransform.name == "Help")
		{
			// A new Help object is created on each press and parked at y -760 under SubMenu.
			// CloseSubMenuComplete destroys it.
			Help = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Help"));
			Help.transform.parent = SubMenu.transform;
			Help.transform.localPosition = new Vector3(0, -760, 0);

			ShowSubMenu(Help);
		}
		else if(iTransform.name == "Setting")
		{
			ShowSubMenu(Setting);
		}
		else if(iTransform.name == "Share")
		{
			ShowSubMenu(Share);
			
			SettingShare();
		}
		else if(iTransform.name == "Shop")
		{
			ShowSubMenu(Shop);
		}
		else if(iTransform.name == "More")
		{
			Native.goDeveloperSite();
		}
		else if(iTransform.name == "Ashiato")
		{			
			// Builds the footprint list before showing it. Its entries are destroyed when the
			// sub-menu closes.
			Ashiato.GetComponent<GUIRoomAshiatoPanel>().CreateList();

			ShowSubMenu(Ashiato);
		}
		else if(iTransform.name == "CloseHelp")
		{
			CloseSubMenu(Help);
		}
		else if(iTransform.name == "CloseSetting")
		{
			CloseSubMenu(Setting);
		}
		else if(iTransform.name == "CloseShare")
		{
			CloseSubMenu(Share);
			
			SettingShare();
		}
		else if(iTransform.name == "CloseShop")
		{
			CloseSubMenu(Shop);
		}
		else if(iTransform.name == "CloseAshiato")
		{
			CloseSubMenu(Ashiato);
		}
		
		// Checked on its own, outside the chain above, and hides the whole menu.
		if(iTransform.name == "Close")
		{
			Hide();
		}
	}
	
	/// <summary>
	/// サブメニューを表示
	/// </summary>
	/// <param name="subMenu"></param>
	public void ShowSubMenu(GameObject subMenu)
	{
		// IsClosed stays true while a sub-menu is shown and is cleared only in
		// CloseSubMenuComplete.
		IsClosed = true;

		subMenu.SetActiveRecursively(true);
		
		// OnEscape reads CurrentSubMenu to decide whether to close a sub-menu or the whole menu.
		CurrentSubMenu = subMenu;
		
		iTween.MoveTo(Foreground.gameObject, 
		              iTween.Hash("y",800
		            , "islocal"   ,true
		            , "time"      ,0.5f
		            , "oncompletetarget" ,this.gameObject
		            , "oncomplete"       ,"ShowSubMenuComplete"
		            , "oncompleteparams" ,subMenu
		            , "easeType"         , iTween.EaseType.easeOutBack)
		              );
	}
	
	/// <summary>
	/// シェアのための初期化
	/// </summary>
	private void SettingShare(){
	}
	
	/// <summary>
	/// サブメニュー表示完了
	/// </summary>
	/// <param name="subMenu"></param>
	public void ShowSubMenuComplete(GameObject subMenu)
	{
		// メニューは非表示にする
		Foreground.gameObject.SetActiveRecursively(false);
		
		// サブメニューを表示
		subMenu.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// サブメニューを閉じる
	/// </summary>
	/// <param name="subMenu"></param>
	public void CloseSubMenu(GameObject subMenu)
	{
		CurrentSubMenu = null;
		
		// Turning every sub-menu off and then the closing one back on keeps only that one visible
		// while the Foreground slides back to y 0.
		Foreground.SetActiveRecursively(true);
		Foreground.transform.Find("More").gameObject.SetActiveRecursively(false);
		
		SubMenu.gameObject.SetActiveRecursively(false);
		subMenu.SetActiveRecursively(true);
		
		iTween.MoveTo(Foreground.gameObject, 
		              iTween.Hash("y",0
		            , "islocal"   ,true
		            , "time"      ,0.5f
		            , "oncompletetarget" ,this.gameObject
		            , "oncomplete"       ,"CloseSubMenuComplete"
		            , "oncompleteparams" ,subMenu
		            , "easeType"         , iTween.EaseType.easeOutBack)
		              );
	}
	
	/// <summary>
	/// サブメニューを閉じる完了
	/// </summary>
	/// <param name="subMenu"></param>
	public void CloseSubMenuComplete(GameObject subMenu)
	{
		IsClosed = false;
		
		subMenu.SetActiveRecursively(false);
		
		Destroy(Help);
		Native.SetShopMenuButton(false);
		
		// For the footprint sub-menu, every created list entry is destroyed, so the next
		// CreateList starts empty.
		GUIRoomAshiatoPanel ashiato = subMenu.GetComponent<GUIRoomAshiatoPanel>();
		if(ashiato != null){
			for(int i=0;i<ashiato.ScrollViewContent.transform.childCount;i++){
				Destroy(ashiato.ScrollViewContent.transform.GetChild(i).gameObject);
			}
		}
	}
	
	/// <summary>
	/// Escape
	/// </summary>
	public override void OnEscape()
	{
		// With no sub-menu open, Escape closes the menu. With help open, it closes help only when
		// no help sub-page is showing. Any other sub-menu closes directly.
		if(CurrentSubMenu == null){
			base.OnEscape();
		}
		else{
			// ヘルプのみサブページがあるのでその場合は閉じるボタンと戻るボタンは同じ意味に
			GUIRoomSubMenuHelpPanel help = CurrentSubMenu.GetComponent<GUIRoomSubMenuHelpPanel>();
			if(help != null){
				if(help.SubPanel == null){
					CloseSubMenu(CurrentSubMenu);
				}
			}
			else{
				CloseSubMenu(CurrentSubMenu);
			}
		}
	}
}
