namespace GoldenSharp.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.codePillHandle = new GoldenSharp.Forms.CodePillHandle(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentTree = new System.Windows.Forms.TreeView();
            this.codeEditor = new System.Windows.Forms.TextBox();
            this.propertyTabs = new System.Windows.Forms.TabControl();
            this.parametersPage = new System.Windows.Forms.TabPage();
            this.parametersGrid = new System.Windows.Forms.PropertyGrid();
            this.assemblyInfoPage = new System.Windows.Forms.TabPage();
            this.assemblyInfoGrid = new System.Windows.Forms.PropertyGrid();
            this.referencesPage = new System.Windows.Forms.TabPage();
            this.referencesGrid = new System.Windows.Forms.PropertyGrid();
            this.errorList = new System.Windows.Forms.ListView();
            this.lineColumn = new System.Windows.Forms.ColumnHeader();
            this.columnColumn = new System.Windows.Forms.ColumnHeader();
            this.numberColumn = new System.Windows.Forms.ColumnHeader();
            this.textColumn = new System.Windows.Forms.ColumnHeader();
            this.warningColumn = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.codePillHandle)).BeginInit();
            this.menuStrip.SuspendLayout();
            this.propertyTabs.SuspendLayout();
            this.parametersPage.SuspendLayout();
            this.assemblyInfoPage.SuspendLayout();
            this.referencesPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // codePillHandle
            // 
            this.codePillHandle.TreeView = this.documentTree;
            this.codePillHandle.BuildCompleted += new GoldenSharp.Common.BuildEventHandler(this.codePillHandle_BuildCompleted);
            this.codePillHandle.CodePillChanged += new System.EventHandler(this.codePillHandle_CodePillChanged);
            this.codePillHandle.CurrentDocumentChanged += new System.EventHandler(this.codePillHandle_CurrentDocumentChanged);
            this.codePillHandle.CurrentDocumentTextChanged += new System.EventHandler<GoldenSharp.Common.HistoryPositionArgs>(this.codePillHandle_CurrentDocumentTextChanged);
            this.codePillHandle.StateChanged += new System.EventHandler(this.codePillHandle_StateChanged);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.buildMenuItem});
            this.menuStrip.Name = "menuStrip";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectMenuItem,
            this.openProjectMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.exportDocumentMenuItem,
            this.exitMenuItem});
            this.fileMenuItem.Text = "&File";
            this.newProjectMenuItem.Text = "&New project";
            this.newProjectMenuItem.Click += new System.EventHandler(this.newProjectMenuItem_Click);
            this.openProjectMenuItem.Text = "&Open project...";
            this.openProjectMenuItem.Click += new System.EventHandler(this.openProjectMenuItem_Click);
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
            this.saveAsMenuItem.Text = "Save &As...";
            this.saveAsMenuItem.Click += new System.EventHandler(this.saveAsMenuItem_Click);
            this.exportDocumentMenuItem.Text = "&Export document...";
            this.exportDocumentMenuItem.Click += new System.EventHandler(this.exportDocumentMenuItem_Click);
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // editMenuItem
            // 
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoMenuItem,
            this.addDocumentMenuItem});
            this.editMenuItem.Text = "&Edit";
            this.undoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.undoMenuItem.Text = "&Undo";
            this.undoMenuItem.Click += new System.EventHandler(this.undoMenuItem_Click);
            this.addDocumentMenuItem.Text = "Add &document";
            this.addDocumentMenuItem.Click += new System.EventHandler(this.addDocumentMenuItem_Click);
            // 
            // buildMenuItem
            // 
            this.buildMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buildProjectMenuItem,
            this.runMenuItem});
            this.buildMenuItem.Text = "&Build";
            this.buildProjectMenuItem.Text = "&Build";
            this.buildProjectMenuItem.Click += new System.EventHandler(this.buildProjectMenuItem_Click);
            this.runMenuItem.Text = "&Run";
            this.runMenuItem.Click += new System.EventHandler(this.runMenuItem_Click);
            // 
            // documentTree
            // 
            this.documentTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.documentTree.LabelEdit = true;
            this.documentTree.Name = "documentTree";
            this.documentTree.Size = new System.Drawing.Size(160, 400);
            // 
            // codeEditor
            // 
            this.codeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeEditor.Multiline = true;
            this.codeEditor.Name = "codeEditor";
            this.codeEditor.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.codeEditor.TextChanged += new System.EventHandler(this.codeEditor_TextChanged);
            // 
            // propertyTabs
            // 
            this.propertyTabs.Controls.Add(this.parametersPage);
            this.propertyTabs.Controls.Add(this.assemblyInfoPage);
            this.propertyTabs.Controls.Add(this.referencesPage);
            this.propertyTabs.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyTabs.Name = "propertyTabs";
            this.propertyTabs.Size = new System.Drawing.Size(280, 400);
            this.parametersPage.Controls.Add(this.parametersGrid);
            this.parametersPage.Text = "Parameters";
            this.parametersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.assemblyInfoPage.Controls.Add(this.assemblyInfoGrid);
            this.assemblyInfoPage.Text = "Assembly Info";
            this.assemblyInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.referencesPage.Controls.Add(this.referencesGrid);
            this.referencesPage.Text = "References";
            this.referencesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // errorList
            // 
            this.errorList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lineColumn,
            this.columnColumn,
            this.numberColumn,
            this.textColumn,
            this.warningColumn});
            this.errorList.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.errorList.Name = "errorList";
            this.errorList.Size = new System.Drawing.Size(800, 120);
            this.errorList.View = System.Windows.Forms.View.Details;
            this.lineColumn.Text = "Line";
            this.columnColumn.Text = "Column";
            this.numberColumn.Text = "Number";
            this.textColumn.Text = "Text";
            this.warningColumn.Text = "Warning";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.codeEditor);
            this.Controls.Add(this.documentTree);
            this.Controls.Add(this.propertyTabs);
            this.Controls.Add(this.errorList);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.codePillHandle)).EndInit();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.propertyTabs.ResumeLayout(false);
            this.parametersPage.ResumeLayout(false);
            this.assemblyInfoPage.ResumeLayout(false);
            this.referencesPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal GoldenSharp.Forms.CodePillHandle codePillHandle;
        internal System.Windows.Forms.MenuStrip menuStrip;
        internal System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem newProjectMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem openProjectMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem exportDocumentMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem undoMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem addDocumentMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem buildMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem buildProjectMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem runMenuItem;
        internal System.Windows.Forms.TreeView documentTree;
        internal System.Windows.Forms.TextBox codeEditor;
        internal System.Windows.Forms.TabControl propertyTabs;
        internal System.Windows.Forms.TabPage parametersPage;
        internal System.Windows.Forms.PropertyGrid parametersGrid;
        internal System.Windows.Forms.TabPage assemblyInfoPage;
        internal System.Windows.Forms.PropertyGrid assemblyInfoGrid;
        internal System.Windows.Forms.TabPage referencesPage;
        internal System.Windows.Forms.PropertyGrid referencesGrid;
        internal System.Windows.Forms.ListView errorList;
        internal System.Windows.Forms.ColumnHeader lineColumn;
        internal System.Windows.Forms.ColumnHeader columnColumn;
        internal System.Windows.Forms.ColumnHeader numberColumn;
        internal System.Windows.Forms.ColumnHeader textColumn;
        internal System.Windows.Forms.ColumnHeader warningColumn;
    }
}
