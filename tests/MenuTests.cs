/*
 * Tests of the menu. While the menu is open it hides the item controller. Each sub menu moves the
 * menu's foreground away and then brings it back. The back key closes the open sub menu first, and
 * then the menu.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu (GUIRoomMenuPanel).</summary>
public class MenuTests {
	static GUIRoomMenuPanel Menu => GUIRoomMenuPanel.sInstance;

	[Fact]
	public void OpensWithSubMenusHiddenAndCloses(){
		Room.Played();
		Room.Run("tap Menu");
		// While the menu is open, each sub menu is inactive, More is hidden and the item
		// controller is hidden.
		foreach(Transform sub in Menu.SubMenu.transform.children){ Assert.False(sub.gameObject.active); }
		Assert.False(Room.Find("More").active);
		Assert.False(ItemController.sInstance.gameObject.active);
		Assert.Contains("log: Native.SetShopMenuButton False", Room.Run("tap Close"));
		Assert.Null(Room.Find("GUIRoomMenuPanel"));
		Assert.True(ItemController.sInstance.gameObject.active);
	}

	[Theory]
	[InlineData("Help")]
	[InlineData("Setting")]
	[InlineData("Share")]
	[InlineData("Shop")]
	[InlineData("Ashiato")]
	public void SubMenuShowsAndItsCloseBringsTheMenuBack(string name){
		// Opening a sub menu moves the foreground to y 800 and deactivates it. Closing restores
		// both. Only Help is expected to be destroyed instead of hidden.
		Room.Played();
		Room.Run("tap Menu", "tap " + name);
		GameObject sub = Room.Find(name + "Panel");
		Assert.True(sub.active);
		Assert.Equal(800f, Menu.Foreground.transform.localPosition.y);
		Assert.False(Menu.Foreground.active);
		Room.Run("tap Close" + name);
		Assert.Equal(0f, Menu.Foreground.transform.localPosition.y);
		Assert.True(Menu.Foreground.active);
		Assert.False(Room.Find("More").active);
		Assert.False(sub.active);
		Assert.Equal(name == "Help", sub.destroyed);
	}

	[Fact]
	public void AshiatoListsTheDaysAndCloseRemovesThem(){
		Room.Played("Ashiato=2026/01/02,2026/01/03,\n");
		Assert.Contains("Day1: 2026/01/02\nDay2: 2026/01/03\n", Room.Run("tap Menu", "tap Ashiato"));
		Room.Run("tap CloseAshiato");
		// Closing Ashiato leaves no children under ScrollViewContent.
		Assert.Equal(0, Room.Find("ScrollViewContent").transform.childCount);
	}

	[Fact]
	public void MoreOpensTheDevelopersSite(){
		Room.Played();
		Room.Run("tap Menu");
		Engine.Log.Clear();
		// More is inactive while the menu is open, so the handler is called directly with its
		// transform.
		Menu.OnButtonPressed(Room.Find("More").transform);
		Assert.Equal(new[] { "Native.goDeveloperSite" }, Engine.Log);
	}

	[Fact]
	public void BackKeyClosesTheSubMenuThenTheMenu(){
		Room.Played();
		Room.Run("tap Menu", "tap Setting", "back");
		Assert.Null(Menu.CurrentSubMenu);
		Assert.True(Menu.Foreground.active);
		Room.Run("tap Help");
		// While Help has an open page, back keeps Help as the current sub menu. Once the page is
		// cleared, back closes Help, and one more back closes the menu and clears sInstance.
		Menu.Help.GetComponent<GUIRoomSubMenuHelpPanel>().SubPanel = new GameObject("Page");
		Room.Run("back");
		Assert.Equal(Menu.Help, Menu.CurrentSubMenu);
		Menu.Help.GetComponent<GUIRoomSubMenuHelpPanel>().SubPanel = null;
		Room.Run("back");
		Assert.Null(Menu.CurrentSubMenu);
		Assert.Contains("log: Native.SetShopMenuButton False", Room.Run("back"));
		Assert.Null(Menu);
	}
}
