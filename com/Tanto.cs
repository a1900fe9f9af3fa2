using System;

namespace com
{
	/// <summary>
	/// 担当者マスタファイル
	/// </summary>
	public class Tanto
	{
		/// <summary>
		/// Both the code and the name are kept as strings.
		/// </summary>
		public String CODE;
		public String NAME;
	}

}
