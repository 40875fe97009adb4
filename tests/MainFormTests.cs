/*
 * Drives a shown MainForm through its internal controls and codePillHandle and checks that tree,
 * editor, caption and project state stay in step. Menu commands are fired with PerformClick; file
 * dialogs they open are answered by AnswerFileDialog, whose timer ticks inside the dialog's own
 * message loop.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GoldenSharp.Forms;
using Karmian.Framework.Helpers;
using Xunit;

namespace GoldenSharp.Tests
{
    using GoldenSharp.Common;

    public class MainFormTests
    {
        [Fact]
        public void OpensTheProjectGivenOnTheCommandLine()
        {
            var codePill = new CodePill();
            codePill.Documents.AddNew().Title = "helper";
            var fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gsp");
            // The project is written with KarmianSerialization and its path passed as the first
            // argument, the one the constructor reads.
            KarmianSerialization.BinarySerialize(codePill, fileName);

            using (var form = new MainForm(new[] { fileName }))
            {
                form.Show();
                Assert.Equal(new[] { "main", "helper" }, form.documentTree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(codePill.Documents[0].Lines, form.codeEditor.Lines);
                // The caption is the file name without extension and has no " *", so a freshly
                // loaded project counts as clean.
                Assert.Equal(Path.GetFileNameWithoutExtension(fileName) + " - GoldenSharp", form.Text);
            }
        }

        [Fact]
        public void AddingADocumentAddsAndSelectsItsNode()
        {
            using (var form = new MainForm(new string[0]))
            {
                form.Show();
                form.addDocumentMenuItem.PerformClick();

                Assert.Equal(2, form.documentTree.Nodes.Count);
                Assert.Same(form.documentTree.Nodes[1], form.documentTree.SelectedNode);
                Assert.Same(form.codePillHandle.CodePill.Documents[1], form.codePillHandle.CurrentDocument);

                // ResetItem reports a change to an existing item; the tree must refresh it in
                // place rather than add a third node.
                form.codePillHandle.CodePill.Documents.ResetItem(0);
                Assert.Equal(2, form.documentTree.Nodes.Count);
            }
        }

        [Fact]
        public void SelectingANodeSwitchesTheEditor()
        {
            using (var form = new MainForm(new string[0]))
            {
                form.Show();
                var main = form.codePillHandle.CurrentDocument;
                form.addDocumentMenuItem.PerformClick();

                form.documentTree.SelectedNode = form.documentTree.Nodes[0];

                Assert.Same(main, form.codePillHandle.CurrentDocument);
                Assert.Equal(main.Lines, form.codeEditor.Lines);

                var raised = 0;
                form.codePillHandle.StateChanged += (sender, e) => raised++;
                main.IsDirty = true;
                form.codePillHandle.CodePill.Documents[1].IsDirty = true;
                // Two documents turn dirty, yet one StateChanged is expected, not one per
                // document.
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void EditingALabelRenamesTheDocument()
        {
            using (var form = new MainForm(new string[0]))
            {
                form.Show();
                var node = form.documentTree.Nodes[0];
                // OnAfterLabelEdit is protected, so reflection calls it to raise AfterLabelEdit as
                // a finished user edit would.
                typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form.documentTree, new object[] { new NodeLabelEditEventArgs(node, "program") });

                Assert.Equal("program", form.codePillHandle.CodePill.Documents[0].Title);
            }
        }

        /// <summary>
        /// Answers the next file dialog with the given file name.
        /// </summary>
        private static void AnswerFileDialog(string fileName)
        {
            // A Windows Forms Timer ticks on the UI thread, so it runs while PerformClick is
            // blocked in the modal dialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The last modal form in OpenForms is taken as the dialog; until one is open, each
                // tick returns and the timer keeps running.
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null) return;
                timer.Stop();
                // The focused combo box receives the name and the button labelled Save is clicked;
                // First throws if either is missing.
                Controls(dialog).OfType<ComboBox>().First(c => c.Focused).Text = fileName;
                Controls(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            };
            timer.Start();
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            // Depth-first: each control is followed by all its descendants, so nested dialog
            // controls are searched too.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        [Fact]
        public void ExportWritesTheDocumentAndOnlyThenMarksItSaved()
        {
            using (var form = new MainForm(new string[0]))
            {
                form.Show();
                AnswerFileDialog("/proc/export.cs");
                Assert.ThrowsAny<IOException>(() => form.exportDocumentMenuItem.PerformClick());
                // The failed write leaves the project dirty, so export must clear dirtiness only
                // after the file is written.
                Assert.True(form.codePillHandle.CodePill.IsDirty);

                var fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cs");
                AnswerFileDialog(fileName);
                form.exportDocumentMenuItem.PerformClick();
                Assert.Equal(form.codeEditor.Lines, File.ReadAllLines(fileName));
                Assert.False(form.codePillHandle.CodePill.IsDirty);
            }
        }

        [Fact]
        public void UndoBringsTheEarlierTextBackOnce()
        {
            using (var form = new MainForm(new string[0]))
            {
                form.Show();
                var raised = 0;
                form.codePillHandle.CurrentDocumentTextChanged += (sender, e) => raised++;
                var original = form.codeEditor.Text;
                form.addDocumentMenuItem.PerformClick();
                // Adding and switching documents must not raise CurrentDocumentTextChanged, or the
                // final count would exceed one.
                form.documentTree.SelectedNode = form.documentTree.Nodes[0];

                // Assigning Text goes through codeEditor_TextChanged like typing, storing the edit
                // and making the project dirty.
                form.codeEditor.Text = "class Changed { }";
                Assert.True(form.codePillHandle.CodePill.IsDirty);
                form.undoMenuItem.PerformClick();

                Assert.Equal(original, form.codeEditor.Text);
                // The undo's event is the only one expected; the edit made in the editor raises
                // none.
                Assert.Equal(1, raised);
            }
        }
    }
}
