using System;
using System.ComponentModel;
using Karmian.Core.TypeConverters;
using System.Drawing;
using System.IO;
using System.Drawing.Design;

namespace GoldenSharp.Common
{
    /// <summary>
    /// Available compilation types
    /// </summary>
    [Serializable]
    public enum CompilationType
    {
        Console,
        Library,
        WinForms
    }

    [Serializable, TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TargetFramework
    {
        /// <summary>
        /// The compiler accepts all valid language syntax.
        /// </summary>
        [Description("Default")]
        Default,

        /// <summary>
        /// The compiler accepts only syntax that is included in the ISO/IEC 23270:2003 C# language specification.
        /// </summary>
        [Description("ISO-1")]
        ISO_1,

        /// <summary>
        /// The compiler accepts only syntax that is included in the ISO/IEC 23270:2006 C# language specification. This specification is available on the ISO Web site.
        /// </summary>
        [Description("ISO-2")]
        ISO_2,

        /// <summary>
        /// The compiler accepts only syntax that is included in the version 3.0 C# Language Specification.
        /// </summary>
        [Description("C# 3.0")]
        CS_3
    }

    /// <summary>
    /// Profile of compilation parameters
    /// </summary>
    [Serializable]
    public class Parameters
    {
        #region Fields

        private String _path = null;

        #endregion


        #region Computed properties

        /// <summary>
        /// Derived from Type and Icon; UserCompilerOptions is not included and has to be added
        /// separately.
        /// </summary>
        [Browsable(false)]
        [Category("Parameters"), Description("Compiler options set according to provided parameters"), DefaultValue(null)]
        public String CompilerOptions
        {
            get
            {
                // Every option starts with a leading space so the fragments can be joined by
                // concatenation; Console adds no target switch and relies on the compiler default.
                String options = String.Empty;

                // Icon
                if (Type != CompilationType.Library && Icon!=null)
                    options += String.Format(" /win32icon:\"{0}\"", MainIcon);

                // Type
                if (Type == CompilationType.WinForms)
                    options += " /target:winexe";
                // Libraries get no icon, since win32icon applies only to executables.
                if (Type == CompilationType.Library)
                    options += " /target:library";

                return options;
            }
        }

        #endregion


        #region Public properties

        [Category("Parameters"), Description("Output file name."), DefaultValue("karmian.exe")]
        public String FileName { get; set; }

        [Category("Parameters"), Description("Applications main icon."), IconDefaultValue]
        public Icon Icon { get; set; }

        [Browsable(false)]
        public String MainIcon
        {
            get
            {
                // Example: a Path of C:\Out\ gives C:\Out\mainicon.ico.
                return Path + "mainicon.ico";
            }
        }

        [Category("Parameters"), Description("Output path."), PathDefaultValue]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(UITypeEditor))]
        public String Path 
        {
            get
            {
                // Always ends with a backslash so file names can be appended directly; reading
                // throws if _path is null.
                return _path.EndsWith("\\") ? _path : _path+"\\";
            }

            set 
            { 
                _path = value;
            }
        }

        [Category("Parameters"), Description("default - The compiler accepts all valid language syntax.\nISO-1 - The compiler accepts only syntax that is included in the ISO/IEC 23270:2003 C# language specification.\nISO-2 - The compiler accepts only syntax that is included in the ISO/IEC 23270:2006 C# language specification. This specification is available on the ISO Web site.\nC# 3.0 - The compiler accepts only syntax that is included in the version 3.0 C# Language Specification."), DefaultValue(TargetFramework.Default)]
        public TargetFramework TargetFramework { get; set; }

        [Category("Parameters"), Description("Set to Assembly/WinForms at your own risk - Console mode is still in beta. Assembly/WinForms is not even alpha..."), DefaultValue(CompilationType.Console)]
        public CompilationType Type { get; set; }

        [Category("Parameters"), Description("Compiler options set by user. Remember to separate the arguments with a space."), DefaultValue("/optimize")]
        public String UserCompilerOptions { get; set; }

        #endregion



        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public Parameters()
        {
            // Defaults set here match the DefaultValue attributes, so the property grid shows them
            // as not modified.
            Icon = Properties.Resources.karmian;
            FileName = "karmian.exe";
            Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GoldenSharp\\";
            // The folder is created when the object is constructed, so the default output path
            // exists before the first build.
            if (!Directory.Exists(Path))
                Directory.CreateDirectory(Path);
            UserCompilerOptions = "/optimize";
        }

        #endregion
    }
}
