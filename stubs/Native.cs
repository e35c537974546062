// Stand-in for the phone's native plug-in (iOS/Android): it logs what it was asked.
using UnityEngine;

public class Native {
	public static void SetShopMenuButton(bool show){ Debug.Log("Native.SetShopMenuButton " + show); }

	public static void goDeveloperSite(){ Debug.Log("Native.goDeveloperSite"); }
}
