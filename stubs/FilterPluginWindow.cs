// Stand-in for the view of the filter plug-in subnodesui.dll, which the dproxy.dll stand-in
// loads (NativeHandlers.cs): shows the filter it is told of and each message it receives, and
// answers its Rename and Delete actions to the page as the plug-in does; see README.md.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;

namespace NativeStandIns
{
    public class FilterPluginWindow : UserControl
    {
        // Messages that the page sends to the plug-in.
        const int WM_ModuleNameChanged = 0x400 + 16;
        const int WM_NOTIFY_PLUGIN = 0x400 + 17;
        const int WM_ModuleCommToPlugin = 0x400 + 27;
        const int WM_FrameworkParentHandle = 0x400 + 28;
        const int WM_OnHide = 0x400 + 31;
        const int WM_OnShow = 0x400 + 32;

        // Message that the plug-in sends to the page.
        const int WM_MODULECOMM = 0x400 + 14;

        /// <summary>
        /// The plug-in's actions, as GetActions returns them. A test may set another list.
        /// </summary>
        public static string ActionsXml =
            "<Menus>" +
            "<Menu caption=\"Refresh results\" id=\"Refresh\" startsGroup=\"0\" enabled=\"1\"/>" +
            "<Menu caption=\"Rename filter\" id=\"Rename\" startsGroup=\"1\" enabled=\"1\"/>" +
            "<Menu caption=\"Delete filter\" id=\"Delete\" startsGroup=\"0\" enabled=\"1\"/>" +
            "<Menu caption=\"Export results\" id=\"Export\" startsGroup=\"0\" enabled=\"0\"/>" +
            "</Menus>";

        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        private Label m_labelFilterName = new Label();
        private TextBox m_textNewName = new TextBox();
        private ListBox m_listReceived = new ListBox();

        public FilterPluginWindow(string library, IntPtr hMessageTarget)
        {
            this.Library = library;
            this.MessageTarget = hMessageTarget;
            this.Name = "filterPluginWindow";
            this.BackColor = SystemColors.Window;

            m_labelFilterName.Dock = DockStyle.Top;
            m_labelFilterName.Height = 30;
            m_labelFilterName.Font = new Font(this.Font.FontFamily, 12, FontStyle.Bold);
            m_textNewName.Name = "textBoxNewName";
            m_textNewName.Dock = DockStyle.Top;
            Label labelNewName = new Label();
            labelNewName.Text = "New name for Rename:";
            labelNewName.Dock = DockStyle.Top;
            m_listReceived.Dock = DockStyle.Fill;
            this.Controls.Add(m_listReceived);
            this.Controls.Add(m_textNewName);
            this.Controls.Add(labelNewName);
            this.Controls.Add(m_labelFilterName);
        }

        public string Library { get; private set; }

        /// <summary>
        /// The window that the plug-in's messages go to.
        /// </summary>
        public IntPtr MessageTarget { get; set; }

        /// <summary>
        /// The filter name that the FilterName call gave.
        /// </summary>
        public string FilterName
        {
            get { return m_labelFilterName.Text; }
        }

        /// <summary>
        /// What the window received, one line each, oldest first.
        /// </summary>
        public ListBox.ObjectCollection Received
        {
            get { return m_listReceived.Items; }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_ModuleCommToPlugin:
                    OnModuleComm(Marshal.PtrToStringUni(m.LParam));
                    break;
                case WM_ModuleNameChanged:
                    m_listReceived.Items.Add("ID: " + Marshal.PtrToStringUni(m.LParam));
                    break;
                case WM_FrameworkParentHandle:
                    m_listReceived.Items.Add("Parent handle: " + Marshal.PtrToStringUni(m.LParam));
                    break;
                case WM_NOTIFY_PLUGIN:
                    m_listReceived.Items.Add("Notify");
                    break;
                case WM_OnShow:
                    m_listReceived.Items.Add("OnShow");
                    break;
                case WM_OnHide:
                    m_listReceived.Items.Add("OnHide");
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }

        private void OnModuleComm(string strXML)
        {
            XmlDocument xmlModuleComm = new XmlDocument();
            xmlModuleComm.LoadXml(strXML);
            XmlNode nodeName = xmlModuleComm.SelectSingleNode("//call[@method='FilterName']/params/param[@name='ToolName']/@value");
            XmlNode nodeAction = xmlModuleComm.SelectSingleNode("/module/action/@id");
            if (nodeName != null)
            {
                m_labelFilterName.Text = nodeName.Value;
                m_listReceived.Items.Add("FilterName: " + nodeName.Value);
            }
            else if (nodeAction != null)
            {
                m_listReceived.Items.Add("Action: " + nodeAction.Value);
                if (nodeAction.Value == "Delete")
                {
                    SendToPage("<module><call caller=\"ScanSubNodesUI\" method=\"Delete\"/></module>");
                }
                else if (nodeAction.Value == "Rename")
                {
                    SendToPage("<module><call caller=\"ScanSubNodesUI\" method=\"Rename\"><params><param name=\"NewToolName\" value=\"" +
                        SecurityElement.Escape(m_textNewName.Text) + "\"/></params></call></module>");
                }
            }
            else
            {
                m_listReceived.Items.Add("Module comm: " + strXML);
            }
        }

        private void SendToPage(string strXML)
        {
            // The page reads the string with PtrToStringAuto, so it is written in the same encoding.
            IntPtr pXML = Marshal.StringToHGlobalAuto(strXML);
            SendMessage(this.MessageTarget, WM_MODULECOMM, IntPtr.Zero, pXML);
            Marshal.FreeHGlobal(pXML);
        }
    }//End of the FilterPluginWindow class.
}
