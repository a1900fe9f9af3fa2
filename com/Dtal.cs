/*
 * Each column of a slip detail record sits in its own public string field, so quantities and
 * amounts such as SURYO, TANKA and KINGAKU stay text until a reader parses them, and any field not
 * set is null.
 */
namespace com
{
	/// <summary>
	/// 伝票明細（dtal.txt の１行）
	/// </summary>
	public class Dtal
	{
		public string DENNO;
		public string EDA;
		public string UKEBI;
		public string UKEJI;
		public string KBAN;
		public string TAG;
		public string SBAN;
		public string BUNRUI;
		public string BUNSEKI;
		public string ARAI;
		public string ZKBN;
		public string IRO;
		public string GARA;
		public string SURYO;
		public string TANKA;
		public string KINGAKU;
		public string SIYO;
		public string TKBN;
		public string KIZU;
		public string SIMI;
		public string BTN;
		public string KYU;
		public string YOTEIBI;
		public string YOTEIJI;
		public string KNAME;
		public string SNAME;
	}

}
