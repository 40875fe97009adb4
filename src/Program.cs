/*
 * Starts the desktop application in two guarded phases: setup of rendering and the core, whose
 * failure is shown in a message box, then running the main form built from the command-line
 * arguments.
 */
using System;
using System.Windows.Forms;

using Karmian.Core;

using Karmian.WinForms;
using Karmian.WinForms.Common;
using GoldenSharp.Forms;

namespace GoldenSharp
{
    static class Program
    {
        /// <summary>
        /// Application entry point
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            //
            // Request -> Initialize
            //
            try
            {
                Application.EnableVisualStyles();
                // Must run before the first window is created, or WinForms throws
                // InvalidOperationException.
                Application.SetCompatibleTextRenderingDefault(false);
                Core.Initialize();
            }

            //
            // Catch -> Critical exception
            //
            catch (Exception ex)
            {
                // Startup continues after this box is dismissed, so the main form is still
                // attempted.
                MessageBox.Show(ex.ToString(), "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //
            // Request -> Run application
            //
            try
            {
                Shin.MainForm = new MainForm(args);
                Application.Run(Shin.MainForm);
            }

            //
            // Catch & process -> Exceptions
            //
            catch (Exception ex)
            {
                Shin.ExceptionHandler.Handle(ex);
            }
        }

    }
}
