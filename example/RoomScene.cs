// Unity's part, which the engine would load from the game's assets: the room scene and the prefabs, built in code
// with the names the scripts look up and their fields wired (art is blank), and the frames, taps and back key.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds the scene and drives it. Build registers the prefab factories and creates the root
/// objects. Command turns one input line into a tap, a back key or frames, and Report prints the
/// screen. All of this state lives in Engine, so Build must run before Command or Report.
/// </summary>
public static class RoomScene {
	/// <summary>
	/// Length of each simulated frame in seconds; Time.time grows by this much per frame, so "wait
	/// 1" runs 10 frames.
	/// </summary>
	const float FrameTime = 0.1f;

	/// <summary>Loads the room scene anew: Awake, OnEnable, one frame.</summary>
	public static void Build(){
		// Reset empties the object list, prefabs, pending Invoke calls and log, sets Time.time to
		// 0 and rereads PlayerPrefs from the file, so it must come before any prefab or object
		// below.
		Engine.Reset();
		// Keys are the paths Resources.Load receives (GUIPanelManager.Create prefixes "GUI/");
		// each factory builds a new object on every load, so each dialog opened is a separate
		// object.
		Engine.Prefabs["GUI/GUIRoomItemPanel"] = ItemPanel;
		Engine.Prefabs["GUI/GUIRoomMenuPanel"] = MenuPanel;
		Engine.Prefabs["GUI/GUIRoomRoomPanel"] = () => Panel<GUIRoomRoomPanel>("GUIRoomRoomPanel").gameObject;
		Engine.Prefabs["GUI/GUIRoomCollectionPanel"] = () => Panel<GUIPanel>("GUIRoomCollectionPanel").gameObject;
		Engine.Prefabs["GUI/GUIDialog"] = Dialog;
		Engine.Prefabs["GUI/GUIMainTutoPanel"] = Tutorial;
		Engine.Prefabs["GUI/GUIRoomLoginBonusPanel"] = LoginBonus;
		Engine.Prefabs["Prefab/Help"] = () => SubPanel("Help", null).AddComponent<GUIRoomSubMenuHelpPanel>().gameObject;
		Engine.Prefabs["Prefab/Solitaire"] = () => new GameObject("SolitaireGame");
		Engine.Prefabs["Prefab/MineSweeper"] = () => new GameObject("MineSweeperGame");

		// Creation order is the order of Engine.All, and so of Awake and, each frame, of Start and
		// Update; every Awake finishes before the first frame, so GameManager.Start can use
		// GUIPanelManager.sInstance.
		Make<PlayerController>("PlayerController", null);
		ItemController items = Make<ItemController>("ItemController", null);
		// Four items with Index 0 to 3 and Price i*100, so item 3 costs 300; four matches the item
		// panel's rows and PlayerController.ItemCount.
		items.Items = Enumerable.Range(0, 4).Select(i => new ItemInfo { Index = i, Price = i * 100 }).ToArray();
		items.Fukidashi = Make<exSprite>("Fukidashi", items.transform);
		SoundController sound = Make<SoundController>("SoundController", null);
		// Three channels named SE0 to SE2; SoundController.PlaySE indexes this array, so its
		// channel must be 0 to 2.
		sound.Channels = Enumerable.Range(0, 3).Select(i => Make<AudioSource>("SE" + i, sound.transform)).ToArray();
		sound.Clips = new AudioClip[] { new AudioClip { name = "ITEM_MATATABI" } };
		Make<GameManager>("GameManager", null);
		Face(Make<GUIPanelManager>("GUI", null).transform);

		// Only roots are woken, since Wake walks each root's children; ToArray copies the list
		// first because objects made during Awake join Engine.All, and changing a List during
		// foreach throws.
		foreach(GameObject root in Engine.All.Where(o => o.transform.parent == null).ToArray()){ Engine.Wake(root); }
		Engine.Frame(FrameTime);
	}

	/// <summary>tap NAME, back or wait SECONDS; then what the screen shows.</summary>
	public static string Command(string line){
		// At most two parts, so a name may hold spaces: "tap Row 1" gives "tap" and "Row 1"; an
		// empty line falls through to the help text.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		if(words[0] == "tap" && words.Length == 2){
			// Engine.All is oldest first, so the newest active object with that name wins, e.g.
			// the Close of the panel made last; only the object's own active flag is checked.
			GameObject target = Engine.All.LastOrDefault(o => o.active && o.name == words[1]);
			if(target == null){ return "no active object named " + words[1] + "\n"; }
			// SendMessageUpwards calls the method on the target and on each ancestor, so the panel
			// holding the button gets it with the button's transform and checks its name.
			target.transform.SendMessageUpwards("OnButtonDown", target.transform);
			target.transform.SendMessageUpwards("OnButtonPressed", target.transform);
			Engine.Frame(FrameTime);
		}
		else if(words[0] == "back"){
			// Frame clears BackKey at its end, so GetKeyDown(Escape) is true for this one frame
			// only.
			Engine.BackKey = true;
			Engine.Frame(FrameTime);
		}
		else if(words[0] == "wait" && words.Length == 2){
			// Parsed with the invariant culture, so "0.5" works in any locale, then rounded to
			// frames: "wait 0.5" runs 5, zero or less runs none, and a non-number throws.
			for(int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); frames > 0; frames--){ Engine.Frame(FrameTime); }
		}
		else{
			// An unknown command runs no frame and keeps the log for the next report.
			return "commands: tap NAME, back, wait SECONDS\n";
		}
		return Report();
	}

	/// <summary>The open panels, each active text as name: text, and what was logged since.</summary>
	public static string Report(){
		StringBuilder report = new StringBuilder("panels:");
		// GetComponent<GUIPanel> also matches subclasses such as GUIDialog; the tutorial is not a
		// GUIPanel and shows only through its text.
		foreach(GameObject obj in Engine.All.Where(o => o.active && o.GetComponent<GUIPanel>() != null)){ report.Append(" " + obj.name); }
		report.AppendLine();
		foreach(exSpriteFont font in Engine.All.Where(o => o.active).Select(o => o.GetComponent<exSpriteFont>())){
			if(font != null && font.text != string.Empty){ report.AppendLine(font.name + ": " + font.text); }
		}
		foreach(string log in Engine.Log){ report.AppendLine("log: " + log); }
		// Clearing the log means each report shows only what was logged since the previous one.
		Engine.Log.Clear();
		return report.ToString();
	}

	static GameObject Make(string name, Transform parent){
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		return obj;
	}

	static T Make<T>(string name, Transform parent) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

	static exSpriteFont Text(string name, Transform parent) => Make<exSpriteFont>(name, parent);

	/// <summary>
	/// Every panel gets a Foreground child, because GUIPanel.OnPreShow activates it and GUIDialog
	/// finds its buttons under it.
	/// </summary>
	static T Panel<T>(string name) where T : GUIPanel, new() {
		T panel = Make<T>(name, null);
		panel.Foreground = Make("Foreground", panel.transform);
		return panel;
	}

	/// <summary>A sub-menu with its close button, "Close" + name.</summary>
	static GameObject SubPanel(string name, Transform parent){
		GameObject panel = Make(name + "Panel", parent);
		Make("Close" + name, panel.transform);
		return panel;
	}

	/// <summary>An animation clip of count frames, the sprite's frames in order.</summary>
	static exSprite Frames(exSprite sprite, int count){
		// Frame i of the clip shows sprite index i. ItemController.ChangeItemForShow reads
		// frameInfos[SelectedItemIndex], so the item icon needs one frame per item, four in all.
		// The honor sprite gets five, as many as honor levels 0 to 4.
		exSpriteAnimClip clip = sprite.gameObject.AddComponent<exSpriteAnimation>().defaultAnimation = new exSpriteAnimClip();
		for(int i = 0; i < count; i++){ clip.frameInfos.Add(new exSpriteAnimClip.FrameInfo { atlas = new exAtlas(), index = i }); }
		return sprite;
	}

	static void Face(Transform gui){
		GUIRoomFacePanel face = Make<GUIRoomFacePanel>("GUIRoomFacePanel", gui);
		face.gameObject.AddComponent<Animation>();
		face.UseCoin = face.gameObject.AddComponent<CoinRequestDialog>();
		Transform up = Make("UI_UP", face.transform).transform;
		Transform coinBack = Make("CoinBack", up).transform;
		face.TextCoin = Text("TextCoin", coinBack);
		face.TextTime = Text("TextTime", Make("TimeGroup", coinBack).transform);
		face.TextPoint = Text("TextPoint", up);
		face.TextHonor = Text("TextHonor", up);
		face.HonorBackground = Frames(Make<exSprite>("Honor", up), 5);
		Transform collection = Make("Collection", up).transform;
		face.CollectionGauge = Make("CollectionGauge", collection);
		face.CollectionNew = Make("CollectionNew", collection);
		face.Solitaire = GameButton("Solitaire", face.transform);
		face.MineSweeper = GameButton("MineSweeper", face.transform);
		face.ItemIcon = Frames(Make<exSprite>("ItemIcon", Make("Item", face.transform).transform), 4).gameObject;
		Make("Menu", face.transform);
		Make("Room", face.transform);
	}

	/// <summary>The game buttons are drawn smaller on phones.</summary>
	static Transform GameButton(string name, Transform parent){
		exSprite button = Make<exSprite>(name, parent);
		button.scale = new Vector2(0.9f, 0.9f);
		return button.transform;
	}

	static GameObject ItemPanel(){
		GUIRoomItemPanel panel = Panel<GUIRoomItemPanel>("GUIRoomItemPanel");
		Transform foreground = panel.Foreground.transform;
		panel.Items = new ItemInfoButton[4];
		for(int i = 0; i < 4; i++){
			// Row i gets Index i, the slot ItemInfoButton.Init reads in ItemCount; rows sit 100
			// units apart, so Row2 is at y = -200.
			ItemInfoButton row = panel.Items[i] = Make<ItemInfoButton>("Row" + i, foreground);
			row.Index = i;
			row.transform.localPosition = new Vector3(0, -100f * i, 0);
			row.NameShow = Text("ITEM_NAME" + (i + 1), row.transform);
			foreach(string name in new[] { "Manzoku", "Nagamochi", "GET_FROM_SHOP" }){ Text(name, row.transform); }
			row.CountText = Text("Count", row.transform);
			row.UseButton = Make<exSprite>("Use_" + (i + 1), row.transform);
			row.UseLabel = Text("Label", row.UseButton.transform);
			// Row 0 has no Get or Buy button; rows 1 to 3 get Get_2 to Get_4 and Buy_2 to Buy_4.
			if(i > 0){
				Make("Get_" + (i + 1), row.transform);
				Make("Buy_" + (i + 1), row.transform);
			}
		}
		panel.Fukidashi = Make("Fukidashi", foreground).transform;
		panel.HavePoint = Text("HavePoint", foreground);
		panel.TextPoint = Text("TextPoint", foreground);
		Make("Close", foreground);
		return panel.gameObject;
	}

	static GameObject MenuPanel(){
		GUIRoomMenuPanel menu = Panel<GUIRoomMenuPanel>("GUIRoomMenuPanel");
		foreach(string name in new[] { "Help", "Setting", "Share", "Shop", "Ashiato", "More", "Close" }){ Make(name, menu.Foreground.transform); }
		// SubMenu hangs off the menu root, not its Foreground, so showing the menu does not switch
		// its sub-panels on.
		Transform sub = (menu.SubMenu = Make("SubMenu", menu.transform)).transform;
		menu.Setting = SubPanel("Setting", sub);
		menu.Share = SubPanel("Share", sub);
		GUIRoomSubMenuShopPanel shop = Panel<GUIRoomSubMenuShopPanel>("ShopPanel");
		shop.transform.parent = sub;
		Make("CloseShop", shop.Foreground.transform);
		Make("LoginBonus", shop.Foreground.transform);
		menu.Shop = shop.gameObject;
		menu.Ashiato = SubPanel("Ashiato", sub);
		menu.Ashiato.AddComponent<GUIRoomAshiatoPanel>().ScrollViewContent = Make("ScrollViewContent", menu.Ashiato.transform);
		return menu.gameObject;
	}

	static GameObject Dialog(){
		GUIDialog dialog = Panel<GUIDialog>("GUIDialog");
		dialog.Text = Text("Text", dialog.Foreground.transform);
		// These names must equal GUIDialogButton names: Show finds them with ToString and
		// OnButtonPressed parses the tapped name back.
		foreach(string name in new[] { "Ok", "Yes", "No" }){ Make(name, dialog.Foreground.transform); }
		return dialog.gameObject;
	}

	static GameObject Tutorial(){
		GUIMainTutoPanel tutorial = Make<GUIMainTutoPanel>("GUIMainTutoPanel", null);
		tutorial.Text = Text("TutoMessage", tutorial.transform);
		return tutorial.gameObject;
	}

	static GameObject LoginBonus(){
		GUIRoomLoginBonusPanel bonus = Panel<GUIRoomLoginBonusPanel>("GUIRoomLoginBonusPanel");
		Transform card = bonus.Foreground.transform;
		card.name = "Card";
		bonus.DateCount = Text("DateCount", card);
		bonus.LoginBonusCaption = Text("LoginBonusCaption", card);
		bonus.StampList = Enumerable.Range(1, 7).Select(i => Make("Stamp" + i, card)).ToArray();
		bonus.particle = Make("particle", card);
		return bonus.gameObject;
	}
}
