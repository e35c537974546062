using UnityEngine;

/// <summary>
/// ヘルプ
/// </summary>
public class GUIRoomSubMenuHelpPanel : MonoBehaviour {
	
	/// <summary>
	/// 開いているヘルプのページ
	/// </summary>
	public GameObject SubPanel;
}
