/*
 * Wraps a CodePill repository as a component: it relays the repository's document-list,
 * assembly-list, build and state events to its own subscribers, tracks one current Document, and
 * keeps an optional TreeView in step with the document list. Setting CodePill subscribes to the
 * new repository, raises CodePillChanged (which clears the tree), then makes the first document
 * current. Each current-document change also runs the repository state path, which raises
 * StateChanged and refills the tree only when it has no nodes. Tree selection and label edits flow
 * back to set or rename the current document.
 */
namespace GoldenSharp.Forms {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    using Karmian.Framework;

    using GoldenSharp.Common;

    /// <summary>
    /// 表示适用于内容文档编辑功能的主对象。
    /// </summary>
    public class CodePillHandle : Component, ISupportInitialize {
        /// <summary>
        /// 设计器需要的变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Assigned only through the CodePill setter, which attaches this component's handlers to
        /// its lists and events.
        /// </summary>
        private CodePill _codePill;
        /// <summary>
        /// Replaced only through the CurrentDocument setter, which moves the StateChanged and
        /// TextChanged handlers from the old document to the new one.
        /// </summary>
        private Document _currentDocument;
        private TreeView _treeView;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing"> 如果应释放托管资源，为 true；否则为 false。 </param>
        protected override void Dispose(bool disposing) {
            // The container exists because InitializeComponent creates it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// 初始化类的新实例。
        /// </summary>
        public CodePillHandle() {
            // InitializeRuntime runs after the designer setup and creates a repository, so events
            // raised here reach no outside subscriber yet.
            this.InitializeComponent();
            this.InitializeRuntime();
        }

        /// <summary>
        /// 初始化类的新实例。
        /// </summary>
        /// <param name="container">一个实现容器并将其关联到一个新构造的容器。</param>
        public CodePillHandle(System.ComponentModel.IContainer container) {
            // Adding to the container first lets a siting container give this component a site
            // before InitializeRuntime checks DesignMode.
            container.Add(this);

            this.InitializeComponent();
            this.InitializeRuntime();
        }

        /// <summary>
        /// 在程序集列表的末尾添加一个新对象之前发生。
        /// </summary>
        public event AddingNewEventHandler AssembliesAddingNew;

        /// <summary>
        /// 在程序集列表改变时发生。
        /// </summary>
        public event ListChangedEventHandler AssembliesListChanged;

        /// <summary>
        /// 在生成编译作业完成时发生。
        /// </summary>
        public event BuildEventHandler BuildCompleted;

        /// <summary>
        /// 在代码仓库属性改变时发生。
        /// </summary>
        public event EventHandler CodePillChanged;

        /// <summary>
        /// 在当前内容类属性改变时发生。
        /// </summary>
        public event EventHandler CurrentDocumentChanged;

        /// <summary>
        /// 在当前内容类的文本改变之后发生。
        /// </summary>
        public event EventHandler<HistoryPositionArgs> CurrentDocumentTextChanged;

        /// <summary>
        /// 在内容类列表的末尾添加一个新对象之前发生。
        /// </summary>
        public event AddingNewEventHandler DocumentsAddingNew;

        /// <summary>
        /// 在内容类列表改变时发生。
        /// </summary>
        public event ListChangedEventHandler DocumentsListChanged;

        /// <summary>
        /// 在程序状态属性改变时发生。
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// 获取或设置对代码仓库的引用。
        /// </summary>
        [Bindable(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CodePill CodePill {
            get {
                return this._codePill;
            }

            set {
                // In design mode assignments are ignored, so the field stays null there.
                if (this.DesignMode) {
                    return;
                }

                if (value == null) {
                    throw new ArgumentNullException("CodePill", "Parameter can not be null.");
                }

                this._codePill = value;
                // Handlers are attached before OnCodePill_Changed clears the tree, so later list
                // changes already reach it.
                this._codePill.Documents.AddingNew += Documents_AddingNew;
                this._codePill.Documents.ListChanged += Documents_ListChanged;
                this._codePill.References.Assemblies.AddingNew += Assemblies_AddingNew;
                this._codePill.References.Assemblies.ListChanged += Assemblies_ListChanged;
                this._codePill.BuildCompleted += this._codePill_BuildCompleted;
                this._codePill.StateChanged += this._codePill_StateChanged;
                this.OnCodePill_Changed(EventArgs.Empty);

                // First() throws InvalidOperationException when the repository has no documents;
                // the setter call also fills the now empty tree through the state path.
                this.CurrentDocument = this._codePill.Documents.First();
            }
        }

        /// <summary>
        /// 获取或设置当前内容类。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public Document CurrentDocument {
            get {
                // On first read with no current document, Documents[0] goes through the setter, so
                // handlers are wired and CurrentDocumentChanged fires as a side effect of the
                // getter.
                return this._currentDocument ?? (this.CurrentDocument = this.CodePill.Documents[0]);
            }

            set {
                // Unsubscribing first means a document that is no longer current stops raising
                // StateChanged and CurrentDocumentTextChanged through this handle.
                if (this._currentDocument != null) {
                    this._currentDocument.StateChanged -= this._currentDocument_StateChanged;
                    this._currentDocument.TextChanged -= this._currentDocument_TextChanged;
                }
                this._currentDocument = value;
                // value must not be null: the field is already overwritten when this line
                // dereferences it.
                this._currentDocument.StateChanged += this._currentDocument_StateChanged;
                this._currentDocument.TextChanged += this._currentDocument_TextChanged;
                this.OnCurrentDocument_Changed(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置一个要进行内容类管理的 <see cref="TreeView"/> 控件。
        /// </summary>
        [DefaultValue(null)]
        public TreeView TreeView {
            set {
                // Handlers leave the previous tree before the new one is stored; assigning a tree
                // does not fill it, that happens on the next state change while it is empty.
                if (this._treeView != null) {
                    this._treeView.AfterLabelEdit -= this._treeView_AfterLabelEdit;
                    this._treeView.AfterSelect -= this._treeView_AfterSelect;
                }
                this._treeView = value;
                // Null only detaches the old tree.
                if (this._treeView == null) {
                    return;
                }

                this._treeView.AfterLabelEdit += this._treeView_AfterLabelEdit;
                this._treeView.AfterSelect += this._treeView_AfterSelect;
            }

            get {
                return this._treeView;
            }
        }

        /// <inheritdoc/>
        public void BeginInit() {

        }

        /// <inheritdoc/>
        public void EndInit() {
            // Raising both again clears the tree and then rebuilds it through the state path,
            // picking up a TreeView set during initialization.
            this.OnCodePill_Changed(EventArgs.Empty);
            this.OnCurrentDocument_Changed(EventArgs.Empty);
        }

        /// <summary>
        /// 运行时初始化。
        /// </summary>
        public void InitializeRuntime() {
            if (this.DesignMode) {
                return;
            }

            this.CodePill = new CodePill();
        }

        private void Assemblies_AddingNew(object sender, AddingNewEventArgs e) {
            if (this.AssembliesAddingNew != null) {
                this.AssembliesAddingNew(sender, e);
            }
        }

        /// <summary>
        /// The list's own sender is passed on, not this component.
        /// </summary>
        private void Assemblies_ListChanged(object sender, ListChangedEventArgs e) {
            if (this.AssembliesListChanged != null) {
                this.AssembliesListChanged(sender, e);
            }
        }

        private void Documents_AddingNew(object sender, AddingNewEventArgs e) {
            if (DocumentsAddingNew != null) {
                DocumentsAddingNew(sender, e);
            }
        }

        private void Documents_ListChanged(object sender, ListChangedEventArgs e) {
            // Only ItemAdded is mirrored: the new document is appended as the last node and
            // selected, which through AfterSelect makes it the current document.
            if (this.TreeView != null && e.ListChangedType == ListChangedType.ItemAdded) {
                Document doc = this.CodePill.Documents.ElementAt(e.NewIndex);
                var node = this.TreeView.Nodes.Add(doc.Title);
                node.Tag = doc;
                this.TreeView.SelectedNode = node;
            }
            if (this.DocumentsListChanged != null) {
                this.DocumentsListChanged(sender, e);
            }
        }

        /// <summary>
        /// 引发 <see cref="CodePillChanged"/> 事件。
        /// </summary>
        /// <param name="e"> 一个包含事件数据的 <see cref="EventArgs"/> 对象。 </param>
        private void OnCodePill_Changed(EventArgs e) {
            // Clearing is what lets UpdateTreeView, which fills only an empty tree, rebuild the
            // nodes for the new repository.
            if (this.TreeView != null) {
                this.TreeView.Nodes.Clear();
            }
            if (this.CodePillChanged != null) {
                this.CodePillChanged(this, e);
            }
        }

        /// <summary>
        /// 引发 <see cref="CurrentDocumentChanged"/> 事件。
        /// </summary>
        /// <param name="e"> 一个包含事件数据的 <see cref="EventArgs"/> 对象。 </param>
        private void OnCurrentDocument_Changed(EventArgs e) {
            if (this.CurrentDocumentChanged != null) {
                this.CurrentDocumentChanged(this, e);
            }

            // Each current-document change runs the repository state handler, so StateChanged is
            // raised with this component as sender and the tree is filled if empty.
            _codePill_StateChanged(this, EventArgs.Empty);
        }

        private void UpdateTreeView() {
            if (this.DesignMode) {
                return;
            }

            if (this.TreeView == null) {
                return;
            }

            // A non-empty tree is left as is; with three documents after a repository change, the
            // loop adds three nodes and selects the first.
            if (this.TreeView.Nodes.Count != 0) {
                return;
            }

            this.TreeView.SuspendLayout();
            foreach (Document doc in this.CodePill.Documents) {
                var node = this.TreeView.Nodes.Add(doc.Title);
                node.Tag = doc;
            }
            // Selecting raises AfterSelect, which sets CurrentDocument and re-enters this method;
            // that nested call returns at the count check because nodes now exist.
            this.TreeView.SelectedNode = this.TreeView.Nodes[0];
            this.TreeView.ResumeLayout();
        }

        private void _codePill_BuildCompleted(object sender, BuildEventArgs e) {
            if (this.BuildCompleted != null) {
                this.BuildCompleted(sender, e);
            }
        }

        /// <summary>
        /// Reached both from the repository and from OnCurrentDocument_Changed, so either path can
        /// refill the tree.
        /// </summary>
        private void _codePill_StateChanged(object sender, EventArgs e) {
            if (this.StateChanged != null) {
                this.StateChanged(sender, e);
            }

            this.UpdateTreeView();
        }

        /// <summary>
        /// Document state changes share the StateChanged event with the repository but do not touch
        /// the tree.
        /// </summary>
        private void _currentDocument_StateChanged(object sender, EventArgs e) {
            if (this.StateChanged != null) {
                this.StateChanged(sender, e);
            }
        }

        private void _currentDocument_TextChanged(object sender, HistoryPositionArgs e) {
            if (this.CurrentDocumentTextChanged != null) {
                this.CurrentDocumentTextChanged(sender, e);
            }
        }

        private void _treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
            // A null label means the edit was cancelled or left the text unchanged, so the title
            // is kept.
            if (e.Label == null) {
                return;
            }

            // The new label becomes the title of the current document, not of the node's Tag.
            this.CurrentDocument.Title = e.Label;
        }

        private void _treeView_AfterSelect(object sender, TreeViewEventArgs e) {
            // Every node's Tag holds the Document it was created for, so the cast follows the
            // selection.
            this.CurrentDocument = (Document)e.Node.Tag;
        }
    }
}
