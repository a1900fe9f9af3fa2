using System.Windows.Forms;
using com;

namespace Fuzai
{
	/// <summary>
	/// Summary description for Fuzai.
	/// </summary>
	public class Fuzai
	{
		/// <summary>
		/// Holds no state; the constructor takes no arguments and does nothing.
		/// </summary>
		public Fuzai()
		{
		}
	}
}
