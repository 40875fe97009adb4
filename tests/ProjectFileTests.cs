/*
 * Round-trips a project file. A project with an extra document and a reference to a freshly built
 * library is serialized, loaded back, edited and saved, then reloaded to check that titles, lines,
 * reference data and the new and dirty flags all survive.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Karmian.Framework.Helpers;
using Xunit;

namespace GoldenSharp.Tests
{
    using GoldenSharp.Common;

    public class ProjectFileTests
    {
        [Fact]
        public void SavedProjectOpensWithItsDocumentsAndReference()
        {
            var codePill = new CodePill();
            codePill.Documents.AddNew().Title = "helper";
            var library = BuildTests.NewProject(CompilationType.Library);
            library.Parameters.FileName = "library.dll";
            Assert.True(library.Build());
            // The reference points at the built library.dll, loaded reflection-only from the
            // folder the build wrote to.
            codePill.References.Assemblies.Add(new ReferencedAssembly { Assembly = Assembly.ReflectionOnlyLoadFrom(Path.Combine(library.Parameters.Path.TrimEnd('\\'), "library.dll")) });
            var fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gsp");
            KarmianSerialization.BinarySerialize(codePill, fileName);

            CodePill opened;
            Assert.True(CodePill.Load(fileName, out opened));
            Assert.False(opened.IsNew);
            Assert.False(opened.IsDirty);
            opened.Documents[1].SetLines("class Helper { }", 0);
            // SetLines alone is not asserted to set the flag, so the document is marked dirty by
            // hand before Save.
            opened.Documents[1].IsDirty = true;
            Assert.True(opened.Save());
            Assert.False(opened.IsDirty);

            CodePill reopened;
            Assert.True(CodePill.Load(fileName, out reopened));
            // "main" is the title expected for the project's default first document.
            Assert.Equal(new[] { "main", "helper" }, reopened.Documents.Select(d => d.Title));
            Assert.Equal(codePill.Documents[0].Lines, reopened.Documents[0].Lines);
            Assert.Equal(new[] { "class Helper { }" }, reopened.Documents[1].Lines);
            // Comparing Data checks that the referenced assembly's contents survive two save/load
            // cycles.
            Assert.Equal(codePill.References.Assemblies.Single().Data, reopened.References.Assemblies.Single().Data);
            Assert.False(reopened.IsNew);
            Assert.False(reopened.IsDirty);
        }
    }
}
