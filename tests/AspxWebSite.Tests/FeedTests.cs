/*
 * Tests the feed view model against a two-entry feed. A download fills the list and saves the feed
 * to isolated storage, and reading that cache appends its entries. Flight mode or an unreachable
 * site shows a message and loads nothing. The network check and the summary truncation keep their
 * bounds. Loads start on the UI dispatcher, and each test waits for DataLoaded. The PHONE_NETWORK
 * variable and the proxy are process-wide, so the tests that change them set them back; xUnit runs
 * the tests of one class one after another.
 */
using System;
using System.IO.IsolatedStorage;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AspxWebSite.Converter;
using AspxWebSite.Tool;
using System.Windows.Threading;
using Xunit;

namespace AspxWebSite.Tests
{
    public class FeedTests
    {
        private static void AssertFirstEntry(CodeModel code)
        {
            Assert.Equal(1, code.Counter);
            Assert.Equal("TinyBlog 个人博客系统源码", code.Title);
            Assert.Equal("http://www.codesite.example/code/TinyBlog/", code.Url);
            Assert.Equal("2012-05-18T09:30:00+08:00", code.PublishTime);
            Assert.StartsWith("    TinyBlog 是一个基于 ASP.NET", code.Summary);
            Assert.Equal("TinyBlog", code.EnID);
        }

        [Fact]
        public void LoadDataFillsCodesAndSavesTheFeedThatReadCacheAppends()
        {
            // Removes a cache left by an earlier run, so IsExist starts false and ReadCache, with
            // nothing to read, throws.
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                if (store.FileExists("Rss.xml")) store.DeleteFile("Rss.xml");
            var model = new CodeViewModel();
            Assert.False(RssCache.IsExist());
            Assert.ThrowsAny<Exception>(() => model.ReadCache());

            var loads = 0;
            model.DataLoaded += () => loads++;
            // Two loads in a row: the count staying at 2 shows that a fresh download replaces the
            // list rather than adding to it.
            for (var load = 1; load <= 2; load++)
            {
                // LoadData starts on the UI thread, where the download's completion comes back;
                // each wait ends once DataLoaded has fired for this load.
                Dispatcher.UI.Invoke(() => model.LoadData());
                Phone.WaitFor(() => loads == load);
                Assert.Equal(2, model.Codes.Count);
            }
            AssertFirstEntry(model.Codes[0]);
            Assert.Equal(2, model.Codes[1].Counter);
            Assert.Equal("    一个使用 Session 保存商品的简单购物车示例。", model.Codes[1].Summary);

            Assert.True(RssCache.IsExist());
            model.ReadCache();
            // ReadCache appends the two saved entries to the two downloaded ones, 2 + 2 = 4,
            // numbering them from 1 again, so index 2 matches the first entry.
            Assert.Equal(4, model.Codes.Count);
            // Counter restarts at 1 for the cached copy, as it did for the download.
            AssertFirstEntry(model.Codes[2]);
        }

        [Fact]
        public void FlightModeOrAFailedDownloadShowsTheMessageAndTheNextLoadFetches()
        {
            Environment.SetEnvironmentVariable("PHONE_NETWORK", "None");
            var model = new CodeViewModel();
            var loads = 0;
            model.DataLoaded += () => loads++;

            Assert.False(model.IsNetworkAvailable);
            Assert.Equal("[message box] 网络不可用～", Phone.Printed(() => model.LoadData()).Trim());
            Environment.SetEnvironmentVariable("PHONE_NETWORK", null);
            // Leaves time for any DataLoaded a load started in flight mode would raise, before
            // loads is checked.
            Thread.Sleep(500);
            Assert.Equal(0, loads);

            // The site unreachable: the proxy on a closed port.
            var proxy = WebRequest.DefaultWebProxy;
            // Takes a free port and closes it, so the proxy at that address refuses connections
            // and the download fails.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            try { Assert.Equal("[message box] 网络不可用～", Phone.Printed(() => model.LoadData(), true).Trim()); }
            finally { WebRequest.DefaultWebProxy = proxy; }
            Assert.Equal(0, loads);
            Assert.Empty(model.Codes);

            // With the proxy back, the same model loads normally: the failure above leaves nothing
            // that blocks the next fetch.
            Dispatcher.UI.Invoke(() => model.LoadData());
            Phone.WaitFor(() => loads == 1);
            Assert.Equal(2, model.Codes.Count);
        }

        [Fact]
        public void NetCheckCountsWiredWirelessAndMobileTypesOnly()
        {
            // Wired, Wi-Fi and mobile types count as a network; None (flight mode), Loopback and
            // Unknown do not.
            foreach (var (type, available) in new[] { ("Ethernet", true), ("Wireless80211", true), ("MobileBroadbandGsm", true), ("None", false), ("Loopback", false), ("Unknown", false) })
            {
                Environment.SetEnvironmentVariable("PHONE_NETWORK", type);
                Assert.Equal(available, NetCheck.IsAvailable());
            }
            // Cleared so that later tests see this machine's first active interface instead of the
            // last case.
            Environment.SetEnvironmentVariable("PHONE_NETWORK", null);
        }

        [Fact]
        public void StringTruncateCutsOnlyPastOneHundredCharacters()
        {
            var truncate = new StringTruncate();
            // 101 characters become the first 100 plus an ellipsis; exactly 100 come back
            // unchanged.
            Assert.Equal(new string('a', 100) + "...", truncate.Convert(new string('a', 101), typeof(string), null, null));
            Assert.Equal(new string('a', 100), truncate.Convert(new string('a', 100), typeof(string), null, null));
        }
    }
}
