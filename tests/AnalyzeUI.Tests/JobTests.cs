/*
 * Drives the analyze page through a PageHost the way the host and the user do, one fact per job.
 * Each fact checks the trees, the shown page part, the filter plug-in windows, the Common Tasks
 * links, the status text and the lines each part received. Every test builds its own PageHost in a
 * using block, so the form is closed and the console writers are restored before the next test
 * starts. State that outlives a test is reset explicitly: FilterPluginWindow.ActionsXml is
 * restored in a finally block, and filters.xml is rewritten by each new PageHost. Texts turns
 * nodes, controls, menu items and logged strings into comparable arrays, Link finds a Common Tasks
 * link by caption, and RuleTests reuses both.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GfiAppFramework;
using GfiAppFramework.UI;
using NativeStandIns;
using Xunit;

namespace AnalyzeUI.Tests
{
    /// <summary>
    /// One test for each job the page offers, started as the host or the user starts it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Reduces a mixed collection to one string per item, keeping its order. TreeNode, Control
        /// and ToolStripItem give their Text, and anything else is cast to string. A collection
        /// holding some other type throws InvalidCastException when the array is built. The string
        /// branch comes last because the Received logs are passed here too.
        /// </summary>
        internal static string[] Texts(IEnumerable items)
        {
            return items.Cast<object>().Select(i => i is TreeNode ? ((TreeNode)i).Text : i is Control ? ((Control)i).Text : i is ToolStripItem ? ((ToolStripItem)i).Text : (string)i).ToArray();
        }

        /// <summary>
        /// Returns the first ActionLinkLabel in Common Tasks whose caption matches text exactly.
        /// First throws if there is none, so a test fails at the lookup instead of silently
        /// clicking nothing. Separator links have empty text and are never matched by a real
        /// caption.
        /// </summary>
        internal static ActionLinkLabel Link(PageHost host, string text)
        {
            return host.CommonTasks.ActionsList.OfType<ActionLinkLabel>().First(l => l.Text == text);
        }

        /// <summary>
        /// Construction alone builds all three trees and selects the first Analyze node, so the
        /// scanner part is already shown without any Select call.
        /// </summary>
        [Fact]
        public void OpenPage_BuildsTheTreesAndShowsScanResults()
        {
            using (PageHost host = new PageHost())
            {
                Assert.Equal(new[] { "Scan Results", "Results Filtering", "Results Comparison", "Reporting" }, Texts(host.Analyze.Nodes));
                Assert.Equal(new[] { "Complete Scans", "Vulnerability Assessment", "Network & Software Audit" }, Texts(host.FilterTree.Nodes));
                // Index 1 is Vulnerability Assessment. Its children are the two category='1'
                // filters from PageHost.Filters, in file order.
                Assert.Equal(new[] { "Missing patches", "Auto-remediation" }, Texts(host.FilterTree.Nodes[1].Nodes));
                // All three category nodes of the filter tree start expanded.
                Assert.All(host.FilterTree.Nodes.Cast<TreeNode>(), n => Assert.True(n.IsExpanded));
                // InRange is inclusive, so any height from 121 to 199 pixels passes.
                Assert.InRange(host.FilterTree.Height, 121, 199);
                // With no report pack key in the registry, the reporting tree offers only these
                // two entries. RuleTests covers the case where the key is present.
                Assert.Equal(new[] { "Download and install the Report Pack", "Report Center" }, Texts(host.ReportTree.Nodes));
                Assert.Equal("Scan Results", host.Analyze.SelectedNode.Text);
                // The shown part is compared by reference with the part the framework registered
                // under this id.
                Assert.Same(host.Part("idSecurityScanner"), host.Shown);
            }
        }

        /// <summary>
        /// Walks the four Analyze categories. Each one must show only its own navigation panel and
        /// page part, and a filter window created earlier must be hidden and then restored together
        /// with its category.
        /// </summary>
        [Fact]
        public void SwitchCategory_ShowsItsPageAndOnlyItsPanels()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Results Filtering");
                Assert.True(host.FilterTree.Visible);
                Assert.Same(host.Part("Reports_CompleteScans"), host.Shown);
                // Opening a stored filter creates one FilterPluginWindow in the content panel. The
                // later steps check that it is hidden while another category is active.
                host.Select(host.FilterTree, "Open ports");

                host.Select(host.Analyze, "Results Comparison");
                Assert.Same(host.Part("compareui"), host.Shown);
                Assert.False(host.FilterTree.Visible);
                Assert.False(host.CommonTasks.Visible);
                // Both Common Tasks and the help panel are hidden in the comparison category.
                Assert.False(host.Find<Control>("actionsNavigationPanelExHelp").Visible);
                // Single also asserts that exactly one plug-in window exists, the one created by
                // the Open ports selection.
                Assert.False(host.Windows.Single().Visible);

                host.Select(host.Analyze, "Reporting");
                Assert.True(host.ReportTree.Visible);
                Assert.Same(host.Part("idReportPackUI"), host.Shown);

                // Back in Results Filtering, no page part is shown because the last filter
                // selection was a plug-in window, and that window becomes visible again.
                host.Select(host.Analyze, "Results Filtering");
                Assert.Null(host.Shown);
                Assert.True(host.Windows.Single().Visible);
                Assert.False(host.ReportTree.Visible);
            }
        }

        /// <summary>
        /// Selecting a category node rather than a stored filter shows that category's Reports_
        /// part. It also sends the part a module-handle request followed by a window message.
        /// </summary>
        [Fact]
        public void OpenFilterCategory_SendsTheFilterTypeToItsModule()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Results Filtering");
                host.Select(host.FilterTree, "Vulnerability Assessment");

                PlaceholderPage part = host.Part("Reports_VulnerabilityAssessment");
                Assert.Same(part, host.Shown);
                // The expected line ends in a space with nothing after it, so this request carries
                // no data.
                Assert.Contains("Request from " + host.Page.ID + ": GetDelphiModuleHandle ", Texts(part.Received));
                // The part records the wParam and lParam exactly as they were delivered.
                Assert.Contains("Message 0x410 wParam 0 lParam 1", Texts(part.Received));
            }
        }

        [Fact]
        public void OpenStoredFilter_LoadsItsPluginWindowOnceAndListsItsActions()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Results Filtering");
                host.Select(host.FilterTree, "Missing patches");

                FilterPluginWindow window = host.Windows.Single();
                Assert.True(window.Visible);
                // The window fills the content panel exactly.
                // Resize_GivesTheShownFilterWindowThePanelSize checks that it keeps doing so after
                // the form changes size.
                Assert.Equal(host.Content.Size, window.Size);
                // FilterName joins the fixed prefix Scan_SubNodesUI directly to the node text with
                // no separator, so Missing patches gives Scan_SubNodesUIMissing patches.
                Assert.Equal("Scan_SubNodesUIMissing patches", window.FilterName);
                Assert.Contains("ID: Scan_SubNodesUIMissing patches", Texts(window.Received));
                // The plug-in receives the page's own window handle as its parent.
                Assert.Contains("Parent handle: " + host.Page.Handle, Texts(window.Received));
                Assert.Contains("OnShow", Texts(window.Received));

                // startsGroup="1" puts an empty separator link before its action; enabled="0" disables it.
                ActionLinkLabel[] links = host.CommonTasks.ActionsList.OfType<ActionLinkLabel>().ToArray();
                Assert.Equal(new[] { "Refresh results", "", "Rename filter", "Delete filter", "Export results" }, Texts(links));
                // The separator link counts as enabled, so only the fifth entry, Export results,
                // is false.
                Assert.Equal(new[] { true, true, true, true, false }, links.Select(l => l.Enabled));
                Assert.True(host.CommonTasks.Visible);
                // A context menu is attached to the filter tree once a filter with actions is
                // open. RunFilterAction_FromCommonTasksAndFromTheTreeMenu shows that it mirrors
                // these links.
                Assert.NotNull(host.FilterTree.ContextMenuStrip);

                // Selecting another filter creates a second window. The first one is hidden but
                // kept, and its last received line is OnHide.
                host.Select(host.FilterTree, "Open ports");
                Assert.Equal(2, host.Windows.Length);
                Assert.False(window.Visible);
                Assert.Equal("OnHide", Texts(window.Received).Last());

                // Returning to the first filter reuses its window: the count stays at 2 and the
                // same instance is visible again.
                host.Select(host.FilterTree, "Missing patches");
                Assert.Equal(2, host.Windows.Length);
                Assert.True(window.Visible);

                // A name with an apostrophe still reaches the plug-in.
                host.Framework.SendRequest("idScanFiltersUI", host.Page.ID, "from framework", false, false,
                    RuleTests.AddNewFilter("2", "Bob's ports"));
                host.Select(host.FilterTree, "Bob's ports");
                // With three windows created by now, Single(w => w.Visible) also asserts that only
                // one of them is visible at a time.
                Assert.Equal("Scan_SubNodesUIBob's ports", host.Windows.Single(w => w.Visible).FilterName);

                // A filter with no actions hides Common Tasks; the next one with actions shows it again.
                string strActions = FilterPluginWindow.ActionsXml;
                // ActionsXml is static and shared by every test, so it is restored in finally even
                // when the assert fails. The shared value is only safe because PageHost disables
                // parallel test runs.
                try
                {
                    FilterPluginWindow.ActionsXml = "<Menus/>";
                    host.Select(host.FilterTree, "Auto-remediation");
                    Assert.False(host.CommonTasks.Visible);
                }
                finally
                {
                    FilterPluginWindow.ActionsXml = strActions;
                }
                host.Select(host.FilterTree, "Missing patches");
                Assert.True(host.CommonTasks.Visible);
                // Five entries again: four actions plus the group separator.
                Assert.Equal(5, host.CommonTasks.ActionsList.Count);
            }
        }

        [Fact]
        public void RunFilterAction_FromCommonTasksAndFromTheTreeMenu()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Results Filtering");
                host.Select(host.FilterTree, "Open ports");
                FilterPluginWindow window = host.Windows.Single();

                // Clicking a link sends the plug-in the action's short id, Refresh, rather than
                // its caption.
                PageHost.Click(Link(host, "Refresh results"));
                Assert.Equal("Action: Refresh", Texts(window.Received).Last());

                ContextMenuStrip menu = host.FilterTree.ContextMenuStrip;
                // The menu is opened as a right-click would open it. Its items repeat the Common
                // Tasks captions, including the blank separator.
                menu.Show(host.FilterTree, Point.Empty);
                Assert.Equal(new[] { "Refresh results", "", "Rename filter", "Delete filter", "Export results" }, Texts(menu.Items));
                // Clicking the menu item sends Action: Rename, the same line the Rename filter
                // link sends. The menu is closed right after so it does not stay open over later
                // steps.
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Rename filter").PerformClick();
                menu.Close();
                Assert.Equal("Action: Rename", Texts(window.Received).Last());
            }
        }

        [Fact]
        public void Help_OpensTheResultsFilteringTopic()
        {
            using (PageHost host = new PageHost())
            {
                PageHost.Click(host.Find<LinkLabel>("actionLinkLabelFilteringResults"));
                // The help topic id is written to standard output, which PageHost captures in
                // Output.
                Assert.Contains("ResultsFiltering_TopicID", host.Output.ToString());
            }
        }

        [Fact]
        public void ReportingTree_WithoutReportPack_OffersDownloadAndReportCenter()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Reporting");
                // Report Center is the panel title when no report pack is installed. RuleTests
                // shows that it becomes Executive Reports once the pack key exists.
                Assert.Equal("Report Center", host.ReportTree.Title);
                host.Select(host.ReportTree, "Report Center");

                PlaceholderPage part = host.Part("idReportCenterWebUI");
                Assert.Same(part, host.Shown);
                // The latest line the web part received is an OnShow request with empty data.
                Assert.Equal("Request from " + host.Page.ID + ": OnShow ", Texts(part.Received).Last());
            }
        }

        [Fact]
        public void StatusBarMessage_SetsTheStatusText()
        {
            using (PageHost host = new PageHost())
            {
                // The text travels as a string pointer in lParam, and the page passes it on as the
                // framework's status text.
                host.Send(MainPage.WM_SETSTATUSBARTEXT, "Scanning computers");
                Assert.Equal("Scanning computers", host.Framework.StatusText);
            }
        }

        [Fact]
        public void ModuleCommFromPluginAndToolbarUpdates_ActOnTheFilters()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Results Filtering");
                host.Select(host.FilterTree, "Missing patches");
                host.Select(host.FilterTree, "Open ports");
                // Two windows exist by now; the visible one belongs to Open ports.
                FilterPluginWindow window = host.Windows.Single(w => w.Visible);

                string strScanStatus = "<module><call caller=\"SecurityScannerUI\" module=\"MainApp\" method=\"ScanStatus\"/></module>";
                host.Send(MainPage.WM_MODULECOMM, strScanStatus);
                // The module-comm XML reaches every plug-in window unchanged, the hidden Missing
                // patches window included.
                Assert.All(host.Windows, w => Assert.Equal("Module comm: " + strScanStatus, Texts(w.Received).Last()));

                // Clearing the list first proves that each of the next two messages rebuilds
                // Common Tasks from the open filter's actions: four actions plus the separator,
                // five in all.
                host.CommonTasks.ActionsList.Clear();
                host.Send(MainPage.WM_MODULECOMM, "<module><call caller=\"ScanSubNodesUI\" method=\"UpdateToolbar\"/></module>");
                Assert.Equal(5, host.CommonTasks.ActionsList.Count);
                host.CommonTasks.ActionsList.Clear();
                host.Send(MainPage.WM_UPDATETOOLBAR);
                Assert.Equal(5, host.CommonTasks.ActionsList.Count);

                // Rename reads the new name from the plug-in window's textBoxNewName control,
                // searched at any depth, and writes it to the selected node.
                window.Controls.Find("textBoxNewName", true).Single().Text = "Open ports (weekly)";
                PageHost.Click(Link(host, "Rename filter"));
                Assert.Equal("Open ports (weekly)", host.FilterTree.SelectedNode.Text);

                PageHost.Click(Link(host, "Delete filter"));
                // Nodes[2] is Network & Software Audit. Its only filter was Open ports, so
                // deleting that filter leaves the category empty.
                Assert.Empty(host.FilterTree.Nodes[2].Nodes);
            }
        }

        [Fact]
        public void BroadcastMessages_ReachTheirModules()
        {
            using (PageHost host = new PageHost())
            {
                string[] reports = { "ExecutiveReport_NetworkVulnerabilitySummary", "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel",
                    "ExecutiveReport_NetworkPatchingStatus", "ExecutiveReport_SoftwareAudit", "ExecutiveReport_OperatingSystemAndServicePackDistribution" };
                // The scan-state broadcast reaches each of the five executive report parts as a
                // broadcast request carrying the XML as its data.
                host.Send(MainPage.WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS, "<scan state='running'/>");
                Assert.All(reports, id => Assert.Equal("Request from " + host.Page.ID + ": BroadcastFromDelphiPlugin <scan state='running'/>", Texts(host.Part(id).Received).Last()));

                string[] profiles = { "idScanProfiles_Complete", "idScanProfiles_Vulnerability", "idScanProfiles_NSAudit" };
                host.Send(MainPage.WM_PROFILESUPDATE);
                Assert.All(profiles, id => Assert.Contains(": UpdateProfilesList ", Texts(host.Part(id).Received).Last()));
                // The profiles update also sends the scanner part a module call from the options
                // module; only the start of that line is matched.
                Assert.Contains("from framework <module><call caller=\"OptionsUI\" module=\"SecurityScannerUI\"", Texts(host.Part("idSecurityScanner").Received).Last());

                host.Send(MainPage.WM_REFRESH_MESSAGE);
                string[] refreshed = { "idOperationsUpdates", "idRemediationDeployment", "idScanProfiles_Complete", "idScanProfiles_Vulnerability",
                    "idScanProfiles_NSAudit", "idAnalyzeUI", "idAppsInventory" };
                // A refresh reaches these seven parts, the analyze page's own part among them,
                // each as a Refresh request with empty data.
                Assert.All(refreshed, id => Assert.Equal("Request from " + host.Page.ID + ": Refresh ", Texts(host.Part(id).Received).Last()));
            }
        }

        [Fact]
        public void RefreshRequest_RebuildsTheFilterTreeOnlyWhenAFilterIsMissing()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Results Filtering");
                host.Select(host.FilterTree, "Open ports");
                TreeNode nodeBefore = host.FilterTree.Nodes[0];

                host.Framework.SendRequest("idScanFiltersUI", host.Page.ID, "Refresh", false);
                // With filters.xml unchanged, the refresh keeps the very same node objects.
                Assert.Same(nodeBefore, host.FilterTree.Nodes[0]);

                // Appending a category 0 filter to the file makes the next refresh rebuild the
                // tree, so the node identity changes. Selection survives the rebuild by text: Open
                // ports is still selected afterwards.
                PageHost.WriteFilters(PageHost.Filters.Replace("</filters>", "<filter category='0' id='F4' name='Weekly scan'/></filters>"));
                host.Framework.SendRequest("idScanFiltersUI", host.Page.ID, "Refresh", false);
                Assert.NotSame(nodeBefore, host.FilterTree.Nodes[0]);
                Assert.Equal(new[] { "Full report", "Weekly scan" }, Texts(host.FilterTree.Nodes[0].Nodes));
                Assert.Equal("Open ports", host.FilterTree.SelectedNode.Text);
            }
        }

        [Fact]
        public void AddNewFilterRequest_AddsTheFilterUnderItsCategory()
        {
            using (PageHost host = new PageHost())
            {
                host.Framework.SendRequest("idScanFiltersUI", host.Page.ID, "from framework", false, false,
                    RuleTests.AddNewFilter("2", "Remote shares"));
                // Type 2 is Network & Software Audit, and the new name is appended after the
                // existing Open ports.
                Assert.Equal(new[] { "Open ports", "Remote shares" }, Texts(host.FilterTree.Nodes[2].Nodes));
            }
        }

        [Fact]
        public void SelectPagePart_SelectsTheAnalyzeNodeOfEachID()
        {
            using (PageHost host = new PageHost())
            {
                // Each id selects an Analyze category, and several ids lead to the same one. For
                // example, both Reports_ResultsFiltering and AnalyzeUI_ResultsFiltering give
                // Results Filtering.
                string[,] ids = { { "compareui", "Results Comparison" }, { "idSecurityScanner", "Scan Results" },
                    { "Reports_ResultsFiltering", "Results Filtering" }, { "AnalyzeUI_Reporting", "Reporting" },
                    { "AnalyzeUI_ResultsFiltering", "Results Filtering" }, { "AnalyzeUI_ReportPack", "Reporting" } };
                for (int i = 0; i < ids.GetLength(0); i++)
                {
                    host.Page.SelectPagePart(ids[i, 0]);
                    Assert.Equal(ids[i, 1], host.Analyze.SelectedNode.Text);
                }

                // A ScanFilter_ id goes further than the category: it also selects the matching
                // filter and makes its plug-in window the visible one.
                host.Page.SelectPagePart("ScanFilter_AutoRemediation");
                Assert.Equal("Results Filtering", host.Analyze.SelectedNode.Text);
                Assert.Equal("Auto-remediation", host.FilterTree.SelectedNode.Text);
                Assert.Equal("Scan_SubNodesUIAuto-remediation", host.Windows.Single(w => w.Visible).FilterName);
            }
        }

        [Fact]
        public void SelectAndLeavePage_ClearStatusAndReachTheActivePart()
        {
            using (PageHost host = new PageHost())
            {
                PlaceholderPage part = host.Shown;
                host.Send(MainPage.WM_SETSTATUSBARTEXT, "Scanning computers");
                // OnSelect lines are counted before the call because the constructor already
                // selected the page once.
                int nSelected = Texts(part.Received).Count(l => l == "OnSelect");

                host.Page.OnSelect();
                // Selecting the page clears the status text set above to an empty string, and the
                // shown part stays the same.
                Assert.Equal("", host.Framework.StatusText);
                Assert.Same(part, host.Shown);
                Assert.Equal(nSelected + 1, Texts(part.Received).Count(l => l == "OnSelect"));

                host.Page.OnLeave();
                // Leaving the page forwards OnLeave to the shown part as its latest line.
                Assert.Equal("OnLeave", Texts(part.Received).Last());
            }
        }

        [Fact]
        public void Resize_GivesTheShownFilterWindowThePanelSize()
        {
            using (PageHost host = new PageHost())
            {
                host.Select(host.Analyze, "Results Filtering");
                host.Select(host.FilterTree, "Open ports");
                Size sizeBefore = host.Content.Size;

                host.Form.Size = new Size(900, 700);
                // DoEvents lets the layout pass run before the sizes are read.
                Application.DoEvents();
                Assert.NotEqual(sizeBefore, host.Content.Size);
                Assert.Equal(host.Content.Size, host.Windows.Single().Size);
            }
        }
    }
}
