/*
 * Drives the phone app through its shell on the UI thread and checks the start page, item
 * navigation and the tappable links against the two-entry feed set up in Phone. Each test starts
 * its own app through Started, which returns only once the progress overlay has collapsed.
 * Elements are found by their XAML name with Named and mostly touched inside Dispatcher.UI.Invoke.
 * Link taps are checked through the text the phone prints to the console.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using PhoneHost;
using System.Windows.Threading;
using Xunit;

namespace AspxWebSite.Tests
{
    public class ShellTests
    {
        private static T Named<T>(FrameworkElement page, string name) => (T)page.FindName(name);

        // Starts the app as the shell does and waits until the start page has loaded the feed;
        // overlayAtStart is the progress overlay's state as the start page first shows.
        private static (App App, PanoramaPage1 Page) Started(out Visibility overlayAtStart)
        {
            // A lambda cannot use an out parameter, so the overlay state is captured in this local
            // and copied out afterwards.
            var shown = Visibility.Collapsed;
            var app = Dispatcher.UI.Invoke(() =>
            {
                var started = Shell.Start();
                shown = Named<UIElement>(started.RootFrame.Children.Single(), "progressOverlay").Visibility;
                return started;
            });
            overlayAtStart = shown;
            var page = (PanoramaPage1)app.RootFrame.Children.Single();
            // WaitFor polls every 50 ms up to 200 times, about 10 seconds, and then asserts, so a
            // feed that never loads fails the test.
            Phone.WaitFor(() => Named<UIElement>(page, "progressOverlay").Visibility == Visibility.Collapsed);
            return (app, page);
        }

        [Fact]
        public void StartPageListsTheFeedAndHidesTheOverlayOnceLoaded()
        {
            var (app, page) = Started(out var overlayAtStart);
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.Equal(Visibility.Visible, overlayAtStart);

            // Each row becomes the texts of its TextBlocks: title first, then description.
            var items = Dispatcher.UI.Invoke(() => Named<ListBox>(page, "CodeListBox").Children.Select(item => item.Children.Cast<TextBlock>().Select(t => t.Text).ToArray()).ToArray());
            Assert.Equal(2, items.Length);
            Assert.Equal("TinyBlog 个人博客系统源码", items[0][0]);
            // The first description is checked to be 103 characters long and to end in "...".
            Assert.Equal(103, items[0][1].Length);
            Assert.EndsWith("母...", items[0][1]);
            Assert.Equal(new[] { "ShopCart 购物车示例", "    一个使用 Session 保存商品的简单购物车示例。" }, items[1]);
        }

        [Fact]
        public void SelectingAnItemOpensItsUrlAndBackReturnsToTheList()
        {
            var (app, page) = Started(out _);
            var list = Named<ListBox>(page, "CodeListBox");
            // Index 1 is the second entry, so the view should open that entry's URL.
            var view = (ViewCode)Dispatcher.UI.Invoke(() => { list.SelectedIndex = 1; return app.RootFrame.Children.Single(); });
            Assert.Equal(new Uri("http://www.codesite.example/code/ShopCart/"), Named<WebBrowser>(view, "WebBro").Source);
            // After navigating, the list is expected to have cleared its selection.
            Assert.Equal(-1, list.SelectedIndex);

            Dispatcher.UI.Invoke(() => app.RootFrame.GoBack());
            Assert.Same(page, app.RootFrame.Children.Single());

            // Navigating to the view with no item selected should leave its DataContext null.
            var bare = (ViewCode)Dispatcher.UI.Invoke(() => { app.RootFrame.Navigate(new Uri("/ViewCode.xaml", UriKind.Relative)); return app.RootFrame.Children.Single(); });
            Assert.Null(bare.DataContext);
        }

        [Fact]
        public void TappingTheLinksOpensWeiboTheWebsiteAndThePhoneLine()
        {
            var (_, page) = Started(out _);
            // Trim drops the line ending that the printed text ends with.
            Assert.Equal("[browser] http://weibo.com/codesite", Phone.Printed(() => Named<UIElement>(page, "txtWeibo").RaiseTap()).Trim());
            Assert.Equal("[browser] http://www.codesite.example", Phone.Printed(() => Named<UIElement>(page, "txtWeb").RaiseTap()).Trim());
            Assert.Equal("[call] CodeSite 4000000000", Phone.Printed(() => Named<UIElement>(page, "txtTel").RaiseTap()).Trim());
        }
    }
}
