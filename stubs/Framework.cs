// Stand-in for the host console's page framework (GfiAppFramework): the page attribute, the
// page controls and the Framework object that the console hands to its pages. Written from the
// calls that src/MainPage.cs makes; see README.md.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GfiAppFramework
{
    /// <summary>
    /// Marks a page class that the host loads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PageAttribute : Attribute
    {
    }

    public class Constants
    {
        public enum GFI_ACTION_TYPE
        {
            acDesignButtons = 0
        }
    }

    /// <summary>
    /// A page, or a part of a composite page, that the framework shows and sends requests to.
    /// </summary>
    public class PageControl : UserControl
    {
        protected bool isActive;

        public string ID { get; set; }

        public string Caption { get; set; }

        public Icon Icon { get; set; }

        /// <summary>
        /// Handed in by the host before the page is shown.
        /// </summary>
        public Framework Framework { get; set; }

        public virtual void OnSelect()
        {
            isActive = true;
        }

        public virtual void OnLeave()
        {
            isActive = false;
        }

        public virtual object OnRequest(string senderId, string method, params object[] list)
        {
            return null;
        }

        public virtual void SelectPagePart(string id)
        {
        }
    }//End of the PageControl class.

    /// <summary>
    /// A page with a navigation column on the left and the active page part on the right.
    /// </summary>
    public class CompositePageControl : PageControl
    {
        protected Panel navigationControl;
        protected Panel panelPlaceHolder;
        protected Splitter splitter;
        protected Panel panelPageContent;

        private PageControl m_activePagePart = null;

        public CompositePageControl()
        {
            this.navigationControl = new Panel();
            this.navigationControl.Name = "navigationControl";
            this.navigationControl.Dock = DockStyle.Left;
            this.navigationControl.AutoScroll = true;

            this.panelPlaceHolder = new Panel();
            this.panelPlaceHolder.Name = "panelPlaceHolder";
            this.panelPlaceHolder.Dock = DockStyle.Top;
            this.panelPlaceHolder.Height = 8;
            this.navigationControl.Controls.Add(this.panelPlaceHolder);

            this.splitter = new Splitter();
            this.splitter.Name = "splitter";
            this.splitter.Dock = DockStyle.Left;

            this.panelPageContent = new Panel();
            this.panelPageContent.Name = "panelPageContent";
            this.panelPageContent.Dock = DockStyle.Fill;

            this.Controls.Add(this.panelPageContent);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.navigationControl);
        }

        /// <summary>
        /// The width of the navigation column.
        /// </summary>
        public int SplitterPosition
        {
            get { return this.navigationControl.Width; }
            set { this.navigationControl.Width = value; }
        }

        /// <summary>
        /// Setting a part shows it filling the content panel in place of the previous one and
        /// selects it; null shows none. Other windows in the content panel are left alone.
        /// </summary>
        public PageControl ActivePagePart
        {
            get { return m_activePagePart; }
            set
            {
                if (m_activePagePart != null)
                {
                    this.panelPageContent.Controls.Remove(m_activePagePart);
                }
                m_activePagePart = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    this.panelPageContent.Controls.Add(value);
                    value.BringToFront();
                    value.OnSelect();
                }
            }
        }
    }//End of the CompositePageControl class.

    /// <summary>
    /// The host's services, one object that the host creates and hands to each of its pages.
    /// </summary>
    public class Framework
    {
        private Dictionary<string, PageControl> m_dictPages = new Dictionary<string, PageControl>();

        private string m_strStatusText = "";

        /// <summary>
        /// Raised when a page sets the status text, so that the host can show it.
        /// </summary>
        public event EventHandler StatusTextChanged;

        public Framework()
        {
            NativeStandIns.User32Handlers.Register();
            NativeStandIns.DProxyHandlers.Register();
        }

        public string StatusText
        {
            get { return m_strStatusText; }
        }

        /// <summary>
        /// Adds a page that the host loaded, so that requests and GetPagePart find it by its ID.
        /// </summary>
        public void AddPage(PageControl page)
        {
            page.Framework = this;
            m_dictPages[page.ID] = page;
        }

        /// <summary>
        /// The page with this ID. The other modules of the console are not here: for an ID that no
        /// added page has, a placeholder page stands in for the module.
        /// </summary>
        public PageControl GetPagePart(string id)
        {
            PageControl page;
            if (!m_dictPages.TryGetValue(id, out page))
            {
                page = new PlaceholderPage(id);
                AddPage(page);
            }
            return page;
        }

        /// <summary>
        /// Delivers the request to the target page's OnRequest and returns its answer. A request to
        /// run in the background is posted to the target's thread and answers null. p_bLoadTarget
        /// (true where the page wants the target created first) needs nothing here: GetPagePart
        /// makes every module on demand.
        /// </summary>
        public object SendRequest(string senderId, string targetId, string method, bool p_bRunInBackground, bool p_bLoadTarget = false, params object[] list)
        {
            PageControl target = GetPagePart(targetId);
            if (p_bRunInBackground)
            {
                // The handle is created first so that the call can be posted to the target's thread.
                IntPtr hTarget = target.Handle;
                target.BeginInvoke(new Func<string, string, object[], object>(target.OnRequest), senderId, method, list);
                return null;
            }
            return target.OnRequest(senderId, method, list);
        }

        /// <summary>
        /// Sets the status text. The other arguments choose how the console draws the status
        /// bar; the stand-in keeps the text alone.
        /// </summary>
        public void SetStatusBar(string text, int p_nPanel, bool p_bFlag)
        {
            SetStatusText(text);
        }

        public void SetStatusBarEx(string text, byte p_nStyle)
        {
            SetStatusText(text);
        }

        private void SetStatusText(string text)
        {
            m_strStatusText = text;
            if (StatusTextChanged != null)
            {
                StatusTextChanged(this, EventArgs.Empty);
            }
        }
    }//End of the Framework class.

    /// <summary>
    /// Stands in for a page of another module of the console: shows its ID and each request and
    /// application window message that it receives, and answers GetDelphiModuleHandle with its
    /// own window handle.
    /// </summary>
    public class PlaceholderPage : PageControl
    {
        private ListBox m_listReceived = new ListBox();

        public PlaceholderPage(string id)
        {
            this.ID = id;
            this.Caption = id;
            this.Name = id;
            m_listReceived.Dock = DockStyle.Fill;
            Label labelID = new Label();
            labelID.Text = id;
            labelID.Dock = DockStyle.Top;
            labelID.Font = new Font(labelID.Font, FontStyle.Bold);
            this.Controls.Add(m_listReceived);
            this.Controls.Add(labelID);
        }

        /// <summary>
        /// What the page received, one line each, oldest first.
        /// </summary>
        public ListBox.ObjectCollection Received
        {
            get { return m_listReceived.Items; }
        }

        public override void OnSelect()
        {
            base.OnSelect();
            m_listReceived.Items.Add("OnSelect");
        }

        public override void OnLeave()
        {
            base.OnLeave();
            m_listReceived.Items.Add("OnLeave");
        }

        public override object OnRequest(string senderId, string method, params object[] list)
        {
            string strArguments = list == null ? "" : string.Join(" ", Array.ConvertAll(list, a => Convert.ToString(a)));
            m_listReceived.Items.Add("Request from " + senderId + ": " + method + " " + strArguments);
            if (method == "GetDelphiModuleHandle")
            {
                return this.Handle;
            }
            return null;
        }

        protected override void WndProc(ref Message m)
        {
            // Only application messages are shown: Mono itself uses 0x400 to 0x403 and 0x2000 on.
            if (m.Msg > 0x403 && m.Msg < 0x2000)
            {
                m_listReceived.Items.Add(String.Format("Message 0x{0:X} wParam {1} lParam {2}", m.Msg, m.WParam, m.LParam));
            }
            base.WndProc(ref m);
        }
    }//End of the PlaceholderPage class.
}
