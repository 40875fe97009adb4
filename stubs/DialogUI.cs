// Stand-in for the Karmian framework: asks the user in a message box.
using System.Windows.Forms;

namespace Karmian.Core.Shin
{
    public static class DialogUI
    {
        public static DialogResult Show(string text, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, Application.ProductName, buttons, icon);
        }
    }
}
