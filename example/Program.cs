// Example host: stands in for the console that loads page plug-ins. It does the console's part
// and no more: finds the [Page()] classes in AnalyzeUI.dll, creates them, hands them the
// stand-in Framework and shows the first one in a window with a status bar.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using GfiAppFramework;

namespace ExampleHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Framework framework = new Framework();
            List<PageControl> listPages = new List<PageControl>();
            Assembly assemblyPages = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AnalyzeUI.dll"));
            foreach (Type type in assemblyPages.GetTypes())
            {
                if (type.IsDefined(typeof(PageAttribute), false))
                {
                    PageControl page = (PageControl)Activator.CreateInstance(type);
                    framework.AddPage(page);
                    listPages.Add(page);
                }
            }

            PageControl pageShown = listPages[0];
            Form formHost = new Form();
            formHost.Text = pageShown.Caption;
            formHost.Icon = pageShown.Icon;
            formHost.Size = new System.Drawing.Size(1000, 720);
            StatusStrip statusStrip = new StatusStrip();
            ToolStripStatusLabel labelStatus = new ToolStripStatusLabel();
            statusStrip.Items.Add(labelStatus);
            framework.StatusTextChanged += delegate { labelStatus.Text = framework.StatusText; };
            pageShown.Dock = DockStyle.Fill;
            formHost.Controls.Add(pageShown);
            formHost.Controls.Add(statusStrip);
            formHost.Shown += delegate { pageShown.OnSelect(); };
            formHost.FormClosing += delegate { pageShown.OnLeave(); };
            Application.Run(formHost);
        }
    }
}
