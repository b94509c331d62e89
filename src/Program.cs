using System;
using System.Windows.Forms;

namespace EZContactBook
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // As .NET does by default, an error in a handler is reported and the program goes on;
            // Mono would end the program instead.
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            };
            frmMain form = new frmMain();
            // For the "minimized" argument frmMain_Load minimizes the window, hides it and takes it
            // off the taskbar. Under Mono, taking a minimized window off the taskbar makes it anew
            // and waits for ever for it to be mapped when no window manager does that; taken off
            // here first, Load changes nothing there. The showing that raised Load goes on after
            // it, so the window is hidden once shown.
            bool minimized = Array.IndexOf(Environment.GetCommandLineArgs(), "minimized") > -1;
            if (minimized) form.ShowInTaskbar = false;
            form.Shown += delegate
            {
                if (minimized) form.Hide();
            };
            bool closed = false;
            form.FormClosed += delegate { closed = true; };
            Application.Run(form);
            // Mono's Application.Exit (File, Exit) closes the window without raising FormClosed,
            // where the settings are saved.
            if (!closed) form.SaveSettings();
        }
    }
}
