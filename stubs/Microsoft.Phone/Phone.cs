// Stand-in for the Windows Phone 7 platform classes (Microsoft.Phone.dll): pages, the frame that
// navigates between them, the application service and the network state, with only the members
// that mySozluk uses.
using System;
using System.Windows;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        protected virtual void OnFragmentNavigation(FragmentNavigationEventArgs e) { }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;
        public object Content { get; private set; }

        /// <summary>
        /// Navigates later on the UI thread, as the phone does: "/X.xaml" opens the class that the
        /// app's X.xaml names in x:Class, then raises Navigated and the page's Loaded.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Device.Post(() =>
            {
                var app = Application.Current.GetType().Assembly;
                string name = (string)Xaml.Read(app, source.OriginalString.TrimStart('/')).Attribute(Xaml.X + "Class");
                var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType(name, true));
                page.NavigationService = new NavigationService(this);
                Content = page;
                Navigated?.Invoke(this, new NavigationEventArgs());
                page.OnLoaded();
            });
            return true;
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs { }

    public class ActivatedEventArgs : EventArgs { }

    public class DeactivatedEventArgs : EventArgs { }

    public class ClosingEventArgs : EventArgs { }

    /// <summary>Created by App.xaml; the device raises Launching and Closing on it.</summary>
    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }
        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;
        internal void Launch() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void Close() => Closing?.Invoke(this, new ClosingEventArgs());
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    /// <summary>The phone's network state is this machine's: offline under `unshare -n`.</summary>
    public static class NetworkInterface
    {
        public static bool GetIsNetworkAvailable() => System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
    }
}
