// Stand-in for Silverlight for Windows Phone 7.1's System.Windows: only what src/ calls or its XAML
// names, with plain behaviour and no layout or drawing.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public UIElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Raises UnhandledException; true when a handler marked the exception handled.
        internal static bool Handle(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            Current?.UnhandledException?.Invoke(Current, args);
            return args.Handled;
        }

        // Reads "/Assembly;component/Path.xaml" from that assembly's resources and applies it to component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            XamlReader.Apply(component, XamlReader.Read(Assembly.Load(parts[0]), parts[1]));
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class DependencyObject
    {
        public Dispatcher Dispatcher => Dispatcher.UI;
    }

    public enum Visibility { Visible, Collapsed }

    public enum TextWrapping { NoWrap, Wrap }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public event EventHandler<GestureEventArgs> Tap;

        // The shell's touch: a finger tapping this element.
        public void RaiseTap() => Tap?.Invoke(this, new GestureEventArgs());
    }

    public class FrameworkElement : UIElement
    {
        private object dataContext;
        private readonly List<Action> bindings = new List<Action>();

        public string Name { get; set; }
        public FrameworkElement Parent { get; private set; }
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public event EventHandler<RoutedEventArgs> Loaded;

        // Inherited from the parent unless set here; setting it evaluates the bindings below again.
        public object DataContext
        {
            get { return dataContext ?? Parent?.DataContext; }
            set { dataContext = value; Refresh(); }
        }

        internal void Add(FrameworkElement child)
        {
            child.Parent = this;
            Children.Add(child);
            child.Refresh();
        }

        public object FindName(string name) =>
            Name == name ? this : Children.Select(c => c.FindName(name)).FirstOrDefault(found => found != null);

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

        /// <summary>
        /// A binding is evaluated again only when DataContext is set here or above, or when the
        /// element is added, never on INotifyPropertyChanged as Silverlight's bindings are.
        /// </summary>
        internal void Bind(PropertyInfo target, Binding binding) => bindings.Add(() =>
        {
            var source = DataContext;
            if (source == null) return;
            var value = source.GetType().GetProperty(binding.Path).GetValue(source);
            if (binding.Converter != null)
                value = binding.Converter.Convert(value, target.PropertyType, null, CultureInfo.CurrentCulture);
            target.SetValue(this, value is string text ? XamlReader.To(text, target.PropertyType) : value);
        });

        private void Refresh()
        {
            bindings.ForEach(evaluate => evaluate());
            Children.ForEach(c => c.Refresh());
        }
    }

    public class RoutedEventArgs : EventArgs { }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class DataTemplate
    {
        internal Func<FrameworkElement> Make;

        public FrameworkElement LoadContent() => Make();
    }

    public static class MessageBox
    {
        /// <summary>
        /// Prints the text and returns at once with no result, where the phone's MessageBox.Show
        /// blocks until the box is dismissed and returns a MessageBoxResult.
        /// </summary>
        public static void Show(string messageBoxText) => Console.WriteLine("[message box] " + messageBoxText);
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        /// <summary>
        /// Setting this changes nothing here; on the phone it shows the frame-rate counters.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class Binding
    {
        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
    }
}

namespace System.Windows.Media
{
    public class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public record struct Color(byte A, byte R, byte G, byte B);

    public static class Colors
    {
        public static Color Red => new Color(255, 255, 0, 0);
    }
}

namespace System.Windows.Threading
{
    // The one UI thread: BeginInvoke queues onto it, and it is that thread's SynchronizationContext,
    // so WebClient's completions come back on it, as on the phone.
    public class Dispatcher : SynchronizationContext
    {
        public static readonly Dispatcher UI = new Dispatcher();
        private readonly System.Collections.Concurrent.BlockingCollection<Action> queue = new();

        private Dispatcher()
        {
            new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    // Still unhandled after Application.UnhandledException, an exception ends the app.
                    try { action(); }
                    catch (Exception e) when (Application.Handle(e)) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void BeginInvoke(Action a) => queue.Add(a);

        public override void Post(SendOrPostCallback d, object state) => BeginInvoke(() => d(state));

        /// <summary>
        /// Silverlight's Dispatcher offers BeginInvoke but no Invoke; here Invoke lets the shell
        /// and the tests wait on the UI thread.
        /// </summary>
        public void Invoke(Action a) => Invoke(() => { a(); return 0; });

        // Runs f on the UI thread and waits for its result: the shell's way in.
        public T Invoke<T>(Func<T> f)
        {
            var result = new TaskCompletionSource<T>();
            BeginInvoke(() =>
            {
                try { result.SetResult(f()); }
                catch (Exception e) { result.SetException(e); }
            });
            return result.Task.GetAwaiter().GetResult();
        }
    }
}
