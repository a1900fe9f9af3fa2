/*
 * Empty class in the Memo namespace; it declares no members.
 */
namespace Memo
{
	public class Memo
	{
	}
}
