namespace GoldenSharp
{
    using System;
    using System.ComponentModel;

    public class AssemblyInfo
    {
        public AssemblyInfo()
        {
            this.AssemblyCompany = string.Empty;
            this.AssemblyConfiguration = string.Empty;
            this.AssemblyCopyright = "Copyright ©  2010";
            this.AssemblyCulture = string.Empty;
            this.AssemblyDescription = "GoldenSharp compilation provided by Dalritia.org";
            this.AssemblyFileVersion = "1.0.0.0";
            this.AssemblyProduct = string.Empty;
            this.AssemblyTitle = string.Empty;
            this.AssemblyTrademark = string.Empty;
            this.AssemblyVersion = "1.0.0.0";
        }

        [Category("Assembly Info"),
        DisplayName("Title"),
        Description("")]
        public string AssemblyTitle { get; set; }

        [Category("Assembly Info")]
        [DisplayName("Description")]
        [Description("")]
        [ReadOnly(true)]
        [Browsable(false)]
        public string AssemblyDescription { get; set; }
        
        [Category("Assembly Info"),
        DisplayName("Configuration"),
        Description("")]
        public string AssemblyConfiguration { get; set; }

        [Category("Assembly Info"),
        DisplayName("Company"),
        Description("")]
        public string AssemblyCompany { get; set;}

        [Category("Assembly Info"),
        DisplayName("Product"),
        Description("")]
        public string AssemblyProduct { get; set; }

        [Category("Assembly Info"),
        DisplayName("Copyright"),
        Description(""),
        DefaultValue("Copyright ©  2010")]
        public string AssemblyCopyright { get; set; }

        [Category("Assembly Info"),
        DisplayName("Trademark"),
        Description("")]
        public string AssemblyTrademark { get; set; }

        [Category("Assembly Info"),
        DisplayName("Culture"),
        Description("")]
        public string AssemblyCulture { get; set; }

        [Category("Assembly Info"),
        DisplayName("Version"),
        Description("Version information for an assembly consists of the following four values:\n\n\tMajor Version\n\tMinor Version\n\tBuild Number\n\tRevision"),
        DefaultValue("1.0.0.0")]
        public string AssemblyVersion { get; set; }

        [Category("Assembly Info"),
        DisplayName("File Version"),
        Description("Version information for an assembly file consists of the following four values:\n\n\tMajor Version\n\tMinor Version\n\tBuild Number\n\tRevision"),
        DefaultValue("1.0.0.0")]
        public string AssemblyFileVersion { get; set; }
    }
}
