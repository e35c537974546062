/*
 * Base class for panels. Show runs OnPreShow then OnPostShow; Hide runs OnPreHide then
 * CloseColorComplete, which by default calls OnPostHide to turn the whole panel off. Subclasses
 * override these steps. Update turns the back key into OnEscape, which hides the panel unless
 * overridden.
 */
using UnityEngine;

/// <summary>
/// パネルの基底
/// </summary>
public class GUIPanel : MonoBehaviour {
	
	/// <summary>
	/// 前面
	/// </summary>
	public GameObject Foreground;
	
	/// <summary>
	/// 閉じているか
	/// </summary>
	[System.NonSerialized]public bool IsClosed;
	
	public virtual void Start(){}
	
	/// <summary>
	/// 戻るキー
	/// </summary>
	public void Update()
	{
		// Each active panel's Update sees the same key-down frame, so one press can reach several
		// open panels.
		if(Input.GetKeyDown(KeyCode.Escape)){
			OnEscape();
		}
	}
	
	/// <summary>
	/// 表示
	/// </summary>
	public void Show()
	{
		OnPreShow();
		OnPostShow();
	}
	
	/// <summary>
	/// 非表示
	/// </summary>
	public void Hide()
	{
		OnPreHide();
		CloseColorComplete();
	}
	
	public virtual void OnPreShow()
	{
		gameObject.active = true;
		// Foreground is turned back on with all its children, since OnPostHide switched off the
		// whole tree.
		Foreground.SetActiveRecursively(true);
	}
	
	public virtual void OnPostShow(){}
	
	public virtual void OnPreHide(){}
	
	public virtual void OnPostHide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// 閉じる演出の完了
	/// </summary>
	public virtual void CloseColorComplete()
	{
		OnPostHide();
	}
	
	public virtual void OnButtonPressed(Transform iTransform){}
	
	public virtual void OnButtonDown(Transform iTransform){}
	
	public virtual void OnEscape()
	{
		Hide();
	}
}
