/*
 * A serializable project model that holds source documents, compiler parameters, assembly metadata
 * and embedded reference assemblies, and drives their load, save, build and run. Load deserializes
 * a binary file and marks every document saved, while Save and SaveAs serialize the whole object
 * and raise StateChanged. Build writes the icon and reference bytes to disk, compiles all
 * documents plus a generated assembly-info source with the C# CodeDOM provider, deletes the icon
 * again and reports errors through BuildCompleted. Run builds first and starts the output only for
 * non-library builds.
 */
using Karmian.Framework.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GoldenSharp.Properties;
using Karmian.Core.Shin;
using System.Linq;

namespace GoldenSharp.Common
{
    [Serializable]
    public class CodePill
    {
        public CodePill()
        {
            Parameters = new Parameters();
            AssemblyInfo = new AssemblyInfo();
            References = new References();
            // A new project starts with a single "main" document filled from the default code
            // resource.
            Documents = new BindingList<Document> { new Document() { Title = "main" } };
            Documents.First().SetLines(Resources.DefaultCodeFile, Resources.DefaultCodeFile.Length);
            FileName = "Untitled.gsp";
            IsNew = true;
        }

        /// <summary>
        /// The backing delegate fields are excluded from serialization, so subscribers are not
        /// written out and a loaded instance starts with no handlers.
        /// </summary>
        [field: NonSerialized]
        public event BuildEventHandler BuildCompleted;
        [field: NonSerialized]
        public event EventHandler StateChanged;

        public AssemblyInfo AssemblyInfo { get; private set; }
        public BindingList<Document> Documents { get; private set; }
        public string FileName { get; private set; }
        public bool IsDirty
        {
            // True when at least one document is dirty; an empty list gives false.
            get { return Documents.Count(c => c.IsDirty) > 0; }
        }
        public bool IsNew { get; private set; }
        public Parameters Parameters { get; private set; }
        public References References { get; private set; }
        public string Title { get { return Path.GetFileNameWithoutExtension(FileName); } }

        public static bool Load(out CodePill codePill)
        {
            var dialog = new OpenFileDialog {Filter = Resources.Document_Goldensharp_Pill_Filter};
            dialog.ShowDialog();

            // The dialog result is not checked; the File.Exists test in the path overload is what
            // turns a cancelled or missing selection into a false return.
            return Load(dialog.FileName, out codePill);
        }
        public static bool Load(string fileName, out CodePill codePill)
        {
            codePill = null;

            if (!File.Exists(fileName))
            {
                return false;
            }

            codePill = KarmianSerialization.BinaryDeserialize<CodePill>(fileName);
            // The stored FileName and IsNew are overwritten with the path actually opened, and
            // MarkAsSaved clears each document's dirty state.
            codePill.FileName = fileName;
            codePill.IsNew = false;
            codePill.Documents.ToList().ForEach(c => c.MarkAsSaved());

            return true;
        }

        public bool Build()
        {
            var codeDomProvider = CodeDomProvider.CreateProvider("CSharp");
            var compilerParameters = new CompilerParameters();

            // add refferences to all assemblies in GAC.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.GlobalAssemblyCache)
                    try
                    {
                        // Location can throw NotSupportedException for dynamic assemblies; those
                        // are skipped by the empty catch.
                        var fileName = assembly.Location;
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            compilerParameters.ReferencedAssemblies.Add(fileName);
                        }
                    }
                    catch (NotSupportedException)
                    {
                    }

            compilerParameters.CompilerOptions += string.Format("{0} {1}", Parameters.UserCompilerOptions, Parameters.CompilerOptions);
            compilerParameters.GenerateExecutable = Parameters.Type != CompilationType.Library;
            // Plain concatenation, so Path needs a trailing separator: Path "C:\out\" and FileName
            // "app.exe" give "C:\out\app.exe".
            compilerParameters.OutputAssembly = Parameters.Path + Parameters.FileName;

            if (Parameters.Icon != null && Parameters.Type != CompilationType.Library)
            {
                // The icon is saved to a real file because linked resources are passed by path; it
                // is deleted again after compiling.
                using (var fileStream = new FileStream(Parameters.MainIcon, FileMode.Create))
                {
                    Parameters.Icon.Save(fileStream);
                    compilerParameters.LinkedResources.Add(Parameters.MainIcon);
                }
            }

            foreach (var refAssembly in References.Assemblies)
            {
                if (refAssembly.Assembly != null)
                {
                    // Each embedded assembly is written into the output folder under its module
                    // name, replacing any file there; entries with a null Assembly are skipped.
                    var refAssemblyName = refAssembly.Assembly.ManifestModule.Name;
                    File.WriteAllBytes(Parameters.Path + refAssemblyName, refAssembly.Data);
                    compilerParameters.ReferencedAssemblies.Add(Parameters.Path + refAssemblyName);
                }
            }

            // Each document's lines are joined with '\n', so ["a", "b"] becomes "a\nb"; Aggregate
            // without a seed throws on a document with no lines. The generated assembly-info
            // source is appended as the last file.
            IList<string> codeFileList = new List<string>(Documents.Select(c => c.Lines.Aggregate((s1, s2) => s1 + '\n' + s2)))
            {
                GetAssemblyInfo()
            };

            var result = codeDomProvider.CompileAssemblyFromSource(compilerParameters, codeFileList.ToArray());

            if (Parameters.Icon != null && Parameters.Type != CompilationType.Library)
            {
                File.Delete(Parameters.MainIcon);
            }

            var errList = new List<CompilerError>();
            foreach (System.CodeDom.Compiler.CompilerError error in result.Errors)
            {
                error.Line -= 1;
                errList.Add(new CompilerError(error));
            }

            OnBuild(new BuildEventArgs(errList));
            // The Errors collection also holds warnings, so any warning makes this false.
            return result.Errors.Count == 0;
        }

        public bool Close()
        {
            // A clean project closes without asking. Yes saves and cleans up documents only if
            // saving worked, No discards, and Cancel or any other result returns false to keep it
            // open.
            if (IsDirty)
            {
                switch (
                    DialogUI.Show(
                        string.Format("Save changes to the document '{0}'.", Title),
                        MessageBoxIcon.Question,
                        MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        var saved = Save();
                        if (saved) Documents.ToList().ForEach(c => c.Cleanup());
                        return saved;
                    case DialogResult.No:
                        return true;
                }

                return false;
            }

            return true;
        }

        public void Run()
        {
            if (Build() && Parameters.Type != CompilationType.Library) { Process.Start(Parameters.Path + Parameters.FileName); }
        }

        public bool Save()
        {
            try
            {
                // A never-saved project goes through SaveAs so a path is chosen; any exception,
                // including one from SaveAs, yields false.
                if (IsNew) return SaveAs();
                KarmianSerialization.BinarySerialize(this, FileName);
                IsNew = false;
                Documents.ToList().ForEach(c => c.MarkAsSaved());
                OnStateChanged(EventArgs.Empty);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SaveAs()
        {
            // The dialog is prefilled with the current name; cancelling returns false and changes
            // nothing.
            var dialog = new SaveFileDialog {Filter = Resources.Document_Goldensharp_Pill_Filter, FileName = FileName};

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Serialization happens before FileName is updated, so the stored name is the old
                // one; Load replaces it with the real path anyway.
                KarmianSerialization.BinarySerialize(this, dialog.FileName);
                FileName = dialog.FileName;
                IsNew = false;
                Documents.ToList().ForEach(c => c.MarkAsSaved());
                OnStateChanged(EventArgs.Empty);
                return true;
            }
            return false;
        }

        private string GetAssemblyInfo()
        {
            // Each %Name% placeholder in the template is replaced by the matching property, and a
            // trailing newline is added.
            return Resources.DefaultAssemblyInfo
                .Replace("%AssemblyCompany%", AssemblyInfo.AssemblyCompany)
                .Replace("%AssemblyConfiguration%", AssemblyInfo.AssemblyConfiguration)
                .Replace("%AssemblyCopyright%", AssemblyInfo.AssemblyCopyright)
                .Replace("%AssemblyCulture%", AssemblyInfo.AssemblyCulture)
                .Replace("%AssemblyDescription%", AssemblyInfo.AssemblyDescription)
                .Replace("%AssemblyFileVersion%", AssemblyInfo.AssemblyFileVersion)
                .Replace("%AssemblyProduct%", AssemblyInfo.AssemblyProduct)
                .Replace("%AssemblyTitle%", AssemblyInfo.AssemblyTitle)
                .Replace("%AssemblyTrademark%", AssemblyInfo.AssemblyTrademark)
                .Replace("%AssemblyVersion%", AssemblyInfo.AssemblyVersion) + Environment.NewLine;
        }

        private void OnBuild(BuildEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from causing a null invocation.
            var handler = BuildCompleted;
            if (handler != null) { handler(this, e); }
        }

        private void OnStateChanged(EventArgs e)
        {
            var handler = StateChanged;
            if (handler != null) { handler(this, e); }
        }
    }
}
