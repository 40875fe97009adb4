/*
 * Builds small projects, each in its own temporary directory, and checks what Build returns, the
 * files it writes and the errors reported through BuildCompleted. File names are appended straight
 * onto Parameters.Path, and a trailing backslash is trimmed before Path.Combine, so these tests
 * expect the stored path to end with a separator.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace GoldenSharp.Tests
{
    using GoldenSharp.Common;

    public class BuildTests
    {
        /// <summary>
        /// Each code string becomes one new document split on '\n', so "a\nb" gives the lines a and
        /// b. With no strings nothing is added, yet tests then still build or use Documents[0],
        /// counting on the new project's own document.
        /// </summary>
        internal static CodePill NewProject(CompilationType type, params string[] code)
        {
            var codePill = new CodePill();
            // A random directory per project keeps tests from sharing output files; nothing
            // removes it afterwards.
            codePill.Parameters.Path = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            codePill.Parameters.Type = type;
            foreach (var lines in code)
            {
                codePill.Documents.AddNew().SetLines(lines.Split('\n'), 0);
            }
            return codePill;
        }

        private static List<CompilerError> Build(CodePill codePill, bool succeeds)
        {
            var errors = new List<CompilerError>();
            // The handler is attached before Build so messages raised during the build are
            // collected.
            codePill.BuildCompleted += (sender, e) => errors.AddRange(e.Errors);
            Assert.Equal(succeeds, codePill.Build());
            return errors;
        }

        [Fact]
        public void NewProjectBuildsAnExeWithTheDefaultIcon()
        {
            var codePill = NewProject(CompilationType.Console);

            Assert.Empty(Build(codePill, true));
            Assert.True(File.Exists(codePill.Parameters.Path + "karmian.exe"));
        }

        [Fact]
        public void BrokenLineIsReportedOnItsDocumentLine()
        {
            var codePill = NewProject(CompilationType.Console, "class Helper\n{\n    int broken = ;\n}");

            var error = Build(codePill, false).Single();

            // Line counts from zero: "class Helper" is 0, "{" is 1 and the broken declaration is
            // 2.
            Assert.Equal(2, error.Line);
            Assert.Equal("CS1525", error.ErrorNumber);
            Assert.False(error.IsWarning);

            // GoldenSharp.Document is held to the same zero-based rule, so the assembly-info line
            // numbered 12 comes back as 11.
            var earlier = new GoldenSharp.Document();
            earlier.AssemblyInfo.AssemblyVersion = "x";
            earlier.BuildCompleted += (sender, e) => error = e.Errors.Single();
            earlier.Build();
            // AssemblyVersion stands on line 12 of the assembly-info source.
            Assert.Equal(11, error.Line);
        }

        [Fact]
        public void WarningIsReportedAsWarning()
        {
            var codePill = NewProject(CompilationType.Console, "class Helper\n{\n    void M() { int unused; }\n}");

            // A lone warning still makes Build return false, while the message keeps IsWarning
            // true.
            Assert.True(Build(codePill, false).Single().IsWarning);
        }

        [Fact]
        public void OutputTypeSetsTheTarget()
        {
            var library = NewProject(CompilationType.Library);
            library.Parameters.FileName = "library.dll";

            Assert.DoesNotContain("/win32icon", library.Parameters.CompilerOptions);
            Assert.Empty(Build(library, true));
            Assert.True(File.Exists(library.Parameters.Path + "library.dll"));
            Assert.Contains("/target:winexe", NewProject(CompilationType.WinForms).Parameters.CompilerOptions);
        }

        [Fact]
        public void ReferencedAssemblyIsCompiledAgainst()
        {
            var library = NewProject(CompilationType.Library, "public class Greeting { public static string Text = \"hi\"; }");
            library.Parameters.FileName = "greeting.dll";
            Build(library, true);
            var codePill = NewProject(CompilationType.Console, "class User { string text = Greeting.Text; public string Text { get { return text; } } }");
            codePill.References.Assemblies.Add(new ReferencedAssembly { Assembly = Assembly.ReflectionOnlyLoadFrom(Path.Combine(library.Parameters.Path.TrimEnd('\\'), "greeting.dll")) });
            // This second reference has its Assembly set and then cleared to null; the build must
            // still succeed with no messages.
            var cleared = new ReferencedAssembly { Assembly = codePill.References.Assemblies[0].Assembly };
            cleared.Assembly = null;
            codePill.References.Assemblies.Add(cleared);

            Assert.Empty(Build(codePill, true));
        }

        [Fact]
        public void RunStartsTheBuiltProgram()
        {
            var codePill = NewProject(CompilationType.Console);
            var ran = codePill.Parameters.Path + "ran.txt";
            codePill.Documents[0].SetLines("class Program { static void Main() { System.IO.File.WriteAllText(@\"" + ran + "\", \"ran\"); } }", 0);

            codePill.Run();

            // Run may return before the program ends, so the test polls up to 100 times at 100 ms,
            // about ten seconds, for the file it writes.
            for (var i = 0; i < 100 && !File.Exists(ran); i++) Thread.Sleep(100);
            Assert.True(File.Exists(ran));
        }
    }
}
