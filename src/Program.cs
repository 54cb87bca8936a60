/*
 * Starts the Windows Forms message loop on a PostMan form.
 */
using System;
using System.Windows.Forms;

namespace Utility
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new PostMan());
        }
    }
}
