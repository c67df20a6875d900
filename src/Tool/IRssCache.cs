/*
 * Contract for saving, clearing and reading the stored feed.
 */
using System.Xml.Linq;

namespace AspxWebSite.Tool
{
    interface IRssCache
    {
        void Save(string content);
        bool Clear();
        XDocument ReadXML();
    }
}
