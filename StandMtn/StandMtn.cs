using System.Windows.Forms;
using System.Data.SqlClient;

namespace StandMtn
{
	/// <summary>
	/// StandMtn の概要の説明です。
	/// </summary>
	public class StandMtn
	{
		/// <summary>
		/// The class has no members besides this empty constructor.
		/// </summary>
		public StandMtn()
		{
		}
	}
}
