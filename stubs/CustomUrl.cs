// Stand-in for the Karmian framework: records a URL scheme's handler in the user's registry.
using Microsoft.Win32;

namespace Karmian.Core
{
    public static class CustomUrl
    {
        public static void Register(string scheme, string executablePath, string argument, bool flag)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + scheme))
            {
                key.SetValue("URL Protocol", string.Empty);
                using (var command = key.CreateSubKey(@"shell\open\command"))
                {
                    command.SetValue(string.Empty, string.Format("\"{0}\" {1}", executablePath, argument));
                }
            }
        }
    }
}
