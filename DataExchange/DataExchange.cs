/*
 * Declares an empty public class whose parameterless constructor does nothing.
 */
namespace DataExchange
{
    public class DataExchange
    {
        public DataExchange()
        {
        }
    }
}
