// Stand-in for the phone's app host: one UI thread whose dispatcher runs posted work (service
// callbacks, navigation, input) in order, and the launch and close of an app. Exceptions in that
// work go to Application.UnhandledException; unhandled, they end the app as on the phone.
using System;
using System.Collections.Concurrent;
using System.IO.IsolatedStorage;
using System.Threading;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone
{
    public sealed class Device : SynchronizationContext
    {
        private static Device ui;
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private int pending;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref pending);
        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        /// <summary>The page the app's frame shows.</summary>
        public static PhoneApplicationPage Page => (Application.Current.RootVisual as PhoneApplicationFrame)?.Content as PhoneApplicationPage;

        /// <summary>Starts the app on this thread with its settings kept in the given file.</summary>
        public static T Launch<T>(string settingsFile) where T : Application, new()
        {
            SetSynchronizationContext(ui = new Device());
            IsolatedStorageSettings.ApplicationSettings = new IsolatedStorageSettings(settingsFile);
            var app = new T();
            Run(() => PhoneApplicationService.Current.Launch());
            return app;
        }

        public static void Close() => Run(() => PhoneApplicationService.Current.Close());

        internal static void Post(Action work) => ui.queue.Add(work);

        /// <summary>Runs the action on the UI thread, then all work until none is queued or awaited.</summary>
        public static void Run(Action action)
        {
            Post(action);
            while (ui.queue.TryTake(out Action work, Volatile.Read(ref ui.pending) > 0 ? 100 : 0) || Volatile.Read(ref ui.pending) > 0)
            {
                try { work?.Invoke(); }
                catch (Exception ex) { if (!Application.Current.OnUnhandledException(ex)) throw; }
            }
        }
    }
}
