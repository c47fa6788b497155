/*
 * Hosts a navigation column of three trees (analysis categories, scan-result filters, and report
 * pages) beside a content panel. The content panel shows either a framework page part or a native
 * window loaded through dproxy.dll. Native modules talk to the page with window messages handled
 * in WndProc. XML module-communication strings go to On_WM_MODULECOMM, which acts on them locally
 * or forwards them through Framework.SendRequest. Shared state is m_hForm (the native window
 * currently shown), the ModuleDetailsForTree tags that cache each filter's window handle, and
 * lastCommonTasksXmlReceived, which the action panel and the context menu both read. Load builds
 * the trees before selecting the first category, because the AfterSelect handlers read the trees.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;

using GfiAppFramework;
using GfiAppFramework.UI;
using gfiappframeworkex;
using GFILoggingUtils;
using GFIUtils;

using System.Collections.Generic;

using AnalyzeUI.Properties;

namespace AnalyzeUI
{
    /// <summary>
    /// The base class supplies Framework, ActivePagePart, navigationControl, panelPageContent,
    /// panelPlaceHolder and splitter. The content area holds either the active page part or the
    /// native window in m_hForm. Every handler that switches between them hides the outgoing one
    /// first.
    /// </summary>
    [Page()]//This tells the framework that this is a plugin object.
    public class MainPage : CompositePageControl
    {
        #region Constants

        //AWM = Application Window Message !!!!!!!!!!!!!  

        //Messages to send TO DProxy, which will pass
        //them to the module. Modules must interpret them.
        public const int WM_SETSTATUSBARTEXT = 0x400 + 13;   //AWM_SetStatusBar
        /// <summary>
        /// The lParam of WM_MODULECOMM points to an XML string, read with PtrToStringAuto and
        /// passed to On_WM_MODULECOMM.
        /// </summary>
        public const int WM_MODULECOMM       = 0x400 + 14;   //AWM_ModuleComm

        /// <summary>
        /// WM_UPDATETOOLBAR rebuilds the action list, but only while a native filter window is the
        /// current content.
        /// </summary>
        public const int WM_UPDATETOOLBAR = 0x400 + 15;           //AWM_UpdateToolBar

        //Messages to send TO the module, that modules WILL interpret.
        //The module interprets these messages.
        const int WM_ModuleNameChanged = 0x400 + 16;   //These are used on all of the passed messages.
        /// <summary>
        /// Sent once per filter node, with the page's own window handle formatted as a decimal
        /// string in lParam.
        /// </summary>
        const int WM_FrameworkParentHandle = 0x400 + 28;
        /// <summary>
        /// SendModuleCommViaWindowsMessaging uses this message to push XML into a plugin window.
        /// When it arrives at this page, WndProc does nothing beyond the base handling.
        /// </summary>
        const int WM_ModuleCommToPlugin = (0x400 + 27);
        /// <summary>
        /// Sent with both parameters zero each time a filter node is selected, before the action
        /// list is rebuilt.
        /// </summary>
        const int WM_NOTIFY_PLUGIN = 0x400 + 17; //AWM_NotifyPlugIn  

        //AnalyzeUI.dll -> MaintenanceUI.dll messages //
        public  const int WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS = (0x400 + 18);   // AWM_BroadCastScanState
        /// <summary>
        /// WndProc answers WM_PROFILESUPDATE by refreshing the three scan-profile page parts and
        /// notifying idSecurityScanner.
        /// </summary>
        public  const int WM_PROFILESUPDATE = (0x400 + 19);                             // AWM_ProfilesUpdate
        /// <summary>
        /// WM_SCAN_STATUS and WM_UPDATETOOLBAR_ITEM reach WndProc but get no handling beyond
        /// base.WndProc.
        /// </summary>
        public  const int WM_SCAN_STATUS = (0x400 + 20);                                // AWM_ScanStatus
        public  const int WM_UPDATETOOLBAR_ITEM = (0x400 + 21);                         // AWM_UpdateToolBarItem
        /// <summary>
        /// WM_REFRESH_MESSAGE fans out a Refresh request to a fixed list of page parts.
        /// </summary>
        public  const int WM_REFRESH_MESSAGE = (0x400 + 22);                            // AWM_RefreshMessage


        // Messages from/for package to enable / disable GUI controls

        const int WM_OnHide = (0x400 + 31);
        /// <summary>
        /// WM_OnHide and WM_OnShow bracket every swap of m_hForm. The outgoing window gets
        /// WM_OnHide after it is hidden, and the incoming one gets WM_OnShow after it is placed and
        /// sized.
        /// </summary>
        const int WM_OnShow = (0x400 + 32);

        //Show window/Hide window constants.
        const uint SWP_HIDEWINDOW = 0x80;

        //FilterTypes - same as defined in CRMI.h
        const int IDN_FilterType_CompleteScans              = 0; 
        /// <summary>
        /// The filter-type values double as indexes into arrParentNodes and as the lParam of
        /// WM_ModuleNameChanged. They must stay contiguous from 0 to 2, because range checks use
        /// CompleteScans and NetworkAndSoftwareAudit as bounds.
        /// </summary>
        const int IDN_FilterType_VulnerabilityAssessment    = 1;
        /// <summary>
        /// A filter type read from the filter source or from an AddNewFilter message outside 0..2
        /// is skipped.
        /// </summary>
        const int IDN_FilterType_NetworkAndSoftwareAudit    = 2;


        //DLL module comm string resources
        const string IDS_ModuleComm_SubNodesUI_SenderID = "ScanSubNodesUI";
        /// <summary>
        /// On_WM_MODULECOMM compares these method names against the trimmed method attribute,
        /// case-sensitively.
        /// </summary>
        const string IDS_ModuleComm_DeleteMethod        = "Delete";
        const string IDS_ModuleComm_RenameMethod        = "Rename";
        const string IDS_ModuleComm_FilterNameMethod    = "FilterName";
        const string IDS_ModuleComm_Method_AddNewFilter = "AddNewFilter";
        /// <summary>
        /// A ScanStatus call addressed to module MainApp is broadcast to every loaded filter window
        /// instead of being forwarded.
        /// </summary>
        const string IDS_ModuleComm_Method_ScanStatus   = "ScanStatus";

        const string IDS_ModuleComm_MaintenanceUIModuleName = "MaintenanceUI";

        //All modules
        const string IDS_OnRequest_Method_FromFramework     = "from framework";

        //Other modules
        const string IDS_Request_Method_Refresh                 = "Refresh";
        /// <summary>
        /// OnRequest matches its method argument against these names exactly.
        /// </summary>
        const string IDS_Request_Method_ReportPackWasInstalled  = "ReportPackWasInstalled";

        //Used by the GetInstalledPrerequisite method
        const int IDN_InstalledPrerequisite_None            = 0;
        /// <summary>
        /// GetInstalledPrerequisite returns only 0, 2 or 3. Each higher value implies that the
        /// checks for the lower ones passed.
        /// </summary>
        const int IDN_InstalledPrerequisite_ReportCenter    = 2;
        const int IDN_InstalledPrerequisite_ReportPack      = 3;

        //Topic id for the help launcher
        const string IDS_ResultsFiltering_TopicID = "ResultsFiltering_TopicID";

        //Notification sent to a report page when it is shown
        const string IDS_Request_Method_OnShow = "OnShow";


        #endregion

        #region Instance members

        /// <summary>
        /// Passed as hWndInsertAfter to SetWindowPos. The top value is used when showing or
        /// resizing, and the bottom value together with SWP_HIDEWINDOW when hiding.
        /// </summary>
        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        private static readonly IntPtr HWND_BOTTOM =new IntPtr(1);


        //Messages to/from the module based on the Windows messaging system.
        #region DLL declarations

        [DllImport("dproxy.dll",
        EntryPoint = "LoadTool", CharSet = CharSet.Unicode,
        SetLastError = false,
        CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr LoadTool(
          IntPtr hParent, IntPtr hMessageTarget, 
          string p_strLibrary, string p_strPluginID);

        /// <summary>
        /// Called each time a different filter window becomes the current content, so that the tool
        /// is placed inside panelPageContent with this page as its message target.
        /// </summary>
        [DllImport("dproxy.dll",
        EntryPoint = "SetToolParent", CharSet = CharSet.Unicode,
        SetLastError = false,
        CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr SetToolParent(
          IntPtr hParent, IntPtr hMessageTarget, 
          string p_strLibrary);

        [DllImport("dproxy.dll",
        EntryPoint = "ModuleCommToPlugin", 
        CharSet = CharSet.Unicode,
        SetLastError = false,
        CallingConvention = CallingConvention.StdCall)]
        static extern void ModuleCommToPlugin(
          string p_strXML);

        /// <summary>
        /// GetActions returns a pointer to an XML string of Menu elements. GenerateActionsList
        /// reads it with PtrToStringAuto.
        /// </summary>
        [DllImport("dproxy.dll",
        EntryPoint = "GetActions", CharSet = CharSet.Unicode,
        SetLastError = false,
        CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetActions(int p_actionsType,
          string p_strLibrary);

        //DLL function to Hide or Show plugin windows
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        //DLL function to refresh display after switching windows.
        [DllImport("user32", EntryPoint = "InvalidateRgn")]
        public static extern int InvalidateRgn(
          IntPtr hwnd, IntPtr hRgn, bool bErase);

        /// <summary>
        /// Used after InvalidateRgn with a null region, so the whole native window is marked dirty
        /// and repainted at once.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(IntPtr wnd);

        /// <summary>
        /// SendMessage blocks until the target window has processed the message. The callers free
        /// the marshalled string right after it returns, so a receiver that keeps the string must
        /// copy it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SendMessage(
          IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        #endregion

        /// <summary>
        /// Handle of the native filter window currently shown in panelPageContent, or zero while a
        /// page part is shown. Resize, toolbar refresh and every hide step check it first.
        /// </summary>
        private IntPtr m_hForm = IntPtr.Zero;

        //Reports tree navpanel's minimum height
        private int m_nTreeNavPanelReportsMinimumHeight = 0;

        //Used as logic flag to call the right method from the framework 
        //for refreshing the results filtering tree view, or for refreshing
        //the last selected one tree view node.
        private bool resultsFiltersChanged = false;

        /// <summary>
        /// The last non-empty XML returned by GetActions. The context menu is rebuilt from it on
        /// every opening, and an empty reply does not overwrite it.
        /// </summary>
        private string lastCommonTasksXmlReceived = "";

        private System.ComponentModel.IContainer components;
        private gfiappframeworkex.TreeNavigationPanelEx treeNavPanelReports;
        private System.Windows.Forms.ImageList imageList;
        private gfiappframeworkex.TreeNavigationPanelEx treeNavPanelAnalyze;
        private GfiAppFramework.UI.ActionsNavigationPanel actnavCommonTasks;
        private gfiappframeworkex.TreeNavigationPanelEx treeNavPanelReportPack;
        private GfiAppFramework.UI_Controls.ActionsNavigationPanelEx actionsNavigationPanelExHelp;
        private GfiAppFramework.UI.ActionLinkLabel actionLinkLabelFilteringResults;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripResultsFilteringTreeView;

        #endregion

        #region Contructors

        /// <summary>
        /// Builds the designer layout, starts logging, and records the Analyze panel's height as
        /// the floor used for every later AutoResize of the filter tree.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            GFILog.InitializeLogging("AnalyzeUI", "reporting");

            // Read after InitializeComponent, because ApplyResources there is what gives the panel
            // its size.
            m_nTreeNavPanelReportsMinimumHeight = this.treeNavPanelAnalyze.Height;
        }//End of the constructors group method.

        #endregion

        #region General behavior

        //If there's anything that needs to be initialized, then do it in the Load event.
        private void MainPage_Load(object sender, EventArgs e)
        {
            // Any failure here is logged at info level, and whichever trees were built before the
            // failure stay as they are.
            try
            {
                //Build all the NavPanels.
                BuildAnalyzeTree();
                // BuildReportsTree enumerates the stored filters and creates one node per filter,
                // with no native window loaded yet.
                BuildReportsTree();
                // BuildReportPackTree chooses between the executive-report nodes and the
                // download/report-center nodes, depending on the registry check.
                BuildReportPackTree();

                // Selecting node 0 raises treeNavPanelAnalyze_AfterSelect. That hides the filter
                // tree and report panel and activates the idSecurityScanner page part, so the
                // trees must already exist here.
                this.treeNavPanelAnalyze.SelectedNode = this.treeNavPanelAnalyze.Nodes[0];

                // ExecutiveReports
                // from start
                if (IsReportPackInstalled())
                {
                    // Each executive report page part gets one request with an empty method. The
                    // five ids must equal the node tags set in BuildReportPackTree.
                    // IsReportPackInstalled re-reads the registry, so this check and the one in
                    // BuildReportPackTree can disagree only if the registry changes in between.
                    base.Framework.SendRequest(this.ID, "ExecutiveReport_NetworkVulnerabilitySummary"              , "", false, true, null);
                    base.Framework.SendRequest(this.ID, "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel"  , "", false, true, null);
                    base.Framework.SendRequest(this.ID, "ExecutiveReport_NetworkPatchingStatus"                     , "", false, true, null);
                    base.Framework.SendRequest(this.ID, "ExecutiveReport_SoftwareAudit"                             , "", false, true, null);
                    base.Framework.SendRequest(this.ID, "ExecutiveReport_OperatingSystemAndServicePackDistribution" , "", false, true, null);
                }
            }
            catch (Exception err)
            {
                // Only the message text is logged, not the stack.
                GFILog.LogInfo("Error {0}.", err.Message);
            }
            finally
            {
            }
        }

        #endregion

        #region Querying the module

        //This method receives broadcast messages about the current state of things.
        //We act on the WM_SETSTATUSBARTEXT message and set the text accordingly.
        //Ah, Windows messaging...
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Whatever the switch does, and even if it throws, the finally block hands every
            // message to base.WndProc.
            try
            {
                switch (m.Msg)
                {
                    case WM_SETSTATUSBARTEXT:
                        {
                            string strText =
                                Marshal.PtrToStringAuto(m.LParam);
                            // wParam is narrowed to a byte and passed as the second argument of
                            // SetStatusBarEx, alongside the text read from lParam.
                            Framework.SetStatusBarEx(strText, (Byte)m.WParam);
                        }
                        break;
                    case WM_MODULECOMM:
                        {
                            String strData =
                                Marshal.PtrToStringAuto(m.LParam);
                            // The string is already copied into a managed String here, so the
                            // sender's buffer can be freed once SendMessage returns to it.
                            On_WM_MODULECOMM(strData);
                        }
                        break;
                    // This page sends this message to plugin windows. Receiving it here needs
                    // nothing beyond base handling.
                    case WM_ModuleCommToPlugin:     //We sent this message to the plugin as a call to ModuleCommToPlugin function.
                        break;
                    // The check on m_hForm keeps the action list from being rebuilt and made
                    // visible while a page part is the current content.
                    case WM_UPDATETOOLBAR:  //comes after "ToolsSet" event from DLLs
                        {
                            //update tool bar
                            if (m_hForm.ToInt32() != 0)
                                GenerateActionsList();
                        }
                        break;
                    case WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS:
                        {
                            // The same lParam string is sent to all five executive report page
                            // parts with method BroadcastFromDelphiPlugin. Unlike the requests in
                            // Load, this is not conditional on IsReportPackInstalled.
                            GFILog.LogInfo("WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS");

                            string strData =
                                Marshal.PtrToStringAuto(m.LParam);
                            
                            base.Framework.SendRequest(
                                   this.ID, 
                                   "ExecutiveReport_NetworkVulnerabilitySummary", 
                                   "BroadcastFromDelphiPlugin",
                                   false, 
                                   false, 
                                   strData);

                            base.Framework.SendRequest(
                                   this.ID, 
                                   "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel", 
                                   "BroadcastFromDelphiPlugin", 
                                   false, 
                                   false, 
                                   strData);

                            base.Framework.SendRequest(
                                   this.ID, 
                                   "ExecutiveReport_NetworkPatchingStatus", 
                                   "BroadcastFromDelphiPlugin", 
                                   false, 
                                   false, 
                                   strData);

                            base.Framework.SendRequest(
                                   this.ID, 
                                   "ExecutiveReport_SoftwareAudit", 
                                   "BroadcastFromDelphiPlugin", 
                                   false, 
                                   false, 
                                   strData);

                            base.Framework.SendRequest(
                                   this.ID, 
                                   "ExecutiveReport_OperatingSystemAndServicePackDistribution", 
                                   "BroadcastFromDelphiPlugin", 
                                   false, 
                                   false, 
                                   strData);
                        }
                        break;
                    case WM_PROFILESUPDATE:
                        {
                            // The three scan-profile page parts are told to reload their lists
                            // before the scanner is notified.
                            base.Framework.SendRequest(this.ID, "idScanProfiles_Complete", "UpdateProfilesList", false, false);
                            base.Framework.SendRequest(this.ID, "idScanProfiles_Vulnerability", "UpdateProfilesList", false, false);
                            base.Framework.SendRequest(this.ID, "idScanProfiles_NSAudit", "UpdateProfilesList", false, false);

                            // This XML follows the same call format that On_WM_MODULECOMM parses.
                            // Because run_in_background is "1", the matching SendRequest argument
                            // would be true if the call went through that path.
                            string strModuleStringToSend = "<module><call caller=\"OptionsUI\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"ProfileChanged\" broadcast=\"0\"/></module>";
                            // Delivered through the generic "from framework" method, so
                            // idSecurityScanner parses the embedded call itself.
                            base.Framework.SendRequest(this.ID, "idSecurityScanner", IDS_OnRequest_Method_FromFramework, false, false, strModuleStringToSend);
                        }
                        break;
                    case WM_REFRESH_MESSAGE:
                        {
                            // Each listed page part receives a plain Refresh request with no
                            // parameters. The order of the calls is the order in which they are
                            // issued.
                            GFILog.LogInfo("WM_REFRESH_MESSAGE received");

                            // handle messages regarding all modules synchronization
                            base.Framework.SendRequest(this.ID, "idOperationsUpdates",      IDS_Request_Method_Refresh, false, false);   // OperationsUpdates
                            base.Framework.SendRequest(this.ID, "idRemediationDeployment",  IDS_Request_Method_Refresh, false, false);   // RemediationDeployment

                            base.Framework.SendRequest(this.ID, "idScanProfiles_Complete", IDS_Request_Method_Refresh, false, false);              // ScanProfiles/Complete
                            base.Framework.SendRequest(this.ID, "idScanProfiles_Vulnerability", IDS_Request_Method_Refresh, false, false);          // ScanProfiles/Vulnerability
                            base.Framework.SendRequest(this.ID, "idScanProfiles_NSAudit", IDS_Request_Method_Refresh, false, false);                // ScanProfiles/NSAudit

                            base.Framework.SendRequest(this.ID, "idRemediationDeployment", IDS_Request_Method_Refresh, false, false);               // RemediationDeployment

                            base.Framework.SendRequest(this.ID, "idAnalyzeUI", IDS_Request_Method_Refresh, false, false);                           // AnalyzeUI

                            base.Framework.SendRequest(this.ID, "idAppsInventory", IDS_Request_Method_Refresh, false, false);                       // AppsInventory

                        }
                        break;
                    // These messages, like any unknown message, fall through to base.WndProc only.
                    case WM_ModuleNameChanged:
                    case WM_NOTIFY_PLUGIN:
                    case WM_SCAN_STATUS:
                    case WM_UPDATETOOLBAR_ITEM:
                        break;
                    default: 
                        break;  
                }//End of the switch statement.
            }//End of the try block.
            catch (Exception ex)
            {
                // The exception is logged, and the finally block still passes the message on.
                GFILog.LogError("Error {0}", ex);
            }//End of the catch block.
            finally
            {
                base.WndProc(ref m);
            }//End of the Finally block.
        }//End of the overridden WndProc method.

        //update toolbar action
        private void On_WM_MODULECOMM(String strXML)
        {
            // Parses the first call element and reads its method, module and caller attributes,
            // using "" for any attribute that is missing. Malformed XML throws in LoadXml and is
            // only logged.
            try
            {
                //Handle the XML and render the UI as needed.
                XmlDocument xmlModuleComm = new XmlDocument();

                xmlModuleComm.LoadXml(strXML);

                // "//call" matches at any depth, and SelectSingleNode returns the first in
                // document order. Without a call element the whole message is ignored.
                XmlNode node = xmlModuleComm.SelectSingleNode("//call");
                if (node != null)
                {
                    String strActionToInvokeOnTheModule = "";
                    if (node.Attributes.GetNamedItem("method") != null)
                    {
                        strActionToInvokeOnTheModule = node.Attributes.GetNamedItem("method").Value;
                    }//End if(node.Attributes.GetNamedItem("method") != null)

                    String strEntityToInvokeActionOn = "";
                    if (node.Attributes.GetNamedItem("module") != null)
                    {
                        strEntityToInvokeActionOn = node.Attributes.GetNamedItem("module").Value;
                    }//End if(node.Attributes.GetNamedItem("module") != null)

                    String strCaller = "";
                    if (node.Attributes.GetNamedItem("caller") != null)
                    {
                        strCaller = node.Attributes.GetNamedItem("caller").Value;
                    }//End if(node.Attributes.GetNamedItem("caller") != null)

                    // The comparison is exact after trimming, so "updatetoolbar" or
                    // "UpdateToolBar" does not match.
                    if ("UpdateToolbar" == strActionToInvokeOnTheModule.Trim())
                    {
                        //update tool bar
                        if (m_hForm.ToInt32() != 0)
                        {
                            GenerateActionsList();
                        }
                    }

                    //Called from a Scan SubNodes dll
                    if (IDS_ModuleComm_SubNodesUI_SenderID == strCaller.Trim() && IDS_ModuleComm_DeleteMethod == strActionToInvokeOnTheModule.Trim())
                    {
                        // Deletion acts on the currently selected filter node, so it relies on the
                        // sender being the filter window that is selected.
                        DeleteCurrentFilter();
                    }

                    if (IDS_ModuleComm_SubNodesUI_SenderID == strCaller.Trim() && IDS_ModuleComm_RenameMethod == strActionToInvokeOnTheModule.Trim())
                    {
                        // The path is relative to the call element, so the params must be nested
                        // inside that call.
                        XmlNode nodeRenameParam = node.SelectSingleNode("params/param[@name='NewToolName']");

                        if (nodeRenameParam != null)
                        {
                            string newFilterName = "";

                            if (nodeRenameParam.Attributes.GetNamedItem("value") != null)
                            {
                                newFilterName = nodeRenameParam.Attributes.GetNamedItem("value").Value;
                            }

                            // A missing or empty value leaves the node name and ID unchanged.
                            if (!String.IsNullOrEmpty(newFilterName))
                            {
                                RenameCurrentFilter(newFilterName);
                            }
                        }
                    }

                    // scanui => analyzeui broadcast scan status
                    if ("MainApp" == strEntityToInvokeActionOn.Trim() && IDS_ModuleComm_Method_ScanStatus == strActionToInvokeOnTheModule.Trim())
                    {
                        this.ModuleComm_BroadcastXmlToAllFilters(strXML);
                    }
                    else
                    {
                        //If the method is marked for calling in the background, just fly by and post it, don't wait.
                        bool bMethodSpecifiedAsLongRunning = true;
                        // The variable is false when run_in_background is missing or is anything
                        // other than "1". Only the exact value "1" leaves it on. It is passed as
                        // the fourth argument to SendRequest.
                        if ((node.Attributes.GetNamedItem("run_in_background") == null)
                            || (node.Attributes.GetNamedItem("run_in_background").Value != "1"))
                        {
                            // With run_in_background set to "1" the flag stays true. For example,
                            // "0", "yes" or a missing attribute all give false.
                            bMethodSpecifiedAsLongRunning = false;
                        }//End if any of the previous conditions succeeded.
                        // A call with no module attribute is handled only by the local checks
                        // above.
                        if (strEntityToInvokeActionOn != "")
                        {
                            // SecurityScannerUI is translated to the page-part id
                            // idSecurityScanner. Every other module name is used as-is, so it must
                            // equal a framework page id.
                            if (strEntityToInvokeActionOn == "SecurityScannerUI")
                            {
                                strEntityToInvokeActionOn = "idSecurityScanner";
                            }

                            // The whole original XML is forwarded, not just the params. The
                            // receiver parses it again under the "from framework" method.
                            base.Framework.SendRequest(
                                this.ID,
                                strEntityToInvokeActionOn,
                                IDS_OnRequest_Method_FromFramework,
                                bMethodSpecifiedAsLongRunning,
                                true,
                                strXML);
                        }//End of if(strEntityToInvokeActionOn != "")
                    }
                }//End of if(node != null)
            }//End of the try block.
            catch (Exception e)
            {
                // Logged with the full exception, including the stack.
                GFILog.LogError("Error {0}", e);
            }
        }//End of the private On_WM_MODULECOMM method.


        //Helper method for sending the same module communication string 
        //to all scan filter subnodes UIs
        private void ModuleComm_BroadcastXmlToAllFilters(string strXML)
        {
            // Walks only two levels, categories and their direct filter children, which matches
            // how the tree is built.
            try
            {
                foreach (TreeNode node0 in this.treeNavPanelReports.Nodes)
                {
                    foreach (TreeNode node1 in node0.Nodes)
                    {
                        if (node1 != null)
                        {
                            ModuleDetailsForTree moduleDetails = node1.Tag as ModuleDetailsForTree;
                            // Filters never selected still have a zero handle, because LoadTool
                            // runs on first selection, so they do not receive the broadcast.
                            if (moduleDetails != null && moduleDetails.WindowHandle.ToInt32() != 0)
                            {
                                this.SendModuleCommViaWindowsMessaging(moduleDetails.WindowHandle, strXML);
                            }
                        }
                    }
                }//End of foreach(TreeNode node0 in this.treeNavPanelReports.Nodes)
            }
            catch (Exception err)
            {
                GFILog.LogError("Error {0}", err);
            }
        }


        /// <summary>
        /// Tells a freshly loaded filter window which filter it represents. It is called right
        /// after LoadTool, while the new node is still the selected one.
        /// </summary>
        private void SendNameOfCurrentFilter()
        {
            try
            {
                // Reads the selected node's tag. If no node is selected, or the tag is not
                // ModuleDetailsForTree, the resulting exception is caught and logged.
                ModuleDetailsForTree moduleDetails = this.treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;
                if (moduleDetails.WindowHandle.ToInt32() != 0)
                {
                    string sModuleName = "Scan_SubNodesUI";
                    // The node ID is escaped because it sits inside a single-quoted attribute. For
                    // example, the filter name A&B gives ToolName "Scan_SubNodesUIA&amp;B".
                    string strXML = "<module>" +
                        "  <call module='" + sModuleName + "' method='" + IDS_ModuleComm_FilterNameMethod + "'>" +
                        "    <params>" +
                        "      <param name='ToolName' value='" + System.Security.SecurityElement.Escape(moduleDetails.ID) + "'/>" +
                        "    </params>" +
                        "  </call>" +
                        "</module>";
                    SendModuleCommViaWindowsMessaging(moduleDetails.WindowHandle, strXML);
                }
            }
            catch (Exception err)
            {
                GFILog.LogError("Error {0}", err);
            }
        }


        /// <summary>
        /// Upper bound for the filter tree: the navigation column's height minus the Analyze panel,
        /// the common-tasks panel and a 50-pixel margin, capped at 600. For example, 900 − (120 +
        /// 130 + 50) = 600, and a 1000-high column gives 700, which is capped to 600.
        /// </summary>
        private int GetTreeNavPanelReportsMaximumHeight()
        {           
            return (Math.Min(this.navigationControl.Height - (this.treeNavPanelAnalyze.Height + this.actnavCommonTasks.Height + 50), 600));           
        }


        //Triggered by the module on deleting filter.
        private void DeleteCurrentFilter()
        {                
            try
            {
                // Removing the selected node also removes it from any later broadcast and from the
                // up-to-date check. The tree is then refitted between the fixed floor and the
                // current ceiling.
                this.treeNavPanelReports.SelectedNode.Remove();
                // use fix m_nTreeNavPanelReportsMinimumHeight
                this.treeNavPanelReports.AutoResize(this.m_nTreeNavPanelReportsMinimumHeight, GetTreeNavPanelReportsMaximumHeight());      
            }//End of the try block.
            catch (Exception ex)
            {
                GFILog.LogError("Error {0}", ex);
            }//End of the catch block.
        }//End of the DeleteCurrentFilter method.


        //Triggered by the module on renaming filter.
        private void RenameCurrentFilter(string newFilterName)
        {     
            try
            {
                // The node text becomes the new name, and the ID is rebuilt as "Scan_SubNodesUI" +
                // name. That keeps ScanFiltersTreeViewIsUpToDate, which matches by that exact
                // form, from treating the renamed filter as missing.
                this.treeNavPanelReports.SelectedNode.Text = newFilterName;
                ModuleDetailsForTree moduleDetails = this.treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;
                if (moduleDetails != null)
                {
                    moduleDetails.ID = "Scan_SubNodesUI" + newFilterName;
                    // The tag already refers to the same object. This assignment keeps the node's
                    // tag pointing at the updated details.
                    this.treeNavPanelReports.SelectedNode.Tag = moduleDetails;
                }
            }//End of the try block.
            catch (Exception ex)
            {
                GFILog.LogError("Error {0}", ex);
            }//End of the catch block.
        }//End of the RenameCurrentFilter method.


        /// <summary>
        /// Finds the category node for a filter type by comparing each top-level node's text with
        /// that category's resource title, ignoring case and surrounding spaces. It returns null
        /// for a type outside 0..2 or when no title matches.
        /// </summary>
        private TreeNode LocateFilterTypeTreeNode(int p_nFilterType)
        {
            TreeNode ret = null;

            try
            {
                if (p_nFilterType >= IDN_FilterType_CompleteScans && p_nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
                {
                    for (int i = 0; i < this.treeNavPanelReports.Nodes.Count; i++)
                    {
                        string nodeText = this.treeNavPanelReports.Nodes[i].Text;
                        // Type 0 keeps this default title, because the switch below has no case
                        // for IDN_FilterType_CompleteScans.
                        string textToCheck = Properties.Resources.Reports_CompleteScans;
                        switch (p_nFilterType)
                        {
                            case IDN_FilterType_VulnerabilityAssessment:
                                textToCheck = Properties.Resources.Reports_VulnerabilityAssessment;
                                break;
                            case IDN_FilterType_NetworkAndSoftwareAudit:
                                textToCheck = Properties.Resources.Reports_NetworkAndSoftwareAudit;
                                break;
                            default:
                                break;
                        }
                        if (nodeText.ToUpper().Trim() == textToCheck.ToUpper().Trim())
                        {
                            ret = this.treeNavPanelReports.Nodes[i];
                            break;
                        }
                    }//end of for(int i = 0; i < this.treeNavPanelReports.Nodes.Count; i++)
                }//end if(p_nFilterType >= IDN_FilterType_CompleteScans && p_nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
            }
            catch (Exception e)
            {
                GFILog.LogError("Error {0}", e);
            }

            // A null result makes AddNodeWithDll place the new filter at the top level instead of
            // under a category.
            if (ret == null)
            {
                GFILog.LogInfo("Could not find the parent filter tree view node for filter type {0}.", p_nFilterType);
            }
            return ret;
        }  
        
        #endregion

        //Here's where the action happens in rendering the UI.
        //we build two navpanels that we can switch back and
        //forth between to set the rest of the UI to one, or the other.
        //If you don't want to have anything else visible, you don't
        //have to worry about setting it to invisible.
        #region Rendering UI

        #region Contructing & sizing Tree navigation panels

        private void BuildAnalyzeTree()
        {
            // Node order matters. Other code selects Nodes[0] (scan results), Nodes[1] (results
            // filtering) and Nodes[3] (reporting) by index, and each tag is the page-part id
            // handed to GetPagePart.
            this.treeNavPanelAnalyze.Nodes.Clear();

            // The image index refers to imageList positions set in InitializeComponent, for
            // example 4 for the scan-results icon.
            AddNodeToTreeNavigationPanel(treeNavPanelAnalyze, null, Properties.Resources.ScanResults, 4, "idSecurityScanner");
            AddNodeToTreeNavigationPanel(treeNavPanelAnalyze, null, Properties.Resources.ResultsFiltering, 0, "AnalyzeUI_ResultsFiltering");
            AddNodeToTreeNavigationPanel(treeNavPanelAnalyze, null, Properties.Resources.ResultsComparison, 7, "compareui");
            AddNodeToTreeNavigationPanel(treeNavPanelAnalyze, null, Properties.Resources.Reporting, 5, "AnalyzeUI_Reporting");
        }


        private void BuildReportsTree()
        {
            // The filter tree is rebuilt entirely, so every filter node gets fresh details with a
            // zero window handle and Loaded unset.
            this.treeNavPanelReports.Nodes.Clear();

            AddAndExpandResultsFilters();          
        }


        /// <summary>
        /// Returns the RootKey string from a fixed HKLM software key. It returns "" when the key is
        /// absent, the value is missing or empty, or reading throws; a non-string value fails the
        /// cast and is logged.
        /// </summary>
        private string GetReportCenterRegistryRootKey()
        {
            string ret = "";
            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\GFI\\ReportCenter");
                if (rk == null)
                {
                    GFILog.LogInfo("No version of the GFI ReportCenter is installed.");
                }
                else
                {
                    // Passing "" as the default means a missing value reaches the string cast as
                    // an empty string, not null.
                    object val = rk.GetValue("RootKey", "");
                    if (val != null)
                    {
                        String strKey = (String)val;
                        if (!String.IsNullOrEmpty(strKey))
                        {
                            ret = strKey;
                        }
                    }
                    rk.Close();
                }
            }
            catch (Exception err)
            {
                GFILog.LogError("Error {0}.", err.Message);
            }
            return ret;
        }

        
        //Modified to be more reliable in checking at this stage, given all of the possibilities involved
        //which start with the direct entries which are put into the registry under reportcenter
        //root key during activation on the server.
        private int GetInstalledPrerequisite()
        {
            // Reports IDN_InstalledPrerequisite_None unless the RootKey value names a key that
            // opens under HKLM. If it opens, the result is ReportCenter; if the resource-named
            // subkey under it also opens, the result is ReportPack.
            int ret = IDN_InstalledPrerequisite_None;
            try
            {
                Microsoft.Win32.RegistryKey rk;

                //HKLM\Software\GFI\ReportCenter visible and not empty  
                string sReportCenterRootKey = GetReportCenterRegistryRootKey();
                if (!String.IsNullOrEmpty(sReportCenterRootKey))
                {
                    // RootKey is treated as a path relative to HKLM.
                    rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sReportCenterRootKey);
                    if (rk == null)
                    {
                        GFILog.LogInfo("GFI ReportCenter not installed.");
                    }
                    else
                    {
                        // Set before the subkey check, so a failure while opening the subkey still
                        // leaves IDN_InstalledPrerequisite_ReportCenter as the result.
                        ret = IDN_InstalledPrerequisite_ReportCenter;   
                        rk.Close();

                        //Report Pack - Check if Report Pack is installed
                        rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sReportCenterRootKey + "\\" + Properties.Resources.ReportPackRegistryKeyRelativeToReportPack);
                        if (rk != null)
                        {
                            ret = IDN_InstalledPrerequisite_ReportPack;
                            rk.Close();
                            GFILog.LogInfo("ReportPack is installed.");
                        }
                        else
                        {
                            GFILog.LogInfo("ReportPack is not installed.");
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Any registry exception leaves whatever level was reached before it.
                GFILog.LogError("GetInstalledPrerequisite Error {0}.", err.Message);
            }
            return ret;
        }


        //Returns true if Report Pack is installed, false otherwise
        private bool IsReportPackInstalled()
        {
            // True only for IDN_InstalledPrerequisite_ReportPack. Every call reads the registry
            // again.
            bool ret = false;

            int installedPrerequisite = GetInstalledPrerequisite();
            if (IDN_InstalledPrerequisite_ReportPack == installedPrerequisite)
            {
                ret = true;
            }

            return ret;
        }//End of the private IsReportPackInstalled method.


        //Builds the executivereports/reports tree view, or dispays the message 
        //"Download and install ResportPack". Also, it sets the right ImageIndex
         //for the image lists.
         private void BuildReportPackTree()
         {
             // Both layouts start from an empty tree. The node tags are page-part ids that
             // treeNavPanelReportPack_AfterSelect passes to GetPagePart.
             TreeNode ExecutiveReportNode;

             // Report Pack 
             //
             if (IsReportPackInstalled())
             {
                 // The panel title tells the two layouts apart.
                 this.treeNavPanelReportPack.Title = Properties.Resources.NavigationTreeTitle_ExecutiveReports;

                 this.treeNavPanelReportPack.Nodes.Clear();

                // ExecutiveReports
                // Database Report (Executive report - child)

                ExecutiveReportNode = new TreeNode(Properties.Resources.ExecutiveReport_NetworkVulnerabilitySummary,
                    6, 6);
                // These five tags must equal the ids sent from Load and from the
                // WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS handler.
                ExecutiveReportNode.Tag = "ExecutiveReport_NetworkVulnerabilitySummary";
                this.treeNavPanelReportPack.Nodes.Add(ExecutiveReportNode);

                ExecutiveReportNode = new TreeNode(Properties.Resources.ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel,
                    6, 6);
                ExecutiveReportNode.Tag = "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel";
                this.treeNavPanelReportPack.Nodes.Add(ExecutiveReportNode);

                ExecutiveReportNode = new TreeNode(Properties.Resources.ExecutiveReport_NetworkPatchingStatus,
                    6, 6);
                ExecutiveReportNode.Tag = "ExecutiveReport_NetworkPatchingStatus";
                this.treeNavPanelReportPack.Nodes.Add(ExecutiveReportNode);

                ExecutiveReportNode = new TreeNode(Properties.Resources.ExecutiveReport_SoftwareAudit,
                    6, 6);
                ExecutiveReportNode.Tag = @"ExecutiveReport_SoftwareAudit";
                this.treeNavPanelReportPack.Nodes.Add(ExecutiveReportNode);

                ExecutiveReportNode = new TreeNode(Properties.Resources.ExecutiveReport_OperatingSystemAndServicePackDistribution,
                    6, 6);
                ExecutiveReportNode.Tag = "ExecutiveReport_OperatingSystemAndServicePackDistribution";
                this.treeNavPanelReportPack.Nodes.Add(ExecutiveReportNode);
            }
            else
            {
                 // Without the pack, the tree offers two page parts instead: idReportPackUI and
                 // idReportCenterWebUI.
                 this.treeNavPanelReportPack.Title = Properties.Resources.NavigationTreeTitle_GfiReportCenter;

                this.treeNavPanelReportPack.Nodes.Clear();

                TreeNode getReportPackNode;

                // Download and Install Report Pack on Reports tree view
                getReportPackNode = new TreeNode(Properties.Resources.Reporting_DownloadAndInstallReportPack,
                    6, 6);
                getReportPackNode.Tag = "idReportPackUI";
                this.treeNavPanelReportPack.Nodes.Add(getReportPackNode);

                // GFI ReportCenter node
                getReportPackNode = new TreeNode(Properties.Resources.Reporting_ReportCenter,
                    3, 3);
                // Image 3 is used for this node, and image 6 for every other node in this tree.
                getReportPackNode.Tag = "idReportCenterWebUI";
                this.treeNavPanelReportPack.Nodes.Add(getReportPackNode);
            }
        }//End of the BuildReportPackTree method.


        //Triggered while building the reports tree, checks for existing filters
        //and adds them respectively to each category. 
        private void AddAndExpandResultsFilters()
        {
            // Rebuilds the three category nodes and fills them from the filters reported by
            // CRMIMODULELib.FiltersConfigClass. It then expands everything and fits the tree's
            // height.
            GFILog.LogInfo(">>");

            try
            {
                //Parent nodes for each filter category.
                TreeNode[] arrParentNodes = new TreeNode[3];

                //Clear items.
                this.treeNavPanelReports.Nodes.Clear();

                TreeNode node;

                node = new TreeNode(Properties.Resources.Reports_CompleteScans, 1, 1);
                node.Tag = @"Reports_CompleteScans";
                // arrParentNodes is indexed by filter type, so the category nodes are stored at 0,
                // 1 and 2 to line up with the values in CurFilterCategory.
                arrParentNodes[IDN_FilterType_CompleteScans] = node;
                this.treeNavPanelReports.Nodes.Add(node);

                node = new TreeNode(Properties.Resources.Reports_VulnerabilityAssessment, 1, 1);
                node.Tag = @"Reports_VulnerabilityAssessment";
                arrParentNodes[IDN_FilterType_VulnerabilityAssessment] = node;
                this.treeNavPanelReports.Nodes.Add(node);

                node = new TreeNode(Properties.Resources.Reports_NetworkAndSoftwareAudit, 1, 1);
                node.Tag = @"Reports_NetworkAndSoftwareAudit";
                arrParentNodes[IDN_FilterType_NetworkAndSoftwareAudit] = node;
                this.treeNavPanelReports.Nodes.Add(node);

                //Create a new interface exposed by the CRMIMODULELib
                //to get the system's filters info.
                CRMIMODULELib.FiltersConfigClass f = new CRMIMODULELib.FiltersConfigClass();

                string strName = "";
                // MoveToFirstFilter and MoveNextFilter return each filter name through the ref
                // argument. A null or empty name ends the loop.
                f.MoveToFirstFilter(ref strName);

                while (strName != "" && strName != null)
                {                      
                    // CurFilterCategory, like CurFilterID below, describes the filter most
                    // recently moved to.
                    int nFilterType = f.CurFilterCategory;
                    if (nFilterType >= IDN_FilterType_CompleteScans && nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
                    {
                        bool bIsAutoRemediationFilter = false;

                        // Only the filter whose CurFilterID equals this fixed string is marked
                        // isAutoRemediationFilter. SelectPagePart looks for that mark.
                        if ("8A001380-60BA-11DE-BAAF-3E4856D89593" == f.CurFilterID)
                        {
                            // AutoRemediation checked filter id
                            bIsAutoRemediationFilter = true;
                        }

                        // Every stored filter uses subnodesui.dll and image 2, with ID
                        // "Scan_SubNodesUI" + name. For example, a filter named Weekly gets the ID
                        // "Scan_SubNodesUIWeekly".
                        this.AddNodeWithDll(
                            arrParentNodes[nFilterType],
                            strName, 
                            2, 
                            "Scan_SubNodesUI" + strName, 
                            "subnodesui.dll",
                            bIsAutoRemediationFilter);
                    }//end if(nFilterType >= IDN_FilterType_CompleteScans && nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
                    // Filters whose category is outside 0..2 are skipped but still advanced past,
                    // so the loop does not stall on them.
                    f.MoveNextFilter(ref strName);
                }//end while(strName != "" && strName != null)

                arrParentNodes[IDN_FilterType_CompleteScans].ExpandAll();
                arrParentNodes[IDN_FilterType_VulnerabilityAssessment].ExpandAll();
                arrParentNodes[IDN_FilterType_NetworkAndSoftwareAudit].ExpandAll();

                // Fitted once after all nodes are expanded, so the height accounts for every
                // visible filter.
                this.treeNavPanelReports.AutoResize(this.m_nTreeNavPanelReportsMinimumHeight, GetTreeNavPanelReportsMaximumHeight());

            }
            catch (Exception err)
            {
                GFILog.LogError("Error {0}.", err.Message);
            }

            GFILog.LogInfo("<<");
        }//End of the AddAndExpandResultsFilters method.


        //add node + dll
        private TreeNode AddNodeWithDll(TreeNode parent, string text, int imageIdx, string id, string dll, bool isAutoRemediationFilter)
        {
            // Creates a filter node whose tag is a ModuleDetailsForTree with a zero window handle.
            // The native window is created later, on the node's first selection in
            // treeNavPanelReports_AfterSelect.
            TreeNode newNode;
            // A null parent puts the node at the top level of the filter tree, which is what
            // happens when LocateFilterTypeTreeNode finds no category.
            if (parent == null)
                newNode = this.treeNavPanelReports.Nodes.Add(text);
            else
                newNode = parent.Nodes.Add(text);
            newNode.ImageIndex = imageIdx;
            // The selected image is set to the same index, so the icon does not change on
            // selection.
            newNode.SelectedImageIndex = newNode.ImageIndex;
            ModuleDetailsForTree moduleDetails = new ModuleDetailsForTree();
            moduleDetails.ID = id;
            moduleDetails.WindowHandle = IntPtr.Zero;
            moduleDetails.Dll = dll;
            moduleDetails.isAutoRemediationFilter = isAutoRemediationFilter;
            newNode.Tag = moduleDetails;

            return newNode;
        }//End of the AddNodeWithDll method.


        //Add node to tree.
        private TreeNode AddNodeToTreeNavigationPanel(TreeNavigationPanel navPanel, 
            TreeNode parent, string text, int imageIdx, string id)
        {
            // Nodes built here carry a string tag, not a ModuleDetailsForTree. The AfterSelect
            // handlers use that difference to tell page-part nodes from native-window nodes.
            TreeNode newNode;
            if (parent == null)
                newNode = navPanel.Nodes.Add(text);
            else
                newNode = parent.Nodes.Add(text);
            newNode.ImageIndex = imageIdx;
            newNode.SelectedImageIndex = newNode.ImageIndex;
            newNode.Tag = id;

            return newNode;
        }//End of the AddNodeToTreeNavigationPanel method.

        #endregion

        #region Contructing & placing the right action panel


        //Resizes the current window if it has been defined, keeping
        //the correct aspect ratio onswitching controls.
        private void panelPageContent_Resize(object sender, System.EventArgs e)
        {
            // Only a native window needs resizing by hand. A page part is sized by its own
            // container.
            if (m_hForm.ToInt32() != 0)
            {
                // The window is stretched to fill panelPageContent at origin 0,0 and kept at the
                // top of the z-order.
                SetWindowPos(m_hForm, MainPage.HWND_TOP, 0, 0,
                    panelPageContent.Width, panelPageContent.Height, 0x164);
                // The whole window is invalidated without erasing and repainted at once, so stale
                // content is not shown after the size change.
                InvalidateRgn(m_hForm, IntPtr.Zero, false);
                UpdateWindow(m_hForm);
            }//End of the if block.
        }

        #endregion

        //Uses the MFC-based DLL communications to get a list of objects
        //that will be rendered as actions. These actions automatically show up
        //in the Actions button bar and action menu.
        private void GenerateActionsList()
        {
            try
            {
                // Asks subnodesui.dll for its button list and rebuilds the common-tasks panel from
                // the Menu elements. Each element needs startsGroup, caption and id; enabled is
                // optional. A missing required attribute stops the build at that item, and the
                // exception is logged.
                string strLibrary = "subnodesui.dll";

                //Clear all the current items.
                this.actnavCommonTasks.ActionsList.Clear();
                this.actnavCommonTasks.Visible = false;

                this.actnavCommonTasks.ActionsList.Clear();
                string strXML =
                    Marshal.PtrToStringAuto(
                    GetActions((int)Constants.GFI_ACTION_TYPE.acDesignButtons, strLibrary));

                // An empty reply keeps the previous lastCommonTasksXmlReceived and leaves the
                // panel empty, which hides it below.
                if (strXML.Length > 0)
                {
                    lastCommonTasksXmlReceived = strXML;

                    XmlDocument xmlCommonTasks = new XmlDocument();
                    xmlCommonTasks.LoadXml(strXML);
                    XmlNodeList nodeMenuItems = xmlCommonTasks.SelectNodes("//Menu");
                    int nButtonCount = 0;
                    foreach (XmlNode xnMenuItem in nodeMenuItems)
                    {
                        // A group start becomes an empty-text label placed before the item. It
                        // counts toward the height like a real action.
                        if (xnMenuItem.Attributes.GetNamedItem("startsGroup").Value == "1")
                        {
                            ActionLinkLabel separatorAction = new ActionLinkLabel();
                            separatorAction.Text = "";
                            this.actnavCommonTasks.ActionsList.Add(separatorAction);
                            nButtonCount++;
                        }

                        ActionLinkLabel newAction = new ActionLinkLabel();

                        newAction.Text = xnMenuItem.Attributes.GetNamedItem("caption").Value;
                        // The menu id travels in Tag and becomes the action id in the XML that
                        // action_LinkClicked sends.
                        newAction.Tag = xnMenuItem.Attributes.GetNamedItem("id").Value;
                        newAction.LinkClicked += new LinkLabelLinkClickedEventHandler(action_LinkClicked);

                        // A missing enabled attribute means the action is enabled. Only "1"
                        // enables it when the attribute is present.
                        newAction.Enabled = xnMenuItem.Attributes.GetNamedItem("enabled") == null ||
                            xnMenuItem.Attributes.GetNamedItem("enabled").Value == "1";

                        this.actnavCommonTasks.ActionsList.Add(newAction);
                        nButtonCount++;
                    }//End of foreach(XmlNode node In nodeMenuItems)
                    


                    //size = nMargin * 2 + nButtonCount * nButtonHeight
                    this.actnavCommonTasks.Height = 30 + nButtonCount * 21;
                }
                

                if (this.actnavCommonTasks.ActionsList.Count > 0)
                {
                    this.actnavCommonTasks.Visible = true;
                }
                else
                {
                    // With no actions, the panel is hidden, not removed from the navigation column,
                    // so that a later list can show it again.
                    this.actnavCommonTasks.Visible = false;
                }
            }
            catch (Exception e)
            {
                GFILog.LogError("Error {0}.", e.Message);
            }
        }//End of the GenerateActionsList.


        /// <summary>
        /// Sends the clicked action's id to the selected filter's window as module-communication
        /// XML.
        /// </summary>
        private void action_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string sModuleName = "Scan_SubNodesUI";
                // The XML carries both the call element naming Scan_SubNodesUI and the action
                // element with the label's Tag.
                string strXML = "<module><call module=\"" + sModuleName + "\"/><action id=\"" +
                    ((ActionLinkLabel)sender).Tag + "\"/></module>";

                ModuleDetailsForTree moduleDetails = this.treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;
                // If the filter's window was never loaded, the handle is zero and the click sends
                // nothing.
                if (moduleDetails.WindowHandle.ToInt32() != 0)
                {
                    SendModuleCommViaWindowsMessaging(moduleDetails.WindowHandle, strXML);
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("action_LinkClicked Error {0}.", ex.Message);
            }
            finally
            { 
            }
        }


        /// <summary>
        /// Marshals the XML as UTF-16 into COM task memory and passes the pointer in lParam of
        /// WM_ModuleCommToPlugin. A zero handle sends nothing.
        /// </summary>
        private void SendModuleCommViaWindowsMessaging(System.IntPtr windowhandle, string xml)
        {
            try
            {
                if (windowhandle.ToInt32() != 0)
                {
                    IntPtr ptrUpdateString = Marshal.StringToCoTaskMemUni(xml);
                    SendMessage(
                        windowhandle,
                        MainPage.WM_ModuleCommToPlugin,
                        IntPtr.Zero,
                        ptrUpdateString);
                    // The memory is freed as soon as the synchronous SendMessage returns. The
                    // receiver must not keep the pointer.
                    Marshal.FreeCoTaskMem(ptrUpdateString);
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("SendModuleCommViaWindowsMessaging Error {0}.", ex.Message);
            }
            finally
            {
            }
        }//End of the private SendModuleCommViaWindowsMessaging method.

        #endregion

        #region Page behavior

        /// <summary>
        /// Handles two kinds of node. Category nodes with string tags show a framework page part.
        /// Filter nodes with ModuleDetailsForTree tags show a native window from subnodesui.dll,
        /// loading it on first selection. The tree is disabled while this runs.
        /// </summary>
        private void treeNavPanelReports_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            GFILog.LogInfo("{0}>>", e.Node.Text);

            if (this.treeNavPanelReports.SelectedNode == null)
            {
                GFILog.LogInfo("SelectedNode is null.");
                return;
            }

            //Used later on to set the context menu for the scan filters.
            bool bSubNodesDllIsUsed = false;

            try
            {
                try
                {
                    // Disabling the tree keeps further selections from arriving while native
                    // windows are being swapped. Any exception from this is ignored.
                    this.treeNavPanelReports.Enabled = false;
                }
                catch
                {
                }

                ModuleDetailsForTree md = e.Node.Tag as ModuleDetailsForTree;

                if (md == null)
                {
                    // Category pages have no native actions, so both action panels are hidden.
                    this.actnavCommonTasks.Hide();
                    this.actionsNavigationPanelExHelp.Hide();

                    //Retrieve the node's page object and pass it to the rest of the application.
                    //This is where "Switching UIs" happens.
                    string strPageObjectID = GetStringFromNodeTag(e.Node);
                    if (strPageObjectID != "")
                    {
                        //This is where the magic/work happens.
                        // Setting the active part is what switches the content area to the
                        // category's page.
                        base.ActivePagePart = base.Framework.GetPagePart(strPageObjectID);
                        if (base.ActivePagePart != null)
                        {
                            if (m_hForm.ToInt32() != 0)
                            {
                                SetWindowPos(m_hForm, MainPage.HWND_BOTTOM, 0, 0, 0, 0, MainPage.SWP_HIDEWINDOW);
                                SendMessage(m_hForm, MainPage.WM_OnHide, IntPtr.Zero, IntPtr.Zero);
                                m_hForm = IntPtr.Zero;
                            }
                        }//End if(base.ActivePagePart != null)
                        if (e.Node.Text != "")
                        {
                            int nFilterType = -1;

                            // The category is recognised by its exact node text. A text that
                            // matches no title leaves -1, and no message is sent.
                            if (Properties.Resources.Reports_CompleteScans == e.Node.Text)
                            {
                                nFilterType = IDN_FilterType_CompleteScans;
                            }
                            else if (Properties.Resources.Reports_VulnerabilityAssessment == e.Node.Text)
                            {
                                nFilterType = IDN_FilterType_VulnerabilityAssessment;
                            }
                            else if (Properties.Resources.Reports_NetworkAndSoftwareAudit == e.Node.Text)
                            {
                                nFilterType = IDN_FilterType_NetworkAndSoftwareAudit;
                            }

                            if (nFilterType > -1)
                            {
                                IntPtr hFilterModule = IntPtr.Zero;
                                object objectHandleAsModuleHandle = null;

                                // The page part is asked for its module window handle. A null or
                                // zero reply skips the notification.
                                objectHandleAsModuleHandle = this.Framework.SendRequest(
                                this.ID,
                                strPageObjectID,
                                "GetDelphiModuleHandle",
                                false);

                                if (objectHandleAsModuleHandle != null)
                                {
                                    hFilterModule = (IntPtr)objectHandleAsModuleHandle;
                                    if (hFilterModule.ToInt32() != 0)
                                    {
                                        //Send the message with the filter
                                        //type in the lParam field.
                                        SendMessage(
                                            hFilterModule,
                                            MainPage.WM_ModuleNameChanged,
                                            IntPtr.Zero,
                                            (IntPtr)nFilterType);
                                    }
                                }
                            }//End if(nFilterType > -1)
                        }//End if(e.Node.Text != "")
                    }//End of if (strPageObjectID != "")
                }//End if(md == null)
                else
                {
                    // A filter node clears the page part first, so the native window can take over
                    // the content area.
                    base.ActivePagePart = null;
                    this.actnavCommonTasks.Show();
                    this.actionsNavigationPanelExHelp.Show();

                    if (@"subnodesui.dll" == md.Dll)
                    {
                        bSubNodesDllIsUsed = true;

                        IntPtr hTool = md.WindowHandle;
                        IntPtr hFilter = IntPtr.Zero;
                        if (hTool.ToInt32() == 0)
                        {
                            // LoadTool creates the tool with panelPageContent as parent and this
                            // page as message target. The handle is stored in the tag, so later
                            // selections reuse the window.
                            hFilter = LoadTool(this.panelPageContent.Handle, this.Handle, md.Dll, this.ID);
                            md.WindowHandle = hFilter;
                            e.Node.Tag = md;

                            // SendNameOfCurrentFilter reads the selected node, so it relies on
                            // e.Node still being the selected node at this point.
                            SendNameOfCurrentFilter();
                        }
                        else
                        {
                            hFilter = hTool;
                        }
                        // Each selection notifies the filter window and rebuilds the action list,
                        // even when that window is already shown.
                        SendMessage(md.WindowHandle, MainPage.WM_NOTIFY_PLUGIN, IntPtr.Zero, IntPtr.Zero);

                        GenerateActionsList();

                        //update tool bar
                        if (m_hForm != hFilter)
                        {
                            if (m_hForm.ToInt32() != 0)
                            {
                                SetWindowPos(m_hForm, MainPage.HWND_BOTTOM, 0, 0, 0, 0, MainPage.SWP_HIDEWINDOW);
                                SendMessage(m_hForm, MainPage.WM_OnHide, IntPtr.Zero, IntPtr.Zero);
                            }
                            m_hForm = hFilter;
                            SetToolParent(this.panelPageContent.Handle, this.Handle, md.Dll);
                            SetWindowPos(m_hForm, MainPage.HWND_TOP, 0, 0, this.panelPageContent.Width, this.panelPageContent.Height, 0x164);
                            SendMessage(m_hForm, MainPage.WM_OnShow, IntPtr.Zero, IntPtr.Zero);

                            base.ActivePagePart = null;
                        }//End of if(m_hForm != hFilter)
                    }//End of if(@"subnodesui.dll" == md.Dll)

                    // This block runs only on a node's first selection. If LoadTool left the
                    // handle at zero, the framework is asked for it using the node's ID.
                    if (!md.Loaded)
                    {
                        if (@"subnodesui.dll" == md.Dll)
                        {
                            if (md.WindowHandle.ToInt32() == 0)
                            {
                                IntPtr hFilterModule = IntPtr.Zero;
                                object objectHandleAsModuleHandle = null;

                                objectHandleAsModuleHandle = this.Framework.SendRequest(
                                this.ID,
                                md.ID,
                                "GetDelphiModuleHandle",
                                false);

                                if (objectHandleAsModuleHandle != null)
                                {
                                    hFilterModule = (IntPtr)objectHandleAsModuleHandle;
                                    if (hFilterModule.ToInt32() != 0)
                                    {
                                        md.WindowHandle = hFilterModule;
                                    }
                                }
                            }

                            if (md.WindowHandle.ToInt32() != 0)
                            {
                                // Here lParam carries the node ID as a UTF-16 string, unlike the
                                // numeric filter type sent for category nodes.
                                IntPtr ptrUpdateString = Marshal.StringToCoTaskMemUni(md.ID);

                                SendMessage(
                                    md.WindowHandle,
                                    MainPage.WM_ModuleNameChanged,
                                    IntPtr.Zero,
                                    ptrUpdateString);

                                Marshal.FreeCoTaskMem(ptrUpdateString);

                                // send parent handler to plugin
                                // 
                                ptrUpdateString = Marshal.StringToCoTaskMemUni(this.Handle.ToString());

                                SendMessage(
                                    md.WindowHandle,
                                    MainPage.WM_FrameworkParentHandle,
                                    IntPtr.Zero,
                                    ptrUpdateString);

                                Marshal.FreeCoTaskMem(ptrUpdateString);
                            }
                        }
                    }//End of if(!md.Loaded)

                    // Loaded is set even if no handle was found, so the first-selection messages
                    // are not sent again for this node.
                    md.Loaded = true;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Error {0}.", ex);
            }
            finally
            {
            }

            //enable to try to prevent exception "Attempted to read or write protected memory. 
            //This is often an indication that other memory is corrupt."
            //Context menu not always
            try
            {
                // Re-enabled outside the main try, so the tree comes back even after a logged
                // failure.
                this.treeNavPanelReports.Enabled = true;
            }
            catch 
            {
            }

            //if scan filters belongs to right tree, set context menu
            if (bSubNodesDllIsUsed)
            {
                // Filter nodes get the filter menu, whose items are rebuilt on every opening from
                // lastCommonTasksXmlReceived.
                this.treeNavPanelReports.ContextMenuStrip = this.contextMenuStripResultsFilteringTreeView;
            }
            else if (base.ActivePagePart == null)
            {
                this.treeNavPanelReports.ContextMenuStrip = null;
            }
            else
            {
                // Category nodes use the context menu of the active page part, or none when no
                // page part is active.
                this.treeNavPanelReports.ContextMenuStrip = base.ActivePagePart.ContextMenuStrip;
            }


            //select parent node if needed
            if (resultsFiltersChanged)
            {
                try
                {
                    // The flag is cleared first because the selections below call back into this
                    // handler. Clearing it afterwards would let the handler run this block again.
                    resultsFiltersChanged = false;

                    // Moving to node 0 and back to node 1 raises AfterSelect for Results Filtering
                    // even if node 1 was already selected. A TreeView raises no event when the
                    // selected node is assigned again.
                    this.treeNavPanelAnalyze.SelectedNode = this.treeNavPanelAnalyze.Nodes[0];
                    this.treeNavPanelAnalyze.SelectedNode = this.treeNavPanelAnalyze.Nodes[1];
                }
                catch (Exception )
                {
                }
            }

            GFILog.LogInfo("{0}<<", e.Node.Text);
        }//End of the treeNavPanelReports_AfterSelect method.


        #region Methods for right-click menu for Scan filters subnodesui.dll

        /// <summary>
        /// Rebuilds the filter context menu from the last action XML, using the same rules as
        /// GenerateActionsList. A group start becomes an empty-text item, and a missing enabled
        /// attribute means enabled.
        /// </summary>
        private void UpdateContextMenuStripForScanFilter()
        {

            try
            {
                this.contextMenuStripResultsFilteringTreeView.Items.Clear();
                // Before any action XML has been received, the menu is just cleared and opens
                // empty.
                if (lastCommonTasksXmlReceived.Length > 0)
                {
                    XmlDocument xmlCommonTasks = new XmlDocument();
                    xmlCommonTasks.LoadXml(lastCommonTasksXmlReceived);
                    XmlNodeList nodeMenuItems = xmlCommonTasks.SelectNodes("//Menu");

                    foreach (XmlNode xnMenuItem in nodeMenuItems)
                    {
                        if (xnMenuItem.Attributes.GetNamedItem("startsGroup").Value == "1")
                        {
                            this.contextMenuStripResultsFilteringTreeView.Items.Add("");
                        }

                        ToolStripItem newAction = this.contextMenuStripResultsFilteringTreeView.Items.Add(xnMenuItem.Attributes.GetNamedItem("caption").Value);
                        newAction.Tag = xnMenuItem.Attributes.GetNamedItem("id").Value;
                        // Each item reuses the same click handler, which finds the target through
                        // the item's Tag.
                        newAction.Click += new EventHandler(contextMenuStripResultsFilteringTreeView_Item_Click);
                        newAction.Enabled = xnMenuItem.Attributes.GetNamedItem("enabled") == null ||
                            xnMenuItem.Attributes.GetNamedItem("enabled").Value == "1";
                    }//End of foreach(XmlNode node In nodeMenuItems)
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Error {0}.", ex.Message);
            }

        }//End of the UpdateContextMenuStripForScanFilter.


        #endregion


        /// <summary>
        /// Switches the analysis category. The report panel is visible only for
        /// AnalyzeUI_Reporting, and the filter tree only for AnalyzeUI_ResultsFiltering. Any other
        /// choice hides the native window and activates the tagged page part.
        /// </summary>
        private void treeNavPanelAnalyze_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Every node in this tree is built with a string tag, so the direct cast holds.
            string strPageObjectID = (string)e.Node.Tag;
            
            if (strPageObjectID != "AnalyzeUI_Reporting")
            {
                //Results filtering, comparison and scan results only
                this.treeNavPanelReportPack.Hide();
            }
            else
            {
                this.treeNavPanelReportPack.Show();
            }


            if (strPageObjectID != "AnalyzeUI_ResultsFiltering")
            {
                //Hide only if there's something already loaded
                if (m_hForm.ToInt32() != 0)
                {
                    SetWindowPos(m_hForm, MainPage.HWND_BOTTOM, 0, 0, 0, 0, MainPage.SWP_HIDEWINDOW);
                    SendMessage(m_hForm, MainPage.WM_OnHide, IntPtr.Zero, IntPtr.Zero);
                    m_hForm = IntPtr.Zero;
                }

                //Results filtering category hides ResultFilters tree view navigation panel
                this.treeNavPanelReports.Hide();
                this.actnavCommonTasks.Hide();
                this.actionsNavigationPanelExHelp.Hide();

                //This is where the magic/work happens
                base.ActivePagePart = base.Framework.GetPagePart(strPageObjectID);
            }
            else
            {
                //Set Results Filtering tree view navigation panel visibility to true
                this.treeNavPanelReports.Show();
            }
            
            
            if (strPageObjectID == "AnalyzeUI_ResultsFiltering")
            {

                //Get the result filters category last sub-node.
                TreeNode treeNode = this.treeNavPanelReports.SelectedNode;

                // With no selected filter node, selecting node 0 raises the filter tree's
                // AfterSelect. Otherwise the handler is called directly, because assigning the
                // already selected node raises nothing.
                if (treeNode == null)
                {
                    this.treeNavPanelReports.SelectedNode = this.treeNavPanelReports.Nodes[0];
                }
                else
                {
                    //Fire the event for the last selected ResultFilters tree view node
                    TreeViewEventArgs resultFiltersTreeViewEvent = new TreeViewEventArgs(treeNode);
                    treeNavPanelReports_AfterSelect(this, resultFiltersTreeViewEvent);
                }
            }
            else if (strPageObjectID == "AnalyzeUI_Reporting")
            {
                //Get the report pack category last sub-node.
                TreeNode treeNode = this.treeNavPanelReportPack.SelectedNode;

                if (treeNode == null)
                {
                    // The report panel follows the same pattern: select its first node, or replay
                    // the event for the node already selected.
                    this.treeNavPanelReportPack.SelectedNode = this.treeNavPanelReportPack.Nodes[0];
                }
                else
                {
                    //Fire the event for the last selected Report tree view node
                    TreeViewEventArgs reportTreeViewEvent = new TreeViewEventArgs(treeNode);
                    treeNavPanelReportPack_AfterSelect(this, reportTreeViewEvent);
                }
            }


            // The context menu is read after the tree handlers above may have changed
            // ActivePagePart.
            if (base.ActivePagePart == null)
            {
                this.treeNavPanelAnalyze.ContextMenuStrip = null;
            }
            else
            {
                this.treeNavPanelAnalyze.ContextMenuStrip = base.ActivePagePart.ContextMenuStrip;
            }            
        }// End of the treeNavPanelAnalyze_AfterSelect method.
        

        //Moved custom node object method to a helper method.
        private string GetStringFromNodeTag(TreeNode node)
        {
            // Returns the node's string tag trimmed, or "" for a null node, a null tag or blank
            // text. Callers pass only string-tagged nodes; any other tag type throws
            // InvalidCastException.
            string ret = "";
            if (node != null)
            {
                object objectFromTreeNodeTag = node.Tag;
                if (objectFromTreeNodeTag != null)
                {
                    String str = (String)objectFromTreeNodeTag;
                    str = str.Trim();
                    if (str != "")
                    {
                        ret = str;
                    }
                }
            }
            return ret;
        }//End of the GetStringFromNodeTag method.


        /// <summary>
        /// Shows the page part named by the report node's tag and adopts its context menu. A
        /// missing part clears the menu and sends no OnShow.
        /// </summary>
        private void treeNavPanelReportPack_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                //Retrieve the node's page object and pass it to the rest of the application.
                string strPageObjectID = GetStringFromNodeTag(e.Node);
                if (strPageObjectID != "")
                {
                    //This is where the magic/work happens.
                    base.ActivePagePart = base.Framework.GetPagePart(strPageObjectID);
                    if (base.ActivePagePart == null)
                    {
                        this.treeNavPanelReportPack.ContextMenuStrip = null;
                    }
                    else
                    {
                        this.treeNavPanelReportPack.ContextMenuStrip = base.ActivePagePart.ContextMenuStrip;
                        // notification to refrest control state 
                        base.Framework.SendRequest(this.ID, strPageObjectID, IDS_Request_Method_OnShow, false, false, null);
                    }                    
                }//End of if (strPageObjectID != "")
            }
            catch (Exception err)
            {
                GFILog.LogError("Error {0}", err.Message);
            }
        }//End of the treeNavPanelReportPack_AfterSelect method.


        public override void OnSelect()
        {
            // The status bar is cleared whenever this page is selected.
            base.Framework.SetStatusBar("", -1, false);

            // The active part is set to null and then back to the saved value, so the setter runs
            // twice and ends with the same part, which may be null.
            PageControl pc = base.ActivePagePart;
            base.ActivePagePart = null;
            base.ActivePagePart = pc;
        }


        public override void OnLeave()
        {
            // Only the active page part is told, since native filter windows receive no leave call
            // here.
            if (base.ActivePagePart != null)
            {
                base.ActivePagePart.OnLeave();
            }
            // isActive belongs to the base class. It is cleared on every leave.
            isActive = false;
        }

        #region System modules communication

        /// <summary>
        /// Handles an AddNewFilter call from ScanFiltersUI. Caller and method must match exactly,
        /// without the trimming On_WM_MODULECOMM applies. The filter type defaults to 0 when its
        /// param is absent, and a non-integer value such as "abc" is logged and also leaves 0.
        /// </summary>
        private void ModuleComm_AddNewFilter(string p_strXml)
        {
            if (p_strXml != "")
            {
                //   <module>  
                // <call caller="ScanFiltersUI" method="AddNewFilter">    
                // <params>      
                // <param name="p_strNewFilterType" value="0"/>      
                // <param name="p_strNewFilterName" value="My New Filter Name"/>    
                // </params>  
                // </call>
                //</module>

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(p_strXml);
                // As in On_WM_MODULECOMM, only the first call element anywhere in the document is
                // read.
                XmlNode node = xmlDoc.SelectSingleNode("//call");

                if (node != null)
                {
                    if (node.Attributes.GetNamedItem("caller") != null &&
                        node.Attributes.GetNamedItem("method") != null &&
                        "ScanFiltersUI" == node.Attributes.GetNamedItem("caller").Value &&
                        IDS_ModuleComm_Method_AddNewFilter == node.Attributes.GetNamedItem("method").Value)
                    {
                        int nFilterType = IDN_FilterType_CompleteScans;

                        XmlNode nodeFilterTypeParam = node.SelectSingleNode("params/param[@name='p_strNewFilterType']");

                        if (nodeFilterTypeParam != null && nodeFilterTypeParam.Attributes.GetNamedItem("value").Value != null)
                        {
                            try
                            {
                                // parse int, CRMI filter type
                                nFilterType = int.Parse(nodeFilterTypeParam.Attributes.GetNamedItem("value").Value);
                            }
                            catch (Exception err)
                            {
                                GFILog.LogInfo("Wrong parameter passed as new filter type {0}. Error {1}", nodeFilterTypeParam.Attributes.GetNamedItem("value").Value, err);
                            }
                        }


                        string strNewFilterName = "";

                        XmlNode nodeFilterNameParam = node.SelectSingleNode("params/param[@name='p_strNewFilterName']");

                        if (nodeFilterNameParam != null && nodeFilterNameParam.Attributes.GetNamedItem("value").Value != null)
                        {
                            strNewFilterName = nodeFilterNameParam.Attributes.GetNamedItem("value").Value;

                            // A new node is added only for a non-empty name and a type in 0..2.
                            // For example, type "5" is parsed but ignored here.
                            if (!String.IsNullOrEmpty(strNewFilterName) && nFilterType >= IDN_FilterType_CompleteScans && nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
                            {  
                                TreeNode parent = null;

                                parent = LocateFilterTypeTreeNode(nFilterType);

                                // The node uses the same ID form and DLL as filters loaded at
                                // startup, with isAutoRemediationFilter false. This lets the
                                // up-to-date check find it.
                                this.AddNodeWithDll(parent, strNewFilterName, 2, "Scan_SubNodesUI" + strNewFilterName, "subnodesui.dll", false);
                                this.treeNavPanelReports.AutoResize(this.m_nTreeNavPanelReportsMinimumHeight, GetTreeNavPanelReportsMaximumHeight());
                            }
                        }
                    }
                }
            }//End of if(p_strXml != "").
        }//End of the private ModuleComm_AddNewFilter method.

        #endregion

        #region Special methods for Report Pack                


        /// <summary>
        /// Rebuilds the report tree after installation, then selects Analyze node 3 (Reporting) to
        /// show the report panel, and then the first report node to show its page part.
        /// </summary>
        private void ReportPackWasInstalled_RefreshUI()
        {
             try
             {
                 BuildReportPackTree();

                 // The category is selected first because its handler may select a report node
                 // itself. The explicit selection below then decides which report page shows.
                 this.treeNavPanelAnalyze.SelectedNode = this.treeNavPanelAnalyze.Nodes[3];
                 this.treeNavPanelReportPack.SelectedNode = this.treeNavPanelReportPack.Nodes[0];
             }
             catch (Exception err)
             {
                 GFILog.LogError("ReportPackWasInstalled_RefreshUI Error {0}.", err.Message);
             }
        }


        #endregion

        
        /// <summary>
        /// Plugin communication method from the other modules to AnalyzeUI module
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            // Refresh and ReportPackWasInstalled are matched by method name. A "from framework"
            // request whose first argument is a non-empty string is treated as an AddNewFilter
            // message. Every path returns null.
            try
            {
                if (!string.IsNullOrEmpty(method))
                {
                    if (IDS_Request_Method_Refresh == method)
                    {
                        RefreshScanFiltersTreeView();
                    }

                    if (IDS_Request_Method_ReportPackWasInstalled == method)
                    {
                        ReportPackWasInstalled_RefreshUI();
                    }
                }
                
                string strParameters;

                // The first list element must be a string. Other argument types are ignored
                // without logging.
                if (null != list && list.Length > 0 && list[0] is string)
                {
                    if (method == IDS_OnRequest_Method_FromFramework)
                    {
                        strParameters = list[0] as string;

                        if (strParameters != "")
                        {
                            ModuleComm_AddNewFilter(strParameters);
                        }//End if(strParameters != "")
                    }//End if(method == IDS_OnRequest_Method_FromFramework).
                }
            }
            catch (Exception err)
            {
                GFILog.LogInfo("Error {0}.", err.Message);
            }

            return null;
        }//End of the OnRequest method.


        // An alternative to this method is sending refresh messages
        // after adding a new filter, ScanFilters deletion, etc., but this one does not
        // require so many changes to other modules.
        private bool ScanFiltersTreeViewIsUpToDate()
        {
            // Walks the stored filters and returns false at the first one in categories 0..2 with
            // no tree node whose ID equals "Scan_SubNodesUI" + name. Only missing nodes count; a
            // tree node with no matching stored filter leaves the result true.
            bool ret = true;
            try
            {
                CRMIMODULELib.FiltersConfigClass f = new CRMIMODULELib.FiltersConfigClass();

                string strName = "";
                f.MoveToFirstFilter(ref strName);

                while (!String.IsNullOrEmpty(strName))
                {
                    int nFilterType = f.CurFilterCategory;
                    if (nFilterType >= IDN_FilterType_CompleteScans && nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
                    {
                        try
                        {
                            bool bFilterNodeFound = false;
                            // The search covers every category, not only the filter's own. A node
                            // with the right ID under another category still counts as found.
                            foreach (TreeNode filterType in this.treeNavPanelReports.Nodes)
                            {
                                foreach (TreeNode filterNode in filterType.Nodes)
                                {
                                    if (filterNode != null)
                                    {
                                        ModuleDetailsForTree moduleDetails = filterNode.Tag as ModuleDetailsForTree;
                                        if (moduleDetails != null && !String.IsNullOrEmpty(moduleDetails.ID))
                                        {
                                            string sourceFilterNodeID = "Scan_SubNodesUI" + strName;
                                            if (sourceFilterNodeID == moduleDetails.ID)
                                            {
                                                bFilterNodeFound = true;
                                                break;
                                            }
                                        }
                                    }
                                }//end if foreach (TreeNode filterNode in filterType.Nodes)
                                if (bFilterNodeFound)
                                {
                                    break;
                                }
                            }//foreach (TreeNode filterType in this.treeNavPanelReports.Nodes)

                            if (!bFilterNodeFound)
                            {
                                GFILog.LogInfo("Filter '{0}' was found in CRMI but could not be found in the Reports tree view. A new filter was added.", strName);
                                ret = false;
                            }
                        }
                        catch
                        {
                        }

                        // The first missing filter ends the walk, since one miss is enough to
                        // trigger a rebuild.
                        if (!ret)
                        {
                            break;
                        }
                    }//end if(nFilterType >= IDN_FilterType_CompleteScans && nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
                    f.MoveNextFilter(ref strName);
                }//end while(strName != "" && strName != null)
            }
            catch (Exception err)
            {
                GFILog.LogError("Error {0}.", err.Message);
            }

            return ret;
        }//End of the ScanFiltersTreeViewIsUpToDate method.


        /// <summary>
        /// ModuleComm refresh method
        /// </summary>
        private void RefreshScanFiltersTreeView()
        {
            // Rebuilds the filter tree only when a stored filter is missing from it. It then tries
            // to restore both the selected node and the page part that was showing.
            try
            {
                if (!ScanFiltersTreeViewIsUpToDate())
                {
                    //Extract the currently selected node so that the rebuilding of the entire TreeNavigationPanel
                    //will not reset back to the first node. Simulate the tree refresh as much as possible.
                    string nameOfLastSelectedNode = "";
                    TreeNode lastSelectedTreeNode = this.treeNavPanelReports.SelectedNode;
                    if (lastSelectedTreeNode != null)
                    {
                        nameOfLastSelectedNode = lastSelectedTreeNode.Text;
                    }

                    //Also, find out what control is showing so that when the tree gets rebuilt,
                    //the state remains consistent rather than loading the "Results Comparison - Select two filters"
                    //panel and activating the context menu for it.
                    PageControl currentPagePart = this.ActivePagePart;
                    // Set before rebuilding, so the next run of treeNavPanelReports_AfterSelect
                    // reselects Results Filtering in the Analyze tree.
                    resultsFiltersChanged = true;
                    //Rebuild the tree itself.
                    this.BuildReportsTree();

                    //Reset it back to the node it was on if possible.
                    //If the node CANNOT be found, default back to the first one!

                    bool selectedNodeFound = false;
                    foreach (TreeNode n0 in this.treeNavPanelReports.Nodes)
                    {
                        if (selectedNodeFound)
                        {
                            break;
                        }
                        // Nodes are matched by text, first on the top level and then among each
                        // category's children. With duplicate names, the first match in that order
                        // wins.
                        if (n0 != null && n0.Text != null && n0.Text.Length > 0 && n0.Text == nameOfLastSelectedNode)
                        {
                            this.treeNavPanelReports.SelectedNode = n0;
                            selectedNodeFound = true;
                            break;
                        }

                        foreach (TreeNode n1 in n0.Nodes)
                        {
                            if (n1 != null && n1.Text != null && n1.Text.Length > 0 && n1.Text == nameOfLastSelectedNode)
                            {
                                this.treeNavPanelReports.SelectedNode = n1;
                                selectedNodeFound = true;
                                break;
                            }
                        }
                    }

                    //The node wasn't found so revert back to the first node.
                    if (!selectedNodeFound && this.treeNavPanelReports.Nodes.Count > 0)
                    {
                        // If the old name is gone, for example a deleted filter, the first
                        // category is selected instead.
                        this.treeNavPanelReports.SelectedNode = this.treeNavPanelReports.Nodes[0];
                    }

                    //What about the page that was showing - switch back to it.
                    if (currentPagePart != null &&
                        !currentPagePart.ID.StartsWith("Reports_") &&
                        !currentPagePart.ID.StartsWith("Scan_SubNodesUI"))
                    {
                        this.ActivePagePart = currentPagePart;
                    }
                }//END OF if (!ScanFiltersTreeViewIsUpToDate())
            }
            catch (Exception err)
            {
                GFILog.LogError("Error {0}.", err.Message);
            }
        }//End of the RefreshScanFiltersTreeView method.


        //Selects the navigation tree node that matches the requested page part.
        public override  void SelectPagePart(string id)
        {
            // Maps an external page id to an Analyze category and selects it, which raises
            // treeNavPanelAnalyze_AfterSelect. ScanFilter_AutoRemediation instead opens Results
            // Filtering and selects the marked filter node.
            GFILog.LogInfo(">> {0}", id);

            try
            {
                //define which dictionary element to use 
                Dictionary<string, string> dictMethodsLeftNav = new Dictionary<string, string>();

                // Reports_ResultsFiltering and AnalyzeUI_ReportPack are aliases. They lead to the
                // same categories as AnalyzeUI_ResultsFiltering and AnalyzeUI_Reporting.
                dictMethodsLeftNav.Add("Reports_ResultsFiltering", "AnalyzeUI_ResultsFiltering");
                dictMethodsLeftNav.Add("AnalyzeUI_ResultsFiltering", "AnalyzeUI_ResultsFiltering");
                dictMethodsLeftNav.Add("compareui", "compareui");
                dictMethodsLeftNav.Add("idSecurityScanner", "idSecurityScanner");
                dictMethodsLeftNav.Add("AnalyzeUI_Reporting", "AnalyzeUI_Reporting");
                dictMethodsLeftNav.Add("AnalyzeUI_ReportPack", "AnalyzeUI_Reporting");

                if (dictMethodsLeftNav.ContainsKey(id))
                {                    
                    string leftNavPanelValue = "";

                    //retrieve if it's defined
                    if (dictMethodsLeftNav.TryGetValue(id, out leftNavPanelValue))
                    {
                        foreach (TreeNode treeNode in this.treeNavPanelAnalyze.Nodes)
                        {
                            // The first Analyze node whose tag equals the mapped value is
                            // selected. An id that maps to no tag selects nothing.
                            if((string)treeNode.Tag == leftNavPanelValue)
                            {
                                this.treeNavPanelAnalyze.SelectedNode = treeNode;
                                break;
                            }
                        }
                    }//End of if(dictMethodsLeftNav.TryGetValue("id",out leftNavPanelValue)) block.
                }//End of if(dictMethodsLeftNav.ContainsKey(id)) block.
                else if ("ScanFilter_AutoRemediation" == id)
                {
                    foreach (TreeNode node0 in this.treeNavPanelReports.Nodes)
                    {
                        foreach (TreeNode node1 in node0.Nodes)
                        {
                            if (node1.Tag != null)
                            {
                                ModuleDetailsForTree moduleDetails = node1.Tag as ModuleDetailsForTree;
                                if (moduleDetails != null && moduleDetails.isAutoRemediationFilter)
                                {
                                    foreach (TreeNode node0_Analyze in this.treeNavPanelAnalyze.Nodes)
                                    {
                                        //open Results Filtering
                                        if ((string)node0_Analyze.Tag == "AnalyzeUI_ResultsFiltering")
                                        {
                                            // Results Filtering is selected before the filter
                                            // node. Its handler rebuilds the visible panels, and
                                            // the following filter selection then loads that
                                            // filter's window.
                                            this.treeNavPanelAnalyze.SelectedNode = node0_Analyze;
                                            this.treeNavPanelReports.SelectedNode = node1;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GFILog.LogInfo("Error {0}.", err.Message);
            }

            GFILog.LogInfo("<< {0}", id);
        }//End of the SelectPagePart method.

        #region Special methods for help launcher and context menu strip for results filtering tree view

        private void actionLinkLabelFilteringResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens help at the results-filtering topic, with this page as the owner.
            Utils.HelpLauncher.Launch(this, IDS_ResultsFiltering_TopicID);
        }


        /// <summary>
        /// Mirrors action_LinkClicked for context-menu items. It sends the item's id to the
        /// selected filter's window, and only if that window has a handle.
        /// </summary>
        private void contextMenuStripResultsFilteringTreeView_Item_Click(object sender, EventArgs e)
        {

            try
            {
                string sModuleName = "Scan_SubNodesUI";

                string strXML = "<module><call module=\"" + sModuleName + "\"/><action id=\"" +
                    ((ToolStripItem)sender).Tag + "\"/></module>";

                ModuleDetailsForTree moduleDetails = this.treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;

                if (moduleDetails.WindowHandle.ToInt32() != 0)
                {
                    SendModuleCommViaWindowsMessaging(moduleDetails.WindowHandle, strXML);
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("action_LinkClicked Error {0}.", ex.Message);
            }
            finally
            {
            }

        }//End of the contextMenuStripResultsFilteringTreeView_Item_Click.


        private void contextMenuStripResultsFilteringTreeView_Opening(object sender, CancelEventArgs e)
        {
            // The menu is rebuilt each time just before it opens, so it reflects the latest action
            // XML.
            UpdateContextMenuStripForScanFilter();
        }


        #region DISPOSE

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // components holds the image list and the context menu, which are disposed only on an
            // explicit dispose.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }//End of the Dispose method.

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The imageList key order must match the image indexes used in the tree-building methods,
        /// 0 through 7. The SetChildIndex calls fix the stacking order of the navigation panels.
        /// The page's ID is set here to idConfigurations.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPage));
            this.treeNavPanelReports = new gfiappframeworkex.TreeNavigationPanelEx();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.actnavCommonTasks = new GfiAppFramework.UI.ActionsNavigationPanel();
            this.treeNavPanelAnalyze = new gfiappframeworkex.TreeNavigationPanelEx();
            this.treeNavPanelReportPack = new gfiappframeworkex.TreeNavigationPanelEx();
            this.actionsNavigationPanelExHelp = new GfiAppFramework.UI_Controls.ActionsNavigationPanelEx();
            this.actionLinkLabelFilteringResults = new GfiAppFramework.UI.ActionLinkLabel();
            this.contextMenuStripResultsFilteringTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.navigationControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.AccessibleDescription = null;
            this.navigationControl.AccessibleName = null;
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.BackgroundImage = null;
            this.navigationControl.Controls.Add(this.actionsNavigationPanelExHelp);
            this.navigationControl.Controls.Add(this.actnavCommonTasks);
            this.navigationControl.Controls.Add(this.treeNavPanelReportPack);
            this.navigationControl.Controls.Add(this.treeNavPanelReports);
            this.navigationControl.Controls.Add(this.treeNavPanelAnalyze);
            this.navigationControl.Font = null;
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavPanelAnalyze, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavPanelReports, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavPanelReportPack, 0);
            this.navigationControl.Controls.SetChildIndex(this.actnavCommonTasks, 0);
            this.navigationControl.Controls.SetChildIndex(this.actionsNavigationPanelExHelp, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.AccessibleDescription = null;
            this.panelPageContent.AccessibleName = null;
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            this.panelPageContent.BackgroundImage = null;
            this.panelPageContent.Font = null;
            this.panelPageContent.Resize += new System.EventHandler(this.panelPageContent_Resize);
            // 
            // panelPlaceHolder
            // 
            this.panelPlaceHolder.AccessibleDescription = null;
            this.panelPlaceHolder.AccessibleName = null;
            resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
            this.panelPlaceHolder.BackgroundImage = null;
            this.panelPlaceHolder.Font = null;
            // 
            // splitter
            // 
            this.splitter.AccessibleDescription = null;
            this.splitter.AccessibleName = null;
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.BackgroundImage = null;
            this.splitter.Font = null;
            // 
            // actnavCommonTasks
            // 
            this.actnavCommonTasks.AccessibleDescription = null;
            this.actnavCommonTasks.AccessibleName = null;
            resources.ApplyResources(this.actnavCommonTasks, "actnavCommonTasks");
            this.actnavCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            this.actnavCommonTasks.BackgroundImage = null;
            this.actnavCommonTasks.Font = null;
            this.actnavCommonTasks.Name = "actnavCommonTasks";
            // 
            // treeNavPanelReports
            // 
            this.treeNavPanelReports.AccessibleDescription = null;
            this.treeNavPanelReports.AccessibleName = null;
            resources.ApplyResources(this.treeNavPanelReports, "treeNavPanelReports");
            this.treeNavPanelReports.BackColor = System.Drawing.SystemColors.Window;
            this.treeNavPanelReports.BackgroundImage = null;
            this.treeNavPanelReports.Font = null;
            this.treeNavPanelReports.HotTracking = true;
            this.treeNavPanelReports.Images = this.imageList;
            this.treeNavPanelReports.LabelEdit = false;
            this.treeNavPanelReports.Name = "treeNavPanelReports";
            this.treeNavPanelReports.NodeSorter = null;
            this.treeNavPanelReports.SelectedNode = null;
            this.treeNavPanelReports.ShowLines = true;
            this.treeNavPanelReports.ShowRootLines = true;
            this.treeNavPanelReports.TreeContextMenu = null;
            this.treeNavPanelReports.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavPanelReports_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "resultsfiltering.ico");
            this.imageList.Images.SetKeyName(1, "folder.ico");
            this.imageList.Images.SetKeyName(2, "Filter.ico");
            this.imageList.Images.SetKeyName(3, "Xplore_smallico_fixed.ico");
            this.imageList.Images.SetKeyName(4, "scanresults.ico");
            this.imageList.Images.SetKeyName(5, "reporting.ico");
            this.imageList.Images.SetKeyName(6, "RP.ico");
            this.imageList.Images.SetKeyName(7, "resultcomparison.ico");
            // 
            // treeNavPanelAnalyze
            // 
            this.treeNavPanelAnalyze.AccessibleDescription = null;
            this.treeNavPanelAnalyze.AccessibleName = null;
            resources.ApplyResources(this.treeNavPanelAnalyze, "treeNavPanelAnalyze");
            this.treeNavPanelAnalyze.BackColor = System.Drawing.SystemColors.Window;
            this.treeNavPanelAnalyze.BackgroundImage = null;
            this.treeNavPanelAnalyze.Font = null;
            this.treeNavPanelAnalyze.HotTracking = true;
            this.treeNavPanelAnalyze.Images = this.imageList;
            this.treeNavPanelAnalyze.LabelEdit = false;
            this.treeNavPanelAnalyze.Name = "treeNavPanelAnalyze";
            this.treeNavPanelAnalyze.NodeSorter = null;
            this.treeNavPanelAnalyze.SelectedNode = null;
            this.treeNavPanelAnalyze.ShowLines = true;
            this.treeNavPanelAnalyze.ShowRootLines = false;
            this.treeNavPanelAnalyze.TreeContextMenu = null;
            this.treeNavPanelAnalyze.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavPanelAnalyze_AfterSelect);
            // 
            // treeNavPanelReportPack
            // 
            this.treeNavPanelReportPack.AccessibleDescription = null;
            this.treeNavPanelReportPack.AccessibleName = null;
            resources.ApplyResources(this.treeNavPanelReportPack, "treeNavPanelReportPack");
            this.treeNavPanelReportPack.BackColor = System.Drawing.SystemColors.Window;
            this.treeNavPanelReportPack.BackgroundImage = null;
            this.treeNavPanelReportPack.Font = null;
            this.treeNavPanelReportPack.HotTracking = true;
            this.treeNavPanelReportPack.Images = this.imageList;
            this.treeNavPanelReportPack.LabelEdit = false;
            this.treeNavPanelReportPack.Name = "treeNavPanelReportPack";
            this.treeNavPanelReportPack.NodeSorter = null;
            this.treeNavPanelReportPack.SelectedNode = null;
            this.treeNavPanelReportPack.ShowLines = true;
            this.treeNavPanelReportPack.ShowRootLines = false;
            this.treeNavPanelReportPack.TreeContextMenu = null;
            this.treeNavPanelReportPack.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavPanelReportPack_AfterSelect);
            // 
            // actionsNavigationPanelExHelp
            // 
            this.actionsNavigationPanelExHelp.AccessibleDescription = null;
            this.actionsNavigationPanelExHelp.AccessibleName = null;
            this.actionsNavigationPanelExHelp.ActionsList.Add(this.actionLinkLabelFilteringResults);
            resources.ApplyResources(this.actionsNavigationPanelExHelp, "actionsNavigationPanelExHelp");
            this.actionsNavigationPanelExHelp.BackColor = System.Drawing.SystemColors.Window;
            this.actionsNavigationPanelExHelp.BackgroundImage = null;
            this.actionsNavigationPanelExHelp.Font = null;
            this.actionsNavigationPanelExHelp.Image = ((System.Drawing.Image)(resources.GetObject("actionsNavigationPanelExHelp.Image")));
            this.actionsNavigationPanelExHelp.Name = "actionsNavigationPanelExHelp";
            // 
            // actionLinkLabelFilteringResults
            // 
            this.actionLinkLabelFilteringResults.AccessibleDescription = null;
            this.actionLinkLabelFilteringResults.AccessibleName = null;
            resources.ApplyResources(this.actionLinkLabelFilteringResults, "actionLinkLabelFilteringResults");
            this.actionLinkLabelFilteringResults.Font = null;
            this.actionLinkLabelFilteringResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkLabelFilteringResults.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelFilteringResults.Name = "actionLinkLabelFilteringResults";
            this.actionLinkLabelFilteringResults.StartsGroup = false;
            this.actionLinkLabelFilteringResults.TabStop = true;
            this.actionLinkLabelFilteringResults.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelFilteringResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabelFilteringResults_LinkClicked);
            // 
            // contextMenuStripResultsFilteringTreeView
            // 
            this.contextMenuStripResultsFilteringTreeView.AccessibleDescription = null;
            this.contextMenuStripResultsFilteringTreeView.AccessibleName = null;
            resources.ApplyResources(this.contextMenuStripResultsFilteringTreeView, "contextMenuStripResultsFilteringTreeView");
            this.contextMenuStripResultsFilteringTreeView.BackgroundImage = null;
            this.contextMenuStripResultsFilteringTreeView.Font = null;
            this.contextMenuStripResultsFilteringTreeView.Name = "contextMenuStripResultsFilteringTreeView";
            this.contextMenuStripResultsFilteringTreeView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripResultsFilteringTreeView_Opening);
            // 
            // MainPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Caption = "C&onfigurations";
            this.Font = null;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ID = "idConfigurations";
            this.Name = "MainPage";
            this.SplitterPosition = 265;
            this.Load += new System.EventHandler(this.MainPage_Load);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion


        #endregion


        #endregion
    }
}
