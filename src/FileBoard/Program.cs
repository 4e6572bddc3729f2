/*
 * Turns on visual styles, then runs the message loop with a Library window as the main form.
 */
using System;
using System.Windows.Forms;

namespace FileBoard
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Library());
        }
    }
}
