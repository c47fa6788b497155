/*
 * Hosts MainPage in a real Windows Forms form inside a live Framework so tests can drive it as the
 * application does. The constructor writes filters.xml before the page exists, redirects console
 * error and output into Log and Output, adds and docks the page, shows the form and selects the
 * page. The accessors find controls by name anywhere under the page, and Select, Send and Click
 * pump messages after acting so the results are visible to the next assert. Dispose closes the
 * form and restores the console writers. Because the console and filters.xml are process-wide, the
 * assembly attribute runs tests one at a time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using AnalyzeUI;
using GfiAppFramework;
using GfiAppFramework.UI;
using gfiappframeworkex;
using NativeStandIns;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AnalyzeUI.Tests
{
    /// <summary>
    /// Joins the page as the host does: writes filters.xml, creates the Framework and the page,
    /// adds the page, shows it in a form and selects it. Log and standard output are captured.
    /// </summary>
    internal sealed class PageHost : IDisposable
    {
        /// <summary>
        /// GUID-form id of the Auto-remediation filter, kept as a constant so it appears in
        /// Filters.
        /// </summary>
        public const string AutoRemediationID = "8A001380-60BA-11DE-BAAF-3E4856D89593";

        /// <summary>
        /// Three categories, 0 to 2, with four filters between them. Category 1 holds two, and the
        /// index-based asserts in the tests rely on this layout.
        /// </summary>
        public const string Filters =
            "<filters>" +
            "<filter category='0' id='F1' name='Full report'/>" +
            "<filter category='1' id='F2' name='Missing patches'/>" +
            "<filter category='1' id='" + AutoRemediationID + "' name='Auto-remediation'/>" +
            "<filter category='2' id='F3' name='Open ports'/>" +
            "</filters>";

        /// <summary>
        /// CharSet.Auto picks the same character width that StringToHGlobalAuto uses in Send.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        public readonly StringWriter Log = new StringWriter();
        public readonly StringWriter Output = new StringWriter();
        public readonly Framework Framework = new Framework();
        public readonly MainPage Page;
        public readonly Form Form = new Form();
        /// <summary>
        /// Captured at construction so Dispose can restore the writers that were active before.
        /// </summary>
        private readonly TextWriter m_oldError = Console.Error;
        private readonly TextWriter m_oldOut = Console.Out;

        public PageHost(string filters = Filters)
        {
            WriteFilters(filters);
            Console.SetError(Log);
            Console.SetOut(Output);
            Page = new MainPage();
            Framework.AddPage(Page);
            Form.Size = new Size(1000, 760);
            Page.Dock = DockStyle.Fill;
            Form.Controls.Add(Page);
            Form.Show();
            // The page is selected as the host would select it. Tests that count OnSelect lines
            // start from this first one.
            Page.OnSelect();
            Application.DoEvents();
        }

        public static void WriteFilters(string filters)
        {
            // The file is written to the application base directory, overwriting any earlier
            // content.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "filters.xml"), filters);
        }

        public T Find<T>(string name) where T : Control
        {
            // Single throws unless exactly one control under the page has this name, so a missing
            // or duplicated name fails at once.
            return (T)Page.Controls.Find(name, true).Single();
        }

        public TreeNavigationPanelEx Analyze { get { return Find<TreeNavigationPanelEx>("treeNavPanelAnalyze"); } }
        public TreeNavigationPanelEx FilterTree { get { return Find<TreeNavigationPanelEx>("treeNavPanelReports"); } }
        public TreeNavigationPanelEx ReportTree { get { return Find<TreeNavigationPanelEx>("treeNavPanelReportPack"); } }
        public ActionsNavigationPanel CommonTasks { get { return Find<ActionsNavigationPanel>("actnavCommonTasks"); } }
        public Panel Content { get { return Find<Panel>("panelPageContent"); } }

        /// <summary>
        /// The page part shown in the content panel, or null.
        /// </summary>
        public PlaceholderPage Shown
        {
            // Null when no part is shown; SingleOrDefault throws if more than one part is.
            get { return Content.Controls.OfType<PlaceholderPage>().SingleOrDefault(); }
        }

        public FilterPluginWindow[] Windows
        {
            get { return Content.Controls.OfType<FilterPluginWindow>().ToArray(); }
        }

        public PlaceholderPage Part(string id)
        {
            return (PlaceholderPage)Framework.GetPagePart(id);
        }

        /// <summary>
        /// Selects the node with this text, at any level, as a click does.
        /// </summary>
        public TreeNode Select(TreeNavigationPanel panel, string text)
        {
            // Only top-level nodes and their direct children are searched, each parent before its
            // children, and the first text match wins. Deeper nodes are never found.
            TreeNode node = panel.Nodes.Cast<TreeNode>()
                .SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>()))
                .First(n => n.Text == text);
            // Setting SelectedNode raises the selection events, and DoEvents then runs any
            // messages the handlers queued.
            panel.SelectedNode = node;
            Application.DoEvents();
            return node;
        }

        /// <summary>
        /// Sends a window message to the page's handle through the user32 stand-in, with the text
        /// in lParam in the encoding the page reads.
        /// </summary>
        public void Send(int msg, string text = null, int wParam = 0)
        {
            IntPtr pText = text == null ? IntPtr.Zero : Marshal.StringToHGlobalAuto(text);
            SendMessage(Page.Handle, msg, (IntPtr)wParam, pText);
            // SendMessage returns only after the page has handled the message, so the buffer can
            // be freed here. FreeHGlobal does nothing for IntPtr.Zero, so the null-text case needs
            // no branch.
            Marshal.FreeHGlobal(pText);
        }

        public static void Click(LinkLabel link)
        {
            // OnLinkClicked is protected, so it is invoked by reflection with the label's first
            // link. This raises LinkClicked without any mouse input.
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            Application.DoEvents();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            // The console writers are restored after the form closes, so output written while the
            // form shuts down still lands in Log and Output.
            Console.SetError(m_oldError);
            Console.SetOut(m_oldOut);
        }
    }
}
