
namespace MiteiList
{
	/// <summary>
	/// MiteiList の概要の説明です。
	/// </summary>
	public class MiteiList
	{
		/// <summary>
		/// This class holds nothing, and its constructor does nothing.
		/// </summary>
		public MiteiList()
		{
		}
	}
}
