/*
 * Keeps a text box editor in step with the project held by codePillHandle. The handle's events
 * refresh the editor, property grids, error list and caption, and the menu handlers pass commands
 * on to the project or its current document. User edits reach the document through
 * codeEditor_TextChanged, while text coming from the handle goes through ShowText, whose flag
 * stops that handler from writing it back. New project, open project and closing the window each
 * go ahead only when CodePill.Close() returns true.
 */
namespace GoldenSharp.Forms
{
    using System;
    using System.Windows.Forms;

    using GoldenSharp.Common;

    /// <summary>
    /// Main window: the project's documents, the code editor, the project's properties and the
    /// error list.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set while the form puts text into the editor itself, so that it adds no history.
        /// </summary>
        private bool _showingText;

        /// <summary>
        /// Only the first argument is read; when it is missing or Load fails, the handle keeps the
        /// project it already holds.
        /// </summary>
        public MainForm(string[] args)
        {
            // Must come first: it creates codePillHandle and subscribes the handlers, so they are
            // in place before a loaded project is assigned.
            InitializeComponent();

            CodePill codePill;
            if (args.Length > 0 && CodePill.Load(args[0], out codePill))
            {
                codePillHandle.CodePill = codePill;
            }
        }

        private void ShowText(string[] lines, int selectionStart)
        {
            // Setting Lines raises TextChanged at once; with the flag set, the handler returns
            // instead of storing the text as a user edit and marking the document dirty.
            _showingText = true;
            codeEditor.Lines = lines;
            codeEditor.SelectionStart = selectionStart;
            _showingText = false;
        }

        private void codeEditor_TextChanged(object sender, EventArgs e)
        {
            if (_showingText)
            {
                return;
            }
            // Each keystroke sends the whole line array and the caret to the document, then marks
            // it dirty.
            codePillHandle.CurrentDocument.SetLines(codeEditor.Lines, codeEditor.SelectionStart);
            codePillHandle.CurrentDocument.IsDirty = true;
        }

        private void codePillHandle_BuildCompleted(object sender, BuildEventArgs e)
        {
            // Clearing first leaves only this build's messages; a build with no errors ends with
            // an empty list.
            errorList.Items.Clear();
            foreach (var error in e.Errors)
            {
                errorList.Items.Add(new ListViewItem(new[] { error.Line.ToString(), error.Column.ToString(), error.ErrorNumber, error.ErrorText, error.IsWarning.ToString() }));
            }
        }

        private void codePillHandle_CodePillChanged(object sender, EventArgs e)
        {
            // The grids edit these objects in place, so a change made in a grid changes the
            // project itself.
            parametersGrid.SelectedObject = codePillHandle.CodePill.Parameters;
            assemblyInfoGrid.SelectedObject = codePillHandle.CodePill.AssemblyInfo;
            referencesGrid.SelectedObject = codePillHandle.CodePill.References;
        }

        private void codePillHandle_CurrentDocumentChanged(object sender, EventArgs e)
        {
            ShowText(codePillHandle.CurrentDocument.Lines, 0);
        }

        private void codePillHandle_CurrentDocumentTextChanged(object sender, HistoryPositionArgs e)
        {
            // Lines and caret both come from the history position, so an undo restores the caret
            // as well as the text.
            ShowText(e.Lines, e.SelectionStart);
        }

        private void codePillHandle_StateChanged(object sender, EventArgs e)
        {
            // For a project titled demo this gives "demo * - GoldenSharp" while dirty and "demo -
            // GoldenSharp" once clean.
            Text = codePillHandle.CodePill.Title + (codePillHandle.CodePill.IsDirty ? " *" : string.Empty) + " - GoldenSharp";
        }

        private void newProjectMenuItem_Click(object sender, EventArgs e)
        {
            if (codePillHandle.CodePill.Close())
            {
                codePillHandle.CodePill = new CodePill();
            }
        }

        private void openProjectMenuItem_Click(object sender, EventArgs e)
        {
            CodePill codePill;
            // Load runs first and && stops there on failure, so a failed open leaves the current
            // project unclosed.
            if (CodePill.Load(out codePill) && codePillHandle.CodePill.Close())
            {
                codePillHandle.CodePill = codePill;
            }
        }

        private void saveMenuItem_Click(object sender, EventArgs e)
        {
            codePillHandle.CodePill.Save();
        }

        private void saveAsMenuItem_Click(object sender, EventArgs e)
        {
            codePillHandle.CodePill.SaveAs();
        }

        private void exportDocumentMenuItem_Click(object sender, EventArgs e)
        {
            codePillHandle.CurrentDocument.SaveAs();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void undoMenuItem_Click(object sender, EventArgs e)
        {
            codePillHandle.CurrentDocument.CtrlZ();
        }

        private void addDocumentMenuItem_Click(object sender, EventArgs e)
        {
            codePillHandle.CodePill.Documents.AddNew();
        }

        private void buildProjectMenuItem_Click(object sender, EventArgs e)
        {
            codePillHandle.CodePill.Build();
        }

        private void runMenuItem_Click(object sender, EventArgs e)
        {
            codePillHandle.CodePill.Run();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close() returning false cancels closing; Exit calls Close(), so it passes through
            // this check too.
            e.Cancel = !codePillHandle.CodePill.Close();
        }
    }
}
