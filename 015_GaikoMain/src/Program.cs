using System;
using System.Windows.Forms;

namespace GaikoMain
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            // The constructor runs the whole screen loop before Run starts.
            Application.Run(new frmGaikoMain());
        }
    }
}
