using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace GoldenSharp.Common
{
    /// <summary>
    /// AssemblyInfo that can be accessed from within the IDE as property grid
    /// </summary>
    [Serializable]
    public class AssemblyInfo
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public AssemblyInfo()
        {
            #region Set defaults

            AssemblyCompany = "";
            AssemblyConfiguration = "";
            AssemblyCopyright = "Copyright ©  2011";
            AssemblyCulture = "";
            AssemblyDescription = "GoldenSharp compilation provided by Karmian.org";
            AssemblyFileVersion = "1.0.0.0";
            AssemblyProduct = "";
            AssemblyTitle = "";
            AssemblyTrademark = "";
            AssemblyVersion = "1.0.0.0";

            #endregion
        }


        #region Public properties

        [Category("Assembly Info")]
        [DisplayName("Company")]
        [Description("")]
        public string AssemblyCompany { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Configuration")]
        [Description("")]
        public string AssemblyConfiguration { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Copyright")]
        [DefaultValue("Copyright ©  2011")]
        [Description("")]
        public string AssemblyCopyright { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Culture")]
        [Description("")]
        public string AssemblyCulture { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Description")]        
        [Description("")]
        [ReadOnly(true)]
        [Browsable(false)]
        public string AssemblyDescription { get; set; }

        [Category("Assembly Info")]
        [DisplayName("File Version")]
        [DefaultValue("1.0.0.0")]
        [Description("Version information for an assembly file consists of the following four values:\n\n\tMajor Version\n\tMinor Version\n\tBuild Number\n\tRevision")]
        public string AssemblyFileVersion { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Product")]
        [Description("")]
        public string AssemblyProduct { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Title")]
        [Description("")]
        public string AssemblyTitle { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Trademark")]
        [Description("")]
        public string AssemblyTrademark { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Version")]
        [DefaultValue("1.0.0.0")]
        [Description("Version information for an assembly consists of the following four values:\n\n\tMajor Version\n\tMinor Version\n\tBuild Number\n\tRevision")]
        public string AssemblyVersion { get; set; }

        #endregion
    }
}
