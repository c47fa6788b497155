/*
 * Checks the edge rules behind the jobs. It covers how the report pack registry keys shape the
 * reporting tree, how AddNewFilter handles bad input, and how module-comm messages are relayed,
 * waited on or run in the background. It also checks that errors with no filter selected are
 * logged rather than thrown. The registry tests write under HKEY_LOCAL_MACHINE, so they need write
 * access there, and they always remove their keys in finally. AddNewFilter builds the request XML
 * that JobTests sends as well.
 */
using System.Linq;
using System.Windows.Forms;

using GfiAppFramework;
using Microsoft.Win32;
using Xunit;

namespace AnalyzeUI.Tests
{
    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The tests give this key a RootKey value pointing back to itself and may add a ReportPack
        /// subkey under it.
        /// </summary>
        const string ReportCenterKey = @"SOFTWARE\GFI\ReportCenter";

        static readonly string[] ExecutiveReports = { "ExecutiveReport_NetworkVulnerabilitySummary", "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel",
            "ExecutiveReport_NetworkPatchingStatus", "ExecutiveReport_SoftwareAudit", "ExecutiveReport_OperatingSystemAndServicePackDistribution" };

        internal static string AddNewFilter(string type, string name)
        {
            // The values are concatenated as they are into double-quoted attributes, so a name
            // with an apostrophe needs no escaping.
            return "<module><call caller=\"ScanFiltersUI\" method=\"AddNewFilter\"><params>" +
                "<param name=\"p_strNewFilterType\" value=\"" + type + "\"/>" +
                "<param name=\"p_strNewFilterName\" value=\"" + name + "\"/>" +
                "</params></call></module>";
        }

        static void DeleteReportKeys()
        {
            // Passing false means a missing key is not an error. The parent key is then deleted
            // only when it has no subkeys and no values left, so a parent holding anything else is
            // kept.
            Registry.LocalMachine.DeleteSubKeyTree(ReportCenterKey, false);
            using (RegistryKey keyMaker = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GFI"))
            {
                if (keyMaker != null && keyMaker.SubKeyCount == 0 && keyMaker.ValueCount == 0)
                {
                    Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\GFI");
                }
            }
        }

        [Fact]
        public void ReportPackCheck_NeedsTheReportPackKeyUnderTheReportCenterRoot()
        {
            try
            {
                using (PageHost host = new PageHost())
                {
                    // With no key at all, the tree holds the two default entries.
                    Assert.Equal(2, host.ReportTree.Nodes.Count);
                }

                // The RootKey value alone changes nothing: the title and the two nodes stay as
                // they are without the key.
                Registry.LocalMachine.CreateSubKey(ReportCenterKey).SetValue("RootKey", ReportCenterKey);
                using (PageHost host = new PageHost())
                {
                    Assert.Equal("Report Center", host.ReportTree.Title);
                    Assert.Equal(2, host.ReportTree.Nodes.Count);
                }

                // Only the ReportPack subkey under the root switches the tree to the five
                // executive reports, each node tagged with its part id.
                Registry.LocalMachine.CreateSubKey(ReportCenterKey + @"\ReportPack");
                using (PageHost host = new PageHost())
                {
                    Assert.Equal("Executive Reports", host.ReportTree.Title);
                    Assert.Equal(ExecutiveReports, host.ReportTree.Nodes.Cast<TreeNode>().Select(n => (string)n.Tag));
                    // Each report part received exactly one line while the tree was built, with
                    // empty request text and empty data.
                    Assert.All(ExecutiveReports, id => Assert.Equal(new[] { "Request from " + host.Page.ID + ":  " }, JobTests.Texts(host.Part(id).Received)));

                    host.Select(host.Analyze, "Reporting");
                    // Reporting opens on the first executive report.
                    Assert.Same(host.Part(ExecutiveReports[0]), host.Shown);
                }
            }
            finally
            {
                DeleteReportKeys();
            }
        }

        [Fact]
        public void ReportPackWasInstalled_RebuildsTheReportTreeAndOpensReporting()
        {
            try
            {
                using (PageHost host = new PageHost())
                {
                    Registry.LocalMachine.CreateSubKey(ReportCenterKey).SetValue("RootKey", ReportCenterKey);
                    Registry.LocalMachine.CreateSubKey(ReportCenterKey + @"\ReportPack");
                    // The keys are created after the page was built, so only this request makes
                    // the page check them again. The page then rebuilds the report tree and
                    // switches Analyze to Reporting.
                    host.Framework.SendRequest("idReportPackUI", host.Page.ID, "ReportPackWasInstalled", false);

                    Assert.Equal(5, host.ReportTree.Nodes.Count);
                    Assert.Equal("Reporting", host.Analyze.SelectedNode.Text);
                    Assert.Same(host.Part(ExecutiveReports[0]), host.Shown);
                }
            }
            finally
            {
                DeleteReportKeys();
            }
        }

        [Fact]
        public void AddNewFilter_IgnoresAnEmptyNameOrAnOutOfRangeTypeAndFallsBackToType0()
        {
            using (PageHost host = new PageHost())
            {
                // A filter with an empty name is not added.
                host.Framework.SendRequest("idScanFiltersUI", host.Page.ID, "from framework", false, false, AddNewFilter("1", ""));
                host.Framework.SendRequest("idScanFiltersUI", host.Page.ID, "from framework", false, false, AddNewFilter("3", "Out of range"));
                // The per-category counts stay 1, 2 and 1, and type 3 adds no fourth category.
                Assert.Equal(new[] { 1, 2, 1 }, host.FilterTree.Nodes.Cast<TreeNode>().Select(n => n.Nodes.Count));
                Assert.Equal(3, host.FilterTree.Nodes.Count);

                host.Framework.SendRequest("idScanFiltersUI", host.Page.ID, "from framework", false, false, AddNewFilter("two", "Unparsed type"));
                // A type that does not parse as a number falls back to category 0, and the new
                // filter is appended last there.
                Assert.Equal("Unparsed type", host.FilterTree.Nodes[0].LastNode.Text);
            }
        }

        [Fact]
        public void ModuleCommRelay_WaitsUnlessRunInBackgroundAndMapsTheScannerName()
        {
            using (PageHost host = new PageHost())
            {
                string strScan = "<module><call caller=\"ScanFiltersUI\" module=\"SecurityScannerUI\" method=\"StartScan\"/></module>";
                host.Send(MainPage.WM_MODULECOMM, strScan);
                // Without run_in_background the relay delivers before Send returns. The module
                // name SecurityScannerUI reaches the part registered as idSecurityScanner.
                Assert.Equal("Request from " + host.Page.ID + ": from framework " + strScan, JobTests.Texts(host.Part("idSecurityScanner").Received).Last());

                string strCompare = "<module><call caller=\"ScanFiltersUI\" module=\"compareui\" run_in_background=\"1\" method=\"Compare\"/></module>";
                PlaceholderPage compare = host.Part("compareui");
                host.Send(MainPage.WM_MODULECOMM, strCompare);
                // With run_in_background set to 1, nothing arrives until the message loop runs, so
                // the call was queued rather than delivered.
                Assert.Empty(compare.Received);
                Application.DoEvents();
                Assert.Equal("Request from " + host.Page.ID + ": from framework " + strCompare, JobTests.Texts(compare.Received).Last());
            }
        }

        [Fact]
        public void DeleteOrActionWithNoFilterSelected_IsLoggedNotThrown()
        {
            using (PageHost host = new PageHost())
            {
                host.Send(MainPage.WM_MODULECOMM, "<module><call caller=\"ScanSubNodesUI\" method=\"Delete\"/></module>");
                // A Delete with no filter selected removes nothing and writes an [ERROR] line to
                // the captured error output.
                Assert.Equal(3, host.FilterTree.Nodes.Count);
                Assert.Contains("[ERROR]", host.Log.ToString());

                host.Select(host.Analyze, "Results Filtering");
                host.Select(host.FilterTree, "Open ports");
                // Moving to a category node after a filter still leaves the Refresh results link
                // present. Clicking it then takes the handler's error path, which is logged rather
                // than thrown.
                host.Select(host.FilterTree, "Complete Scans");
                PageHost.Click(JobTests.Link(host, "Refresh results"));
                Assert.Contains("action_LinkClicked Error", host.Log.ToString());
            }
        }
    }
}
