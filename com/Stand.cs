/*
 * Holds a code and a name as two public string fields.
 */
using com;

namespace com
{
    public class Stand
    {
        public string CODE;
        public string NAME;


    }
}
