/// <summary>
/// 効果音（SoundController.Clips の並び）
/// </summary>
public enum SEClips {
	ITEM_MATATABI
}
