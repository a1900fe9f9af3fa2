/*
 * Defines the 帳票印刷 menu as arguments to com.frmMenu.
 */
namespace Menu4
{
	/// <summary>
	/// 帳票印刷メニュー
	/// </summary>
	public class frmMenu4 : com.frmMenu
	{
		/// <summary>
		/// Five label and identifier pairs follow the title and 戻る pair.
		/// </summary>
		public frmMenu4()
			: base("帳票印刷", "戻る", "GaikoMenu",
				"日計表", "Nippo",
				"預り明細表", "Meisai",
				"入金一覧表", "NyukinList",
				"至急品一覧表", "SikyuList",
				"未定品一覧表", "MiteiList")
		{
		}
	}
}
