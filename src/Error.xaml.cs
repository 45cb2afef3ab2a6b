/*
 * Offline landing page: on load it checks the network again and, if it is back, resumes the launch
 * path, going to MainPage when stored settings exist or else storing default settings first and
 * going to Settings.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO;
using Microsoft.Phone.Net.NetworkInformation;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;

namespace mySozluk
{
    public partial class Error : PhoneApplicationPage
    {
        public Error()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable() == true)
            {
                if (IsolatedStorageSettings.ApplicationSettings.Contains("MySet"))
                {
                    this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
                else
                {
                    // First run: a Settings object with display language "en" is serialized to a
                    // JSON string with DataContractJsonSerializer and stored under "MySet", the
                    // key every page reads its settings from.
                    Settings Set = new Settings();
                    Set.Displaylanguage = "en";
                    String str = "";
                    using (MemoryStream stream = new System.IO.MemoryStream())
                    {
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(Set.GetType());
                        serializer.WriteObject(stream, Set);
                        stream.Position = 0;
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            str = sr.ReadToEnd();
                        }
                    }
                    IsolatedStorageSettings.ApplicationSettings["MySet"] = str;
                    this.NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
                }
            }
            else
            {
                // While still offline the page stays where it is and only Gitti is begun.
                Gitti.Begin();
            }
        }
    }
}
