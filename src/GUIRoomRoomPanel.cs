/// <summary>
/// ルーム画面（中身はこのコードにない）
/// </summary>
public class GUIRoomRoomPanel : GUIPanel {
}
