/*
 * Declares a public class that holds no state and has no behavior.
 */
namespace RouteMei
{
    public class RouteMei
    {
        /// <summary>
        /// The constructor does no work when an instance is made.
        /// </summary>
        public RouteMei()
        {
        }
    }
}
