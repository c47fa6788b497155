using System;

namespace AnalyzeUI
{
    /// <summary>
    /// The tag of a stored filter node in the results filtering tree: the plug-in that shows the
    /// filter and its window once loaded.
    /// </summary>
    public class ModuleDetailsForTree
    {
        /// <summary>
        /// The node's ID: "Scan_SubNodesUI" followed by the filter name.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// The plug-in window's handle, zero until the node is first selected.
        /// </summary>
        public IntPtr WindowHandle { get; set; }

        /// <summary>
        /// The plug-in library that shows the filter.
        /// </summary>
        public string Dll { get; set; }

        public bool isAutoRemediationFilter { get; set; }

        /// <summary>
        /// Set once the plug-in has been told the node's ID and the page's handle.
        /// </summary>
        public bool Loaded { get; set; }
    }//End of the ModuleDetailsForTree class.
}
