using System;
using System.Windows.Forms;

namespace EZContactBook
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
