using System;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace AnalyzeUI.Tests
{
    public class JobTests
    {
        [Fact]
        public void J1_OpenPage_BuildsTreesAndShowsScanResults()
        {
            using (PageHost host = new PageHost())
            {
                Assert.Equal(new[] { "Scan Results", "Results Filtering", "Results Comparison", "Reporting" },
                    host.Analyze.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Scan Results", host.Analyze.SelectedNode.Text);
                Assert.Same(host.Part("idSecurityScanner"), host.Shown);
                Console.Error.WriteLine(host.Log.ToString());
            }
        }
    }
}
