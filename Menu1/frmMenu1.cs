/*
 * Defines the 日常設定 menu entirely as arguments to com.frmMenu.
 */
namespace Menu1
{
	/// <summary>
	/// 日常設定メニュー
	/// </summary>
	public class frmMenu1 : com.frmMenu
	{
		/// <summary>
		/// Six label and identifier pairs follow the title and the 戻る pair.
		/// </summary>
		public frmMenu1()
			: base("日常設定", "戻る", "GaikoMenu",
				"ルート選択", "RouteSel",
				"定番選択", "StandSel",
				"担当者選択", "TantoSel",
				"伝票メッセージ設定", "Memo",
				"日付設定", "DateSet",
				"新規顧客登録", "ClientNew")
		{
		}
	}
}
