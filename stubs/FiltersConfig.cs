// Stand-in for the scanner's COM filters store (CRMIMODULELib.FiltersConfigClass): reads the
// stored filters from filters.xml beside the running program. Written from the calls that
// src/MainPage.cs makes; see README.md.
using System;
using System.IO;
using System.Xml;

namespace CRMIMODULELib
{
    /// <summary>
    /// Walks the stored filters, each a &lt;filter name="..." category="0|1|2" id="..."/&gt;
    /// element of filters.xml.
    /// </summary>
    public class FiltersConfigClass
    {
        private XmlNodeList m_listFilters;
        private int m_nCurrent;

        /// <summary>
        /// Reads filters.xml afresh and gives the first filter's name, empty when there is none.
        /// </summary>
        public void MoveToFirstFilter(ref string name)
        {
            XmlDocument xmlFilters = new XmlDocument();
            xmlFilters.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "filters.xml"));
            m_listFilters = xmlFilters.SelectNodes("/filters/filter");
            m_nCurrent = 0;
            name = CurrentAttribute("name");
        }

        /// <summary>
        /// Gives the next filter's name, empty after the last.
        /// </summary>
        public void MoveNextFilter(ref string name)
        {
            m_nCurrent++;
            name = CurrentAttribute("name");
        }

        public int CurFilterCategory
        {
            get { return int.Parse(CurrentAttribute("category")); }
        }

        public string CurFilterID
        {
            get { return CurrentAttribute("id"); }
        }

        private string CurrentAttribute(string attributeName)
        {
            if (m_listFilters == null || m_nCurrent >= m_listFilters.Count)
            {
                return "";
            }
            XmlAttribute attribute = m_listFilters[m_nCurrent].Attributes[attributeName];
            return attribute == null ? "" : attribute.Value;
        }
    }
}
