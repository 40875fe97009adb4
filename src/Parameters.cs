/*
 * Holds the build settings that Document.Build reads, with category, description, default-value
 * and editor attributes for a property grid. The constructor sets the icon, the output file name,
 * an output folder under the user's documents folder (created if it is missing) and "/optimize" as
 * the user's options. Path always reads back with a trailing backslash, MainIcon is built from it,
 * and CompilerOptions derives the icon and target switches from Type and Icon each time it is
 * read.
 */
namespace GoldenSharp
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using GoldenSharp.Properties;
    using System.IO;

    public class Parameters
    {
        public Parameters()
        {
            
            this.Icon = Resources.dalritia;
            this.FileName = "dalritia.exe";
            this.Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GoldenSharp\";
            // The folder is created only when it is missing, so Build has somewhere to write the
            // output and the temporary icon.
            if (!Directory.Exists(this.Path))
                Directory.CreateDirectory(this.Path);
            this.UserCompilerOptions = "/optimize";
        }

        [Category("Parameters"),
        Description("Applications main icon."),
        IconDefaultValue]
        public Icon Icon { get; set; }

        [Category("Parameters")]
        [DefaultValue("dalritia.exe")]
        [Description("Output file name.")]
        public string FileName { get; set; }

        /// <summary>
        /// Stores the value exactly as it was given; the getter adds the trailing backslash.
        /// </summary>
        private string _path;
        [Category("Parameters")]
        [Description("Output file name.")]
        [Editor(typeof(FolderNameEditor),
        typeof(UITypeEditor)),
        PathDefaultValueAttribute]
        public string Path
        {
            get
            {
                // For example, "C:\out" reads back as "C:\out\", and "C:\out\" is returned
                // unchanged; a null value makes the getter throw.
                return _path.EndsWith(@"\") ? _path : _path + @"\";
            }
            set
            {
                _path = value;
            }
        }

        [Browsable(false)]
        public string MainIcon
        {
            get
            {
                // For example, a Path of "C:\out\" gives "C:\out\mainicon.ico".
                return this.Path + @"mainicon.ico";
            }
        }


        [Category("Parameters"),
        DefaultValue(CompilationType.Console),
        Description("Set to Assembly/WinForms at your own risk - Console mode is still in beta. Assembly/WinForms is not even alpha...")]
        public CompilationType Type { get; set; }


        [
        Category("Parameters"), 
        DefaultValue(TargetFramework.Default),
        Description("default - The compiler accepts all valid language syntax." +
        "\nISO-1 - The compiler accepts only syntax that is included in the ISO/IEC 23270:2003 C# language specification." +
        "\nISO-2 - The compiler accepts only syntax that is included in the ISO/IEC 23270:2006 C# language specification. This specification is available on the ISO Web site." +
        "\nC# 3.0 - The compiler accepts only syntax that is included in the version 3.0 C# Language Specification.")]
        public TargetFramework TargetFramework { get; set; }


        [Browsable(false), 
        Category("Parameters"),
        Description("Compiler options set according to provided parameters"),
        DefaultValue(null)]
        public string CompilerOptions
        {
            get
            {
                // Each switch begins with a space. WinForms with an icon gives "
                // /win32icon:"<Path>mainicon.ico" /target:winexe"; Library never gets the icon
                // switch and gives only " /target:library"; Console without an icon gives an empty
                // string.
                string str = string.Empty;

                if (Type != CompilationType.Library && Icon != null)
                    str += string.Format(" /win32icon:\"{0}\"", this.MainIcon);

                if (this.Type == CompilationType.WinForms)
                    str += " /target:winexe";

                if (this.Type == CompilationType.Library)
                    str += " /target:library";

                return str;
            }
        }

        /// <summary>
        /// Build places these before CompilerOptions in the compiler's option string.
        /// </summary>
        [Category("Parameters"), 
        Description("Compiler options set by user. Remember to separate the arguments with a space."),
        DefaultValue("/optimize")]
        public string UserCompilerOptions { get; set; }
    }
}
