/*
 * Declares an empty class whose constructor does nothing.
 */
namespace TantoMei {
	public class TantoMei{
		public TantoMei(){
		}
	}
}
