/*
 * Holds one record as public strings, with six TANKA columns kept as text that must be parsed
 * before numeric use.
 */
namespace com
{
	/// <summary>
	/// WORKファイル用
	/// </summary>
	public class Wash
	{
		public string SBAN;
		public string BUNRUI;
		public string HINMEI;
		public string SIYO;
		public string BUNSEKI;
		public string ARAI;
		public string ZKBN;
		public string TANKA1;
		public string TANKA2;
		public string TANKA3;
		public string TANKA4;
		public string TANKA5;
		public string TANKA6;
	}
}
