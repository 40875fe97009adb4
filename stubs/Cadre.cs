// Stand-in for the Karmian framework: readies its exception handler.
using System.Windows.Forms;
using Karmian.WinForms;
using Karmian.WinForms.Common;

namespace Karmian.Framework
{
    public class Cadre
    {
        public static void Initialize()
        {
            Shin.ExceptionHandler = new ExceptionHandler();
            Application.ThreadException += (sender, e) => Shin.ExceptionHandler.Handle(e.Exception);
        }
    }
}
