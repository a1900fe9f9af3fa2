namespace IroGara
{
	/// <summary>
	/// IroGara の概要の説明です。
	/// </summary>
	public class IroGara
	{
		/// <summary>
		/// Holds no state; the dialog work is done by frmIroGara.
		/// </summary>
		public IroGara()
		{
		}
	}
}
