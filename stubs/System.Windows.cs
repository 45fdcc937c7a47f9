// Stand-in for the Silverlight runtime's System.Windows, which can't be had here: only the members
// that src/ calls. LoadComponent applies a page's .xaml to its object; Grid.Row and the other
// attached properties, and property elements such as Grid.RowDefinitions, only place things on
// screen, which this stand-in does not draw, so it reads past them.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        internal List<ChildWindow> windows = new List<ChildWindow>();

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnStartup()
        {
            if (Startup != null)
                Startup(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            if (Exit != null)
                Exit(this, EventArgs.Empty);
        }

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            if (UnhandledException != null)
                UnhandledException(this, e);
        }

        /// <summary>
        /// Reads the .xaml embedded under "/assembly;component/file.xaml" and applies it to component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new string[] { ";component/" }, StringSplitOptions.None);
            using (Stream s = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
                Apply(component, XElement.Load(s), component);
        }

        static void Apply(object target, XElement element, object component)
        {
            foreach (XAttribute a in element.Attributes())
            {
                if (a.IsNamespaceDeclaration || a.Name.LocalName.Contains("."))
                    continue;
                if (a.Name == x + "Name")
                {
                    ((FrameworkElement)target).Name = a.Value;
                    ((FrameworkElement)component).names[a.Value] = target;
                    continue;
                }
                if (a.Name.Namespace == x)
                    continue;
                EventInfo ev = target.GetType().GetEvent(a.Name.LocalName);
                if (ev != null)
                {
                    MethodInfo m = component.GetType().GetMethod(a.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, component, m));
                    continue;
                }
                PropertyInfo p = target.GetType().GetProperty(a.Name.LocalName);
                // Only colour names found among this stub's Colors properties are read here,
                // unlike Silverlight XAML, which also takes the other named colours and hex values
                // such as #FF0000FF; any other value fails.
                if (p.PropertyType == typeof(Brush))
                    p.SetValue(target, new SolidColorBrush((Color)typeof(Colors).GetProperty(a.Value).GetValue(null, null)), null);
                else
                    p.SetValue(target, a.Value, null);
            }
            foreach (XElement e in element.Elements())
            {
                if (e.Name.LocalName.Contains("."))
                    continue;
                object child = Activator.CreateInstance(typeof(Control).Assembly.GetType("System.Windows.Controls." + e.Name.LocalName));
                Apply(child, e, component);
                if (target is Panel)
                    ((Panel)target).Children.Add((UIElement)child);
                else
                    target.GetType().GetProperty("Content").SetValue(target, child, null);
            }
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex)
        {
            ExceptionObject = ex;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// One for each start of the plug-in; it holds the dispatcher of the application's thread.
    /// </summary>
    public class Deployment
    {
        Dispatcher dispatcher = new Dispatcher();

        static Deployment()
        {
            Current = new Deployment();
        }

        public static Deployment Current { get; internal set; }

        public Dispatcher Dispatcher
        {
            get { return dispatcher; }
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// The names dictionary is filled only on the object handed to LoadComponent, so FindName
        /// called on any other element in this stub finds nothing, unlike Silverlight, which
        /// searches the namescope the element belongs to.
        /// </summary>
        public object FindName(string name)
        {
            object element;
            names.TryGetValue(name, out element);
            return element;
        }

        internal void OnLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Ink
{
}
