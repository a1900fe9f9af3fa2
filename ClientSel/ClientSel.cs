/*
 * Declares an empty class with a no-op constructor and no state.
 */
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;  


namespace ClientSel
{
    public class ClientSel
    {
        public ClientSel()
        {

        }
    }
}
