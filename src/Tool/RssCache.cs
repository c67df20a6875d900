/*
 * Keeps one copy of the downloaded feed as a file in the application's isolated storage. Save
 * replaces it with the given XML, ReadXML parses it back, and IsExist tells whether the file is
 * there. Clear throws NotSupportedException.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Linq;

namespace AspxWebSite.Tool
{
    public class RssCache : IRssCache
    {
        private const string fileName = "Rss.xml";
        IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication();
        string content = string.Empty;

        public void Save(string content)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The old file is deleted before the new text is parsed, so content that
                // XDocument.Parse rejects throws and leaves no cache file at all.
                if (store.FileExists(fileName)) store.DeleteFile(fileName);
                XDocument doc = XDocument.Parse(content);
                IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(fileName, FileMode.Create, store);
                StreamWriter writer = new StreamWriter(isoStream);
                // The parsed document is written out again, not the raw string, so the stored text
                // is XML that has already parsed once.
                doc.Save(writer);
                writer.Dispose();
                isoStream.Dispose();
            }
        }
        public static bool IsExist()
        {
            using (var storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return storage.FileExists(fileName);
            }
        }
        public bool Clear()
        {
            throw new System.NotSupportedException();
        }

        public XDocument ReadXML()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                XDocument doc;

                // FileMode.Open throws if Save has never run; IsExist can check first.
                IsolatedStorageFileStream stream = new IsolatedStorageFileStream(fileName, FileMode.Open, store);
                StreamReader reader = new StreamReader(stream);
                doc = XDocument.Parse(reader.ReadToEnd());

                stream.Dispose();
                reader.Dispose();
                return doc;
            }
        }
    }
}
