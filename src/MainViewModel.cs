/*
 * Holds the article list shown by both pages. CodeViewModel downloads an Atom feed as UTF-8 text,
 * stores it through RssCache, reads it back from storage and turns every entry into a CodeModel
 * whose setters raise PropertyChanged for bindings. LoadData starts that cycle; the completion
 * handler clears and refills Codes and then raises DataLoaded. ReadCache builds the same items
 * from the stored file alone and adds them to whatever is already in the list.
 */
using AspxWebSite.Tool;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Phone.Net.NetworkInformation;
using System.Net;
using System.Windows;
using System.Xml.Linq;

namespace AspxWebSite
{
    public class CodeModel : INotifyPropertyChanged
    { 
        /// <summary>
        /// The entry's 1-based position in the feed, set by the loops that fill Codes.
        /// </summary>
        private int _counter;
        private string _enID;//英文ID
        private string _id;//文章ID
        private string _title;//文章标题
        private string _author;//作者名称
        private string _publishTime;//发布时间
        private string _summary;//概述
        private string _url;//连接URL

        public int Counter
        {
            get
            {
                return _counter;
            }

            set
            {
                _counter = value;
                NotifyPropertyChanged("Counter");
            }
        }
        public string EnID
        {
            get
            {
                return _enID;
            }

            set
            {
                _enID = value;
                NotifyPropertyChanged("EnID");
            }
        }

        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                NotifyPropertyChanged("ID");
            }
        }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }
        public string Author
        {
            get
            {
                return _author;
            }
            set
            {
                _author = value;
                NotifyPropertyChanged("Author");
            }
        }
        public string PublishTime 
        {
            get
            {
                return _publishTime;
            }
            set
            {
                _publishTime = value;
                NotifyPropertyChanged("PublishTime");
            }
        }
        public string Summary
        {
            get
            {
                return _summary;
            }

            set
            {
                _summary = value;
                NotifyPropertyChanged("Summary");
            }
        }
        public string Url
        {
            get
            {
                return _url;
            }

            set
            {
                _url = value;
                NotifyPropertyChanged("Url");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot turn the call into a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    public class CodeViewModel
    {
        private const string rssUrl = "http://www.codesite.example/rss";
        /// <summary>
        /// Checked when the view model is created and again by each LoadData.
        /// </summary>
        public bool IsNetworkAvailable = NetCheck.IsAvailable();
        public CodeViewModel()
        {
            // Codes is created once and afterwards only cleared or added to, so bindings to this
            // collection stay attached across reloads.
            this.Codes = new ObservableCollection<CodeModel>();
        }

        public ObservableCollection<CodeModel> Codes { get; private set; }

        public void LoadData()
        {
            // The network state is read again here instead of relying on the value captured when
            // the model was created.
            IsNetworkAvailable = NetCheck.IsAvailable();
            if (IsNetworkAvailable)
            {
                // Each call makes its own WebClient and handler, so overlapping calls each
                // complete separately and the last one to finish sets the list.
                WebClient wc = new WebClient();
                wc.Encoding = System.Text.Encoding.UTF8;
                wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wc_DownloadStringCompleted);
                wc.DownloadStringAsync(new Uri(rssUrl));
            }
            else {
                MessageBox.Show("网络不可用～");
            }
        }

        public void ReadCache()
        {
            // ReadXML opens the stored file with FileMode.Open, so this throws if no feed has been
            // saved yet; RssCache.IsExist can check first.
            RssCache cache = new RssCache();
            var doc = cache.ReadXML();
            var index = 0;
            var entries = doc.Descendants("entry");
            foreach (XElement entry in entries)
            {
                // Nothing clears Codes here, so a second call appends another copy of every entry,
                // with Counter starting again at 1.
                Codes.Add(new CodeModel
                {
                    Counter = ++index,
                    Title = entry.Element("title").Value,
                    Url = entry.Element("author").Element("uri").Value,
                    PublishTime = entry.Element("published").Value,
                    Summary = "    " + entry.Element("summary").Value,
                    EnID = entry.Element("author").Element("name").Value
                });
            }
        }
        public delegate void DataLoadedHandler();
        public event DataLoadedHandler DataLoaded;
        void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed download leaves the list as it was.
            if (e.Error != null)
            {
                MessageBox.Show("网络不可用～");
                return;
            }
            RssCache cache = new RssCache();
            // Removing the Atom default namespace lets Descendants("entry") and Element(...) match
            // by plain names; without it they find nothing.
            cache.Save(e.Result.Replace("xmlns=\"http://www.w3.org/2005/Atom\"", ""));
            var doc = cache.ReadXML();
            var index = 0;
            var entries = doc.Descendants("entry");
            // The list is cleared only after the save and the read-back succeed, so a parse
            // failure throws before this and the previous items stay.
            Codes.Clear();
            foreach (XElement entry in entries)
            {
                // Url and EnID come from the author element's uri and name children; if a child is
                // missing, Element returns null and reading .Value throws.
                Codes.Add(new CodeModel
                {
                    Counter = ++index,
                    Title = entry.Element("title").Value,
                    Url = entry.Element("author").Element("uri").Value,
                    PublishTime = entry.Element("published").Value,
                    Summary ="    "+ entry.Element("summary").Value,
                    EnID = entry.Element("author").Element("name").Value
                });
            }
            // DataLoaded is raised only after a successful download and refill, never on the error
            // path above.
            if (DataLoaded != null) {
                DataLoaded();
            }
        }
    }
}
