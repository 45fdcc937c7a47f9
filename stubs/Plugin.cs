// Stand-in for the Silverlight browser plug-in, the host that creates and drives an application:
// it starts it, hands it a user's clicks, runs its dispatcher and closes it. It draws nothing.
using System.Collections.Generic;
using System.Windows.Controls;

namespace System.Windows
{
    public class Plugin
    {
        Application app;

        public Plugin(Application app)
        {
            this.app = app;
        }

        /// <summary>
        /// The open ChildWindows, the one on top last.
        /// </summary>
        public IList<ChildWindow> Windows
        {
            get { return app.windows.AsReadOnly(); }
        }

        public void Start()
        {
            Deployment.Current = new Deployment();
            Raise(app.OnStartup);
        }

        /// <summary>
        /// Clicks the named button of the window on top, or of RootVisual when no window is open,
        /// if it is enabled.
        /// </summary>
        public void Click(string name)
        {
            FrameworkElement top = app.windows.Count > 0 ? app.windows[app.windows.Count - 1] : (FrameworkElement)app.RootVisual;
            Button b = top.FindName(name) as Button;
            if (b != null && b.IsEnabled)
                Raise(b.OnClick);
        }

        /// <summary>
        /// Runs the dispatcher's queued work and due timer ticks until none is left.
        /// </summary>
        public void Run()
        {
            Action work;
            while ((work = Deployment.Current.Dispatcher.Next()) != null)
                Raise(work);
        }

        public void Exit()
        {
            Raise(app.OnExit);
        }

        void Raise(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception ex)
            {
                ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(ex);
                app.OnUnhandledException(e);
                if (!e.Handled)
                    throw;
            }
        }
    }
}
