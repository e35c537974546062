using UnityEngine;

/// <summary>
/// ゲーム開始確認ダイアログ（チケット消費）：この画面では使わない
/// </summary>
public class TicketRequestDialog : MonoBehaviour {
}
