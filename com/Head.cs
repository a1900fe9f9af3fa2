/*
 * Holds one slip record as public string fields, numeric-looking columns included, so values such
 * as KINGAKU or RITU must be parsed before any arithmetic.
 */
namespace com
{
	/// <summary>
	/// 伝票（head.txt の１行）
	/// </summary>
	public class Head
	{
		public string DENNO;
		public string UKEBI;
		public string UKEJI;
		public string KBAN;
		public string TENSU;
		public string KINGAKU;
		public string SHOHIZEI;
		public string RITU;
		public string WARIBIKI;
		public string NEBIKI;
		public string AZUKARI;
		public string NYUKIN;
		public string YOTEIBI;
		public string YOTEIJI;
		public string KNAME;
	}

}
