/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
namespace ClientList
{
		public class ClientList
		{
				public ClientList()
				{
				}
		}
}
