using System;

namespace com
{
	/// <summary>
	/// 地区マスタファイル
	/// </summary>
	public class Route
	{
		/// <summary>
		/// Both the code and the name are kept as strings.
		/// </summary>
		public String CODE;
		public String NAME;
	}
}
