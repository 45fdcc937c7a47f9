// Stand-in for Silverlight's dispatcher and timer (System.Windows.Threading). Time is virtual: the
// plug-in stand-in runs the queued work, then moves the clock on to the next timer that is due.
using System.Collections.Generic;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        Queue<Action> work = new Queue<Action>();
        internal List<DispatcherTimer> timers = new List<DispatcherTimer>();
        internal TimeSpan now;

        public void BeginInvoke(Action a)
        {
            work.Enqueue(a);
        }

        /// <summary>
        /// The next queued work, else the tick of the started timer that is due first; null when
        /// none is left.
        /// </summary>
        internal Action Next()
        {
            if (work.Count > 0)
                return work.Dequeue();
            if (timers.Count == 0)
                return null;
            DispatcherTimer first = timers[0];
            foreach (DispatcherTimer t in timers)
                if (t.due < first.due)
                    first = t;
            now = first.due;
            first.due += first.Interval;
            return first.OnTick;
        }
    }

    public class DispatcherTimer
    {
        Dispatcher dispatcher = Deployment.Current.Dispatcher;
        internal TimeSpan due;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            due = dispatcher.now + Interval;
            if (!dispatcher.timers.Contains(this))
                dispatcher.timers.Add(this);
        }

        public void Stop()
        {
            dispatcher.timers.Remove(this);
        }

        internal void OnTick()
        {
            if (Tick != null)
                Tick(this, EventArgs.Empty);
        }
    }
}
