using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Awesome.Iiko.ViewSession
{
    /// <summary>
    /// Shows the plugin's windows on the plugin's own UI thread.
    /// </summary>
    public interface IViewSession
    {
        /// <summary>
        /// Creates the window with the factory and shows it, both on the session's thread. The
        /// factory's type names no WPF type, so the session loads where WPF does not.
        /// </summary>
        void Show(Func<object> windowFactory);
    }

    public sealed class ViewSession : IViewSession
    {
        private static readonly object Sync = new object();

        private readonly Dispatcher _dispatcher;

        private ViewSession(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// The session that Initialize started; null before.
        /// </summary>
        public static ViewSession Current { get; private set; }

        /// <summary>
        /// Starts, once, the plugin's UI thread: an STA background thread running a WPF Dispatcher.
        /// </summary>
        public static void Initialize()
        {
            lock (Sync)
            {
                if (Current != null)
                {
                    return;
                }

                Dispatcher dispatcher = null;
                using (var started = new ManualResetEventSlim())
                {
                    var thread = new Thread(() =>
                    {
                        dispatcher = Dispatcher.CurrentDispatcher;
                        started.Set();
                        Dispatcher.Run();
                    })
                    {
                        IsBackground = true,
                        Name = "Plugin UI",
                    };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    started.Wait();
                }

                Current = new ViewSession(dispatcher);
            }
        }

        public void Show(Func<object> windowFactory)
        {
            _dispatcher.Invoke(() => ((Window)windowFactory()).Show());
        }
    }
}
