using System;

namespace com
{
	/// <summary>
	/// 発行元（会社）
	/// </summary>
	public class Corp
	{
		public String CODE;
		public String NAME;
	}

}
