using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Threading;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AspxWebSite.Tests
{
    // The site stand-in on a two-entry feed, reached as the phone's HTTP proxy, and ways onto the UI thread.
    internal static class Phone
    {
        [ModuleInitializer]
        internal static void StartSite()
        {
            // The sample feed less its last entry: two entries.
            var feed = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "feed.xml"));
            feed.Root.Elements().Last().Remove();
            var path = Path.GetTempFileName();
            feed.Save(path);
            var port = CodeSite.Site.Start(path, 0);
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + port);
        }

        public static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !Dispatcher.UI.Invoke(condition); i++) Thread.Sleep(50);
            Assert.True(Dispatcher.UI.Invoke(condition));
        }

        // What the phone printed (message boxes, launched tasks) while a ran on the UI thread, and
        // after it until something was printed when wait is set.
        public static string Printed(Action a, bool wait = false)
        {
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try
            {
                Dispatcher.UI.Invoke(a);
                if (wait) WaitFor(() => printed.ToString() != "");
            }
            finally { Console.SetOut(console); }
            return printed.ToString();
        }
    }
}
