// Stand-in for the Silverlight controls that src/ uses (System.Windows.Controls): they hold their
// state and raise their events, and draw nothing.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        bool isEnabled = true;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public double FontSize { get; set; }
        public FontFamily FontFamily { get; set; }
        public Brush Background { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        List<UIElement> children = new List<UIElement>();

        public List<UIElement> Children
        {
            get { return children; }
        }

        public Brush Background { get; set; }
    }

    public class Grid : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// A modal window: Show puts it on top of the application's open windows, and setting
    /// DialogResult closes it.
    /// </summary>
    public class ChildWindow : ContentControl
    {
        bool? dialogResult;

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                Application.Current.windows.Remove(this);
            }
        }

        public void Show()
        {
            Application.Current.windows.Add(this);
            Deployment.Current.Dispatcher.BeginInvoke(OnLoaded);
        }
    }
}
