/*
 * Holds the game state and the shown mini-game objects. On the first launch of each day, Start
 * opens the tutorial if there is no Ashiato record at all, or the login bonus otherwise, then
 * appends today and saves. ShowSolitaire and ShowMineSweeper instantiate the game prefab, set
 * PlayedOnce, save and hide the face panel.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲームの進行
/// </summary>
public class GameManager : MonoBehaviour {
	
	public static GameManager sInstance;
	
	public GameState State = GameState.RUNNING;
	
	/// <summary>
	/// 表示中のソリティア
	/// </summary>
	[NonSerialized]public GameObject Solitaire;
	
	/// <summary>
	/// 表示中のマインスイーパー
	/// </summary>
	[NonSerialized]public GameObject MineSweeper;
	
	void Awake(){
		sInstance = this;
	}
	
	/// <summary>
	/// 起動：初回はチュートリアル、その日の初回はログインボーナス。起動した日はあしあと
	/// </summary>
	void Start()
	{
		string today = DateTime.Now.ToString("yyyy/MM/dd");
		string days = PlayerPrefs.GetString("Ashiato", string.Empty);
		// A day already recorded opens nothing and appends nothing, so each day is stored once.
		if(days.Contains(today)){ return; }
		
		if(days == string.Empty){
			// Created but not shown: the tutorial is no GUIPanel, and its Awake shows its first
			// text.
			GUIPanelManager.Create("GUIMainTutoPanel");
		}
		else{
			GUIRoomLoginBonusPanel bonus = GUIPanelManager.Create("GUIRoomLoginBonusPanel").GetComponent<GUIRoomLoginBonusPanel>();
			bonus.IsBoot = true;
			bonus.Show();
		}
		
		// Each day ends with a comma, the separator the Ashiato panel splits on.
		PlayerPrefs.SetString("Ashiato", days + today + ",");
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// ソリティアを表示
	/// </summary>
	public static void ShowSolitaire(Transform button)
	{
		sInstance.Solitaire = ShowGame("Prefab/Solitaire");
	}
	
	/// <summary>
	/// マインスイーパーを表示
	/// </summary>
	public static void ShowMineSweeper(Transform button)
	{
		sInstance.MineSweeper = ShowGame("Prefab/MineSweeper");
	}
	
	static GameObject ShowGame(string path)
	{
		GameObject game = (GameObject)GameObject.Instantiate(Resources.Load(path));
		
		PlayerController.sInstance.PlayedOnce = true;
		PlayerController.SaveGame();
		
		GUIRoomFacePanel.sInstance.Hide();
		return game;
	}
}
