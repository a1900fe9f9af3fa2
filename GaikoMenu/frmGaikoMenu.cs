/*
 * Defines the main menu entirely as arguments to com.frmMenu.
 */
namespace GaikoMenu
{
	/// <summary>
	/// メインメニュー
	/// </summary>
	public class frmGaikoMenu : com.frmMenu
	{
		/// <summary>
		/// Passes "終了" and "End" where the sub-menus pass "戻る" and "GaikoMenu".
		/// </summary>
		public frmGaikoMenu()
			: base("メインメニュー", "終了", "End",
				"顧客選択", "ClientSel",
				"日常設定", "Menu1",
				"伝票処理", "Menu3",
				"帳票印刷", "Menu4",
				"データ保守", "Menu5",
				"終了", "End")
		{
		}
	}
}
