/*
 * Declares an empty class whose constructor does nothing.
 */
namespace RouteSel
{
	public class RouteSel
	{
		public RouteSel()
	
		{
		}
	}
}
