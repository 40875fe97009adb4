/*
 * Keeps the text of one source document as a stack of line snapshots, saves and opens it through
 * file dialogs, and compiles it with the CodeDom C# provider. Each SetLines call pushes a
 * snapshot; Lines reads the newest one, CtrlZ pops one and raises TextChanged, and Close empties
 * the stack once any dirty text has been dealt with. New and Open call Close first and, if it
 * succeeds, push a fresh first snapshot that TextChanged reports. Build references the
 * global-assembly-cache assemblies loaded in the process, puts a using line for each of their
 * namespaces ahead of the text, compiles that with generated assembly-info source, and reports
 * line-shifted diagnostics through BuildCompleted.
 */
using GoldenSharp.Properties;
using Karmian.Core.Shin;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace GoldenSharp
{
    public class Document
    {
        /// <summary>
        /// Backs IsDirty, so each assignment through the property raises StateChanged, even when
        /// the value stays the same.
        /// </summary>
        bool _isDirty;

        public bool IsNew { get; private set; }
        public bool IsDirty { get { return _isDirty; } set { _isDirty = value; OnStateChanged(EventArgs.Empty); } }
        /// <summary>
        /// Reads the newest snapshot, so after CtrlZ it holds the previous text; it needs at least
        /// one snapshot in the history.
        /// </summary>
        public string[] Lines { get { return _history[_history.Count-1].Lines; } }
        public string Filename { get; private set; }
        /// <summary>
        /// For example, a Filename of "C:\x\Program.cs" gives the Title "Program".
        /// </summary>
        public string Title { get { return Path.GetFileNameWithoutExtension(Filename); } }

        /// <summary>
        /// Ordered oldest to newest: index 0 is the snapshot that New or Open pushed, and the last
        /// entry is the current text.
        /// </summary>
        readonly List<HistoryPositionArgs> _history;
        public Document()
        {
            _history = new List<HistoryPositionArgs>();
            // Close runs here on a document that is not dirty, so no dialog appears, and New
            // pushes the default code as the first snapshot.
            New();
        }
        public void CtrlZ()
        {
            // The first snapshot is never removed, so undo stops at the text that was last created
            // or loaded; TextChanged is raised even when nothing was popped.
            if (_history.Count > 1)
                _history.RemoveAt(_history.Count - 1);
            OnTextChanged(_history[_history.Count - 1]);
        }
        public bool Save()
        {
            try
            {
                // A document that has never been saved has no chosen path yet, so it goes through
                // the dialog.
                if (IsNew)
                {
                    return SaveAs();
                }
                using (var writer = new StreamWriter(Filename))
                {
                    foreach (var s in Lines)
                    {
                        writer.WriteLine(s);
                    }
                }
                // The flags are reset only after the whole text is written; any exception,
                // including one thrown inside SaveAs, returns false and leaves the flags as they
                // were.
                IsDirty = false;
                IsNew = false;
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SaveAs()
        {
            // The dialog starts at the current file name; cancelling returns false and changes
            // nothing.
            var dialog = new SaveFileDialog {Filter = Resources.Document_DialogFilter, FileName = Filename};
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Filename = dialog.FileName;
                // Each line is written with WriteLine, so the file ends with a line break after
                // the last line.
                using (var writer = new StreamWriter(dialog.FileName))
                {
                    foreach (var s in Lines)
                    {
                        writer.WriteLine(s);
                    }
                }
                IsNew = false;
                IsDirty = false;
                return true;
            }
            return false;
        }

        public event EventHandler StateChanged;

        private void OnStateChanged(EventArgs e)
        {
            if (this.StateChanged != null)
                StateChanged(this, e);
        }

        /// <summary>
        /// The argument carries the snapshot to display, with its lines and its selection start.
        /// </summary>
        public event EventHandler<HistoryPositionArgs> TextChanged;

        private void OnTextChanged(HistoryPositionArgs e)
        {
            if (this.TextChanged != null)
                TextChanged(this, e);
        }

        public event BuildEventHandler BuildCompleted;

        private void OnBuild(BuildEventArgs e)
        {
            if (BuildCompleted != null)
                BuildCompleted(this, e);
        }



        internal bool Close()
        {
            // Only a dirty document asks. Yes closes it only if the save succeeds, No discards the
            // changes, and Cancel or any other answer keeps the document open and returns false.
            if (IsDirty)
                switch (DialogUI.Show(string.Format("Save changes to the document '{0}'.", Title),
                                                                  MessageBoxIcon.Question,
                                                                  MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        var saved = Save();
                        if (saved)
                            Cleanup();
                        return saved;
                    case DialogResult.No:
                        Cleanup();
                        return true;
                    default:
                        return false;
                }
            Cleanup();
            return true;
        }

        private void Cleanup()
        {
            // After this, Lines has nothing to read until the next SetLines.
            _history.Clear();
        }

        internal void New()
        {
            // If closing is cancelled, the current text, name and settings all stay as they are.
            if (Close())
            {
                Filename = "Untitled.cs";
                // After Close the history is empty, so this snapshot becomes index 0: it is the
                // one raised below and the floor for CtrlZ.
                SetLines(Resources.DefaultCodeFile, -1);
                // Compiler parameters and assembly info return to their defaults for each new
                // document, whereas Open keeps the existing ones.
                Parameters = new Parameters();
                AssemblyInfo = new AssemblyInfo();
                OnTextChanged(_history[0]);
                // A new document starts dirty, so closing it asks whether to save, and IsNew sends
                // the first Save through SaveAs.
                IsDirty = true;
                IsNew = true;
            }
        }

        internal void Open()
        {
            // The file is chosen first, so a cancelled dialog leaves the document and its history
            // as they were.
            var dialog = new OpenFileDialog { Filter = Resources.Document_DialogFilter, FileName = Filename };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (Close())
                {
                    var lines = new List<string>();
                    // Reading line by line drops the line endings; they are added back when the
                    // text is saved or built.
                    using (var reader = new StreamReader(dialog.FileName))
                        while (!reader.EndOfStream)
                            lines.Add(reader.ReadLine());
                    SetLines(lines.ToArray(), -1);
                    Filename = dialog.FileName;
                    OnTextChanged(_history[0]);
                    // An opened document matches the file on disk, so it is neither new nor dirty.
                    IsNew = IsDirty = false;
                }
            }
        }

        public bool Build()
        {
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            CompilerParameters cp = new CompilerParameters();
            // Only assemblies from the global assembly cache that are loaded in this process are
            // referenced; one that cannot report a location, such as a dynamic assembly, throws
            // NotSupportedException and is skipped.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GlobalAssemblyCache)
                {
                    try
                    {
                        var location = assembly.Location;
                        if (!string.IsNullOrEmpty(location))
                            cp.ReferencedAssemblies.Add(location);                        
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
            }
            // The user's options come first and the generated ones after. For example, "/optimize"
            // with WinForms and an icon gives "/optimize  /win32icon:"...\mainicon.ico"
            // /target:winexe".
            cp.CompilerOptions += string.Format("{0} {1}", Parameters.UserCompilerOptions, Parameters.CompilerOptions);
            // Console and WinForms both produce an executable; only Library produces a DLL.
            cp.GenerateExecutable = Parameters.Type != CompilationType.Library;
            // Path always ends with a backslash, so the file name is appended directly.
            cp.OutputAssembly = Parameters.Path + Parameters.FileName;
            if (Parameters.Icon != null && Parameters.Type != CompilationType.Library)
            {
                // The icon is written to mainicon.ico in the output folder because /win32icon and
                // LinkedResources take a file path; FileMode.Create overwrites any earlier copy.
                using (var stream = new FileStream(Parameters.MainIcon, FileMode.Create))
                {
                    Parameters.Icon.Save(stream);

                    cp.LinkedResources.Add(Parameters.MainIcon);
                }
            }
            string lines;
            // lineCount is the number of using lines placed ahead of the text, and the error
            // mapping below depends on it.
            int lineCount = PrependUsings(out lines);
            // The assembly-info source is passed as the first source text, and each source text is
            // compiled as a file of its own.
            var compilerResults = provider.CompileAssemblyFromSource(cp, GetAssemblyInfo(), lines);

            if (Parameters.Icon != null && Parameters.Type != CompilationType.Library)
            {
                // The temporary icon file is removed once compilation has finished.
                File.Delete(Parameters.MainIcon);
            }

            List<CompilerError> errors = new List<CompilerError>();
            foreach (System.CodeDom.Compiler.CompilerError ce in compilerResults.Errors)
            {
                // Each namespace becomes one "using" line ahead of the user's code. Subtracting
                // namespaces + 1 maps the compiler's line back to the editor's zero-based line,
                // e.g. 40 usings and a reported line 45 give line 4. The assembly-info source is
                // compiled as a file of its own with no usings ahead, so its lines only lose 1.
                ce.Line -= ce.Line > lineCount ? lineCount + 1 : 1;
                errors.Add(new CompilerError(ce));
            }

            // Subscribers receive every diagnostic, warnings included, whether or not the build
            // succeeded.
            OnBuild(new BuildEventArgs(errors));

            return compilerResults.Errors.Count == 0;
        }

        private string GetAssemblyInfo()
        {
            // Each %Name% placeholder in the template resource is replaced with the matching
            // property's text as it stands, and a trailing newline ends the source.
            return Resources.DefaultAssemblyInfo.Replace("%AssemblyCompany%",AssemblyInfo.AssemblyCompany)
            .Replace("%AssemblyConfiguration%",AssemblyInfo.AssemblyConfiguration)
            .Replace("%AssemblyCopyright%",AssemblyInfo.AssemblyCopyright)
            .Replace("%AssemblyCulture%",AssemblyInfo.AssemblyCulture)
            .Replace("%AssemblyDescription%",AssemblyInfo.AssemblyDescription)
            .Replace("%AssemblyFileVersion%",AssemblyInfo.AssemblyFileVersion)
            .Replace("%AssemblyProduct%",AssemblyInfo.AssemblyProduct)
            .Replace("%AssemblyTitle%",AssemblyInfo.AssemblyTitle)
            .Replace("%AssemblyTrademark%",AssemblyInfo.AssemblyTrademark)
            .Replace("%AssemblyVersion%",AssemblyInfo.AssemblyVersion)+Environment.NewLine;
        }
        private int PrependUsings(out string lines)
        {
            // The set keeps each namespace only once even when several assemblies share it, so the
            // returned count matches the number of using lines.
            HashSet<string> namespaces = new HashSet<string>();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                if (assembly.GlobalAssemblyCache)
                {
                    foreach (var type in assembly.GetTypes())
	                {
                        // Types with no namespace are skipped, as are namespaces starting with "<"
                        // and any namespace that contains "web" in any letter case.
                        if(!string.IsNullOrEmpty(type.Namespace) && !type.Namespace.StartsWith("<") && !Regex.IsMatch(type.Namespace,"web", RegexOptions.IgnoreCase))
                            namespaces.Add(type.Namespace);
		            }
                }
            }
            // Using lines end with "\n" while the user's lines end with Environment.NewLine; the
            // compiler counts each as exactly one line.
            lines = namespaces.Aggregate(string.Empty, (current, n) => current + string.Format("using {0};\n", n));
            lines = Lines.Aggregate(lines, (current, line) => current + line + Environment.NewLine);
            // Each namespace produced exactly one line, which the line mapping in Build relies on.
            return namespaces.Count;
        }

        public void Run()
        {
            if (Build() && Parameters.Type != CompilationType.Library)
            {
                // The process is started only when the build produced no errors or warnings, and
                // a library has no entry point to start.
                System.Diagnostics.Process.Start(Parameters.Path+Parameters.FileName);
            }
        }

        public Parameters Parameters { get; private set; }
        public AssemblyInfo AssemblyInfo { get; private set; }
        /// <summary>
        /// Each call adds a snapshot rather than replacing one, so every edit passed here becomes
        /// one CtrlZ step; no event is raised.
        /// </summary>
        public void SetLines(string[] lines, int selectionStart)
        {
            _history.Add(new HistoryPositionArgs(lines, selectionStart));
        }
        public void SetLines(string lines, int selectionStart)
        {
            // The text is split only on Environment.NewLine, and None keeps empty entries, so on
            // Windows "a\r\n\r\nb" gives three lines.
            SetLines(lines.Split(new[] { Environment.NewLine }, StringSplitOptions.None), selectionStart);
        }
    }

    public class BuildEventArgs : EventArgs
    {
        public List<CompilerError> Errors { get; private set; }

        public BuildEventArgs(List<CompilerError> errors)
        {
            this.Errors = errors;
        }
    }

    public delegate void BuildEventHandler(object sender, BuildEventArgs e);

    /// <summary>
    /// One undo snapshot, holding the full text as lines plus a selection start; it also serves as
    /// the TextChanged argument.
    /// </summary>
    public class HistoryPositionArgs : EventArgs
    {
        public HistoryPositionArgs(string[] lines, int selectionStart)
        {
            Lines = lines;
            SelectionStart = selectionStart;
        }

        public string[] Lines { get; private set; }
        public int SelectionStart { get; private set; }
    }

    public class PathDefaultValueAttribute : DefaultValueAttribute
    {
        /// <summary>
        /// The default is the GoldenSharp folder under the user's documents folder, the same folder
        /// that the Parameters constructor creates.
        /// </summary>
        public PathDefaultValueAttribute()
            : base(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GoldenSharp\")
        { }
    }

    public class IconDefaultValueAttribute : DefaultValueAttribute
    {
        public IconDefaultValueAttribute()
            : base (Resources.dalritia)
        { }
    }

    /// <summary>
    /// Only Library makes Build produce a DLL and leave out the icon; WinForms adds /target:winexe.
    /// </summary>
    public enum CompilationType
    {
        Console = 0,
        Library = 1,
        WinForms = 2,
    }

    public enum TargetFramework
    {
        [Description("Default")]
        Default = 0,
        [Description("ISO-1")]
        ISO_1 = 1,
        [Description("ISO-2")]
        ISO_2 = 2,
        [Description("C# 3.0")]
        CS_3 = 3,
    }
}
