using UnityEngine;

/// <summary>
/// パネルをぶら下げる GUI のルート
/// </summary>
public class GUIPanelManager : MonoBehaviour {
	
	public static GUIPanelManager sInstance;
	
	void Awake(){
		sInstance = this;
	}
	
	/// <summary>
	/// "GUI/"+name をルートの下に作る
	/// </summary>
	public static GameObject Create(string name)
	{
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("GUI/" + name));
		obj.transform.parent = sInstance.transform;
		return obj;
	}
	
	/// <summary>
	/// パネルを作って表示
	/// </summary>
	public static void Show(string name)
	{
		Create(name).GetComponent<GUIPanel>().Show();
	}
}
