/*
 * Declares an empty class that has only a no-argument constructor and holds no state.
 */
namespace NyukinList
{
	public class NyukinList
	{
		public NyukinList()
		{
		}
	}
}
