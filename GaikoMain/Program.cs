using System;
using System.Windows.Forms;

namespace GaikoMain
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            // The constructor runs the whole screen loop and disposes the form when it ends.
            new frmGaikoMain();
        }
    }
}
