// Stand-in for the XAML parser of Silverlight for Windows Phone 7.1: builds the elements of a XAML
// resource, sets their attributes, wires their events to the component's code and evaluates
// {Binding Path} and {Binding Path, Converter={StaticResource Key}}.
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlReader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] DefaultNamespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Shapes" };

        // The XAML at path in assembly, or null where it holds none.
        public static XElement Read(Assembly assembly, string path)
        {
            using var stream = assembly.GetManifestResourceStream(path);
            return stream == null ? null : XElement.Load(stream);
        }

        // Applies the element's attributes and children to target; events go to root, the component.
        public static void Apply(object target, XElement element, object root = null)
        {
            root ??= target;
            var type = target.GetType();
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name.LocalName;
                // Attached layout properties such as Grid.Row do nothing here.
                if (attribute.IsNamespaceDeclaration || name.Contains('.')) continue;
                if (attribute.Name.Namespace == X)
                {
                    if (name == "Name") ((FrameworkElement)target).Name = attribute.Value;
                    continue;
                }
                var ev = type.GetEvent(name);
                var property = type.GetProperty(name);
                if (ev != null)
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, root, attribute.Value));
                else if (attribute.Value.StartsWith("{Binding"))
                    ((FrameworkElement)target).Bind(property, ParseBinding(attribute.Value, root));
                else
                    property.SetValue(target, To(attribute.Value, property.PropertyType));
            }
            foreach (var child in element.Elements())
            {
                if (!child.Name.LocalName.Contains('.'))
                {
                    ((FrameworkElement)target).Add((FrameworkElement)Create(child, root));
                    continue;
                }
                var property = type.GetProperty(child.Name.LocalName.Split('.')[1]);
                var value = property.GetValue(target);
                foreach (var item in child.Elements())
                {
                    if (value is IDictionary dictionary) dictionary[(string)item.Attribute(X + "Key")] = Create(item, root);
                    else if (value is IList list) list.Add(Create(item, root));
                    else property.SetValue(target, Create(item, root));
                }
            }
        }

        /// <summary>
        /// Text is turned into a value only as a Uri, an enum or through Convert.ChangeType, so a
        /// colour name for a Brush property throws here, where Silverlight's XAML parser converts
        /// it with the type's converter.
        /// </summary>
        internal static object To(string text, Type type) =>
            type == typeof(Uri) ? new Uri(text, UriKind.RelativeOrAbsolute)
            : type.IsEnum ? Enum.Parse(type, text)
            : Convert.ChangeType(text, type);

        private static object Create(XElement element, object root)
        {
            var ns = element.Name.NamespaceName;
            // Any ";assembly=" part is ignored: types are sought only in the stub's assembly and
            // the component's, where Silverlight loads the named assembly.
            var names = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring("clr-namespace:".Length).Split(';')[0] } : DefaultNamespaces;
            var assemblies = new[] { typeof(XamlReader).Assembly, root.GetType().Assembly };
            var type = names.SelectMany(n => assemblies.Select(a => a.GetType(n + "." + element.Name.LocalName))).First(t => t != null);
            var created = Activator.CreateInstance(type);
            if (created is DataTemplate template)
                template.Make = () => (FrameworkElement)Create(element.Elements().Single(), root);
            else
                Apply(created, element, root);
            return created;
        }

        private static Binding ParseBinding(string text, object root)
        {
            var parts = text.Trim('{', '}').Substring("Binding".Length).Split(',');
            var binding = new Binding { Path = parts[0].Trim() };
            if (parts.Length > 1)
                binding.Converter = (IValueConverter)((FrameworkElement)root).Resources[parts[1].Split(' ').Last()];
            return binding;
        }
    }
}
