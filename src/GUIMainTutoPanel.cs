using UnityEngine;

/// <summary>
/// チュートリアル
/// </summary>
public class GUIMainTutoPanel : MonoBehaviour {
	
	public static GUIMainTutoPanel sInstance;
	
	/// <summary>
	/// 今のステップ（2: アイテム、3: 使う、8: ゲームを待つ）
	/// </summary>
	[System.NonSerialized]public int StateIndex;
	
	/// <summary>
	/// 説明テキスト
	/// </summary>
	public exSpriteFont Text;
	
	void Awake(){
		sInstance = this;
		ShowDialog();
	}
	
	/// <summary>
	/// 今のステップの説明を表示
	/// </summary>
	public void ShowDialog()
	{
		Text.text = GameString.GetString("TUTORIAL_" + StateIndex);
	}
	
	/// <summary>
	/// 説明だけのステップはタップで進む
	/// </summary>
	public void OnButtonPressed(Transform iTransform)
	{
		if(StateIndex == 2 || StateIndex == 3 || StateIndex >= 8){ return; }
		
		StateIndex ++;
		ShowDialog();
	}
	
	/// <summary>
	/// チュートリアル終了
	/// </summary>
	public void ToDestroy()
	{
		sInstance = null;
		Destroy(gameObject);
	}
}
