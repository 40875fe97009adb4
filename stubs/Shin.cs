// Stand-in for the Karmian framework: the application's main form and exception handler.
using System.Windows.Forms;
using Karmian.WinForms.Common;

namespace Karmian.WinForms
{
    public static class Shin
    {
        public static Form MainForm { get; set; }

        public static ExceptionHandler ExceptionHandler { get; set; }
    }
}
