/// <summary>
/// アイテムの情報
/// </summary>
[System.Serializable]
public class ItemInfo {
	public int Index;
	public int Price;
}
