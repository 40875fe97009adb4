// Stand-in for the Karmian framework: shows an exception and writes it to standard error.
using System;
using System.Windows.Forms;

namespace Karmian.WinForms.Common
{
    public class ExceptionHandler
    {
        public void Handle(Exception exception)
        {
            Console.Error.WriteLine(exception);
            MessageBox.Show(exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
