/*
 * Defines the データ保守 menu as arguments to com.frmMenu.
 */
namespace Menu5
{
	/// <summary>
	/// データ保守メニュー
	/// </summary>
	public class frmMenu5 : com.frmMenu
	{
		/// <summary>
		/// "EnvMtn" here matches frmEnvMtn, which sets ProgID to "Menu5" on close.
		/// </summary>
		public frmMenu5()
			: base("データ保守", "戻る", "GaikoMenu",
				"データ交換", "DataExchange",
				"環境設定", "EnvMtn",
				"インデックス再編成", "IdxMake",
				"単価作成", "TankaMake")
		{
		}
	}
}
