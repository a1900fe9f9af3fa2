/*
 * Defines the 伝票処理 menu as arguments to com.frmMenu.
 */
namespace Menu3
{
	/// <summary>
	/// 伝票処理メニュー
	/// </summary>
	public class frmMenu3 : com.frmMenu
	{
		/// <summary>
		/// Four label and identifier pairs follow the title and 戻る pair.
		/// </summary>
		public frmMenu3()
			: base("伝票処理", "戻る", "GaikoMenu",
				"伝票削除", "DenMtn",
				"検索", "Kensaku",
				"合計一覧表", "GokeiList",
				"商品分析表", "BunsekiList")
		{
		}
	}
}
