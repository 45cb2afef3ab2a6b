using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO;
using Microsoft.Phone.Net.NetworkInformation;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;

namespace mySozluk
{
    public partial class App : Application
    {
        /// Provides easy access to the root frame of the Phone Application.
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// Constructor for the Application object.
        public App()
        {
            // Global handler for unhandled exceptions.
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // Offline at launch goes straight to the error page, which retries when loaded.
            if (NetworkInterface.GetIsNetworkAvailable() == true)
            {
                Settings Set = new Settings();
                // A stored MySet means setup is done; otherwise defaults are written and the user
                // goes to Settings first.
                if (IsolatedStorageSettings.ApplicationSettings.Contains("MySet"))
                {
                    RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
                else
                {
                    // "en" is the default display language until the user picks one.
                    Set.Displaylanguage = "en";
                    String str = "";
                    using (MemoryStream stream = new System.IO.MemoryStream())
                    {
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(Set.GetType());
                        serializer.WriteObject(stream, Set);
                        // Rewinds the stream so the reader sees the JSON just written rather than
                        // nothing.
                        stream.Position = 0;
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            str = sr.ReadToEnd();
                        }
                    }
                    // Saved before navigating, so the Settings page finds MySet when it reads it.
                    IsolatedStorageSettings.ApplicationSettings["MySet"] = str;
                    RootFrame.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
                }
            }
            else
            {
                RootFrame.Navigate(new Uri("/Error.xaml", UriKind.Relative));
            }
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // The splash screen stays until the first navigation completes and this handler sets
            // RootVisual.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion
    }
}
