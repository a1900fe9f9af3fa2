namespace TantoSel
{
	/// <summary>
	/// TantoSel の概要の説明です。
	/// </summary>
	public class TantoSel
	{
		/// <summary>
		/// Has no members beyond this constructor, which does nothing.
		/// </summary>
		public TantoSel()
		{
		}
	}
}
