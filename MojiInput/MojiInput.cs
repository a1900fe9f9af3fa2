/*
 * Holds an empty class whose constructor does nothing.
 */
namespace MojiInput
{
    public class MojiInput
    {
        public MojiInput()
        {
        }
    }
}
