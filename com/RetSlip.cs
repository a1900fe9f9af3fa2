/*
 * Holds one record as public string fields plus an int SW; it only carries values, so parsing
 * happens in callers.
 */
namespace com
{
	/// <summary>
	/// 売掛出庫積込ファイル
	/// </summary>
	public class RetSlip
	{
		public string DENNO;
		public string EDA;
		public string UKEBI;
		public string KBAN;
		public string TAG;
		public string SBAN;
		public string IRO;
		public string GARA;
		public string SURYO;
		public string SIYO;
		public string SIABI;
		public string HENBI;
		public string KINGAKU;
		public string COMMENT;
		public string HINMEI;
		public string ZKBN;
		public int SW;
	}
}
