using Karmian.Core;
using Karmian.Framework.Common;

using Karmian.WinForms;
using Karmian.WinForms.Common;
using System.Windows.Forms;

namespace GoldenSharp
{
    /// <summary>
    /// Cadre
    /// </summary>
    public class Core : Karmian.Framework.Cadre
    {
        #region Public methods

        /// <summary>
        /// Initializes the cadre
        /// </summary>
        /// 
        public static new void Initialize()
        {
            //
            // Request -> Initialize Karmian Framework
            //
            Karmian.Framework.Cadre.Initialize();

            //
            // Register Custom URLs
            //
            CustomUrl.Register("gsp", Application.ExecutablePath, "%Host%", false);
        }


        #endregion
    }
}
