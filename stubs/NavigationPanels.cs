// Stand-in for the host console's navigation controls (GfiAppFramework.UI, GfiAppFramework.UI_Controls
// and gfiappframeworkex): titled panels holding a tree or a list of action links. Written from the
// calls that src/MainPage.cs makes; see README.md.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GfiAppFramework.UI
{
    /// <summary>
    /// A panel with a title bar over its content.
    /// </summary>
    public class TitledNavigationPanel : UserControl
    {
        protected Label m_labelTitle = new Label();

        public TitledNavigationPanel()
        {
            m_labelTitle.Dock = DockStyle.Top;
            m_labelTitle.Height = 22;
            m_labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            m_labelTitle.Font = new Font(this.Font, FontStyle.Bold);
            m_labelTitle.BackColor = SystemColors.ActiveCaption;
            m_labelTitle.ForeColor = SystemColors.ActiveCaptionText;
            this.Controls.Add(m_labelTitle);
        }

        public string Title
        {
            get { return m_labelTitle.Text; }
            set { m_labelTitle.Text = value; }
        }

        /// <summary>
        /// Adds the content under the title, filling the rest of the panel.
        /// </summary>
        protected void AddContent(Control content)
        {
            content.Dock = DockStyle.Fill;
            this.Controls.Add(content);
            content.BringToFront();
        }
    }//End of the TitledNavigationPanel class.

    /// <summary>
    /// A titled panel around a tree view.
    /// </summary>
    public class TreeNavigationPanel : TitledNavigationPanel
    {
        protected TreeView m_treeView = new TreeView();

        public event TreeViewEventHandler AfterSelect;

        public TreeNavigationPanel()
        {
            m_treeView.HideSelection = false;
            m_treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            AddContent(m_treeView);
        }

        public TreeNodeCollection Nodes
        {
            get { return m_treeView.Nodes; }
        }

        public TreeNode SelectedNode
        {
            get { return m_treeView.SelectedNode; }
            set { m_treeView.SelectedNode = value; }
        }

        public ImageList Images
        {
            get { return m_treeView.ImageList; }
            set { m_treeView.ImageList = value; }
        }

        public bool HotTracking
        {
            get { return m_treeView.HotTracking; }
            set { m_treeView.HotTracking = value; }
        }

        public bool LabelEdit
        {
            get { return m_treeView.LabelEdit; }
            set { m_treeView.LabelEdit = value; }
        }

        public IComparer NodeSorter
        {
            get { return m_treeView.TreeViewNodeSorter; }
            set { m_treeView.TreeViewNodeSorter = value; }
        }

        public bool ShowLines
        {
            get { return m_treeView.ShowLines; }
            set { m_treeView.ShowLines = value; }
        }

        public bool ShowRootLines
        {
            get { return m_treeView.ShowRootLines; }
            set { m_treeView.ShowRootLines = value; }
        }

        public ContextMenu TreeContextMenu
        {
            get { return m_treeView.ContextMenu; }
            set { m_treeView.ContextMenu = value; }
        }

        /// <summary>
        /// The panel's context menu is the one that the tree shows on a right-click.
        /// </summary>
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            m_treeView.ContextMenuStrip = this.ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (AfterSelect != null)
            {
                AfterSelect(this, e);
            }
        }
    }//End of the TreeNavigationPanel class.

    /// <summary>
    /// A link in an actions panel.
    /// </summary>
    public class ActionLinkLabel : LinkLabel
    {
        public ActionLinkLabel()
        {
            this.AutoSize = true;
            this.Margin = new Padding(8, 3, 3, 3);
        }

        public bool StartsGroup { get; set; }
    }

    /// <summary>
    /// A titled panel listing action links one under another.
    /// </summary>
    public class ActionsNavigationPanel : TitledNavigationPanel
    {
        private FlowLayoutPanel m_panelActions = new FlowLayoutPanel();

        public ActionsNavigationPanel()
        {
            m_panelActions.FlowDirection = FlowDirection.TopDown;
            m_panelActions.WrapContents = false;
            AddContent(m_panelActions);
        }

        /// <summary>
        /// The links shown, in order; a change shows on screen at once.
        /// </summary>
        public Control.ControlCollection ActionsList
        {
            get { return m_panelActions.Controls; }
        }
    }//End of the ActionsNavigationPanel class.
}

namespace GfiAppFramework.UI_Controls
{
    /// <summary>
    /// An actions panel with an image beside its title.
    /// </summary>
    public class ActionsNavigationPanelEx : GfiAppFramework.UI.ActionsNavigationPanel
    {
        public ActionsNavigationPanelEx()
        {
            m_labelTitle.ImageAlign = ContentAlignment.MiddleLeft;
            m_labelTitle.Padding = new Padding(20, 0, 0, 0);
        }

        public Image Image
        {
            get { return m_labelTitle.Image; }
            set { m_labelTitle.Image = value; }
        }
    }
}

namespace gfiappframeworkex
{
    /// <summary>
    /// A tree navigation panel that can size itself to its visible nodes.
    /// </summary>
    public class TreeNavigationPanelEx : GfiAppFramework.UI.TreeNavigationPanel
    {
        /// <summary>
        /// Sets the height that shows the title and every visible node, kept within the two
        /// bounds; the minimum wins when they cross.
        /// </summary>
        public void AutoResize(int minimumHeight, int maximumHeight)
        {
            int nHeight = m_labelTitle.Height + (CountVisibleNodes(this.Nodes) + 1) * m_treeView.ItemHeight;
            this.Height = Math.Max(minimumHeight, Math.Min(maximumHeight, nHeight));
        }

        private static int CountVisibleNodes(TreeNodeCollection nodes)
        {
            int nCount = 0;
            foreach (TreeNode node in nodes)
            {
                nCount += 1 + (node.IsExpanded ? CountVisibleNodes(node.Nodes) : 0);
            }
            return nCount;
        }
    }//End of the TreeNavigationPanelEx class.
}
