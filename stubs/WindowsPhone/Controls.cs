// Stand-in for the controls of Silverlight for Windows Phone 7.1 (System.Windows.Controls and
// System.Windows.Shapes): only what src/ calls or its XAML names; no layout or drawing.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }

    public class RowDefinition
    {
        /// <summary>
        /// Height is a plain string here, where Silverlight's RowDefinition.Height is a GridLength.
        /// </summary>
        public string Height { get; set; }
    }

    public class StackPanel : FrameworkElement { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public Brush Foreground { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    /// <summary>
    /// Carries no AddedItems or RemovedItems here, unlike Silverlight's SelectionChangedEventArgs,
    /// so a handler has to read SelectedIndex from the ListBox.
    /// </summary>
    public class SelectionChangedEventArgs : RoutedEventArgs { }

    // One item from ItemTemplate per element of ItemsSource, made again when the collection changes.
    public class ListBox : FrameworkElement
    {
        private IEnumerable itemsSource;
        private int selectedIndex = -1;

        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (itemsSource is INotifyCollectionChanged old) old.CollectionChanged -= MakeItems;
                itemsSource = value;
                if (value is INotifyCollectionChanged changing) changing.CollectionChanged += MakeItems;
                MakeItems(null, null);
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex) return;
                selectedIndex = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        private void MakeItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            Children.Clear();
            foreach (var element in itemsSource)
            {
                var item = ItemTemplate.LoadContent();
                item.DataContext = element;
                Add(item);
            }
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement { }
}
