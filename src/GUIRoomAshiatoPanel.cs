/*
 * Adds one text row per saved launch day under ScrollViewContent, read from the comma-joined
 * Ashiato pref that GameManager appends to.
 */
using System;
using UnityEngine;

/// <summary>
/// あしあと（起動した日）
/// </summary>
public class GUIRoomAshiatoPanel : MonoBehaviour {
	
	/// <summary>
	/// 行を並べる所
	/// </summary>
	public GameObject ScrollViewContent;
	
	/// <summary>
	/// あしあとの行を作る
	/// </summary>
	public void CreateList()
	{
		// RemoveEmptyEntries drops the empty part after the trailing comma: "a,b," gives two rows.
		string[] days = PlayerPrefs.GetString("Ashiato", string.Empty).Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
		for(int i=0; i<days.Length; i++){
			GameObject row = new GameObject("Day" + (i + 1));
			row.transform.parent = ScrollViewContent.transform;
			row.transform.localPosition = new Vector3(0, -40f * i, 0);
			row.AddComponent<exSpriteFont>().text = days[i];
		}
	}
}
