/*
 * Display-language page: it loads the stored settings, then on load requests the translatable
 * language codes together with a translation of its three labels, and the language names follow
 * once the codes arrive. The wait animation ends with the label reply. Saving stores the chosen
 * code, or "en" when nothing is chosen, as JSON under "MySet" and goes to MainPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Runtime.Serialization.Json;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using Microsoft.Phone.Net.NetworkInformation;

namespace mySozluk
{
    public partial class Page1 : PhoneApplicationPage
    {
        /// <summary>
        /// Application id sent as the first argument of every service call here.
        /// </summary>
        private String ID = "YOUR_BING_APP_ID";
        private TranslateBing.LanguageServiceClient myClient;
        /// <summary>
        /// Codes in the order the service returned them; button1_Click indexes this list with the
        /// listBox1 selection, while listBox1 shows tranlateDisp.
        /// </summary>
        private List<String> translateCode;
        private List<String> tranlateDisp;
        private Settings Set;
        private Boolean kaydet;
        public Page1()
        {
            Set = new Settings();
            myClient=new TranslateBing.LanguageServiceClient();
            InitializeComponent();
            myCanvas.Visibility = Visibility.Visible;
            myProg.Visibility = Visibility.Collapsed;
            myWait.Begin();
            myClient.GetLanguageNamesCompleted += new EventHandler<TranslateBing.GetLanguageNamesCompletedEventArgs>(myClient_GetLanguageNamesCompleted);
            myClient.GetLanguagesForTranslateCompleted += new EventHandler<TranslateBing.GetLanguagesForTranslateCompletedEventArgs>(myClient_GetLanguagesForTranslateCompleted);
            myClient.TranslateCompleted += new EventHandler<TranslateBing.TranslateCompletedEventArgs>(myClient_TranslateCompleted);
            translateCode = new List<String>();
            tranlateDisp = new List<String>();
            SetOku();
        }

        /// <summary>
        /// Replaces the fresh Settings made in the constructor with the one stored under "MySet";
        /// it runs before Loaded, so the requests made there use the stored display language.
        /// </summary>
        private void SetOku()
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains("MySet"))
            {
                String st = IsolatedStorageSettings.ApplicationSettings["MySet"].ToString();
                using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(st)))
                {
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(Settings));
                    Set = (Settings)ser.ReadObject(ms);
                }

            }
        }

        private void myClient_TranslateCompleted(object sender, TranslateBing.TranslateCompletedEventArgs e)
        {
            // The reply is expected to hold three '|' parts, trimmed because the source text has
            // spaces around each bar; the English labels of the view stay when the call fails or
            // a '|' is lost.
            String[] Dizi = e.Error == null ? e.Result.Split('|') : new String[0];
            if (Dizi.Length > 2)
            {
                // Parts follow the source string: "Settings" goes to the title, "Save" to button1
                // and "Display Language" to DisplayBlock.
                PageTitle.Text = Dizi[0].Trim();
                DisplayBlock.Text = Dizi[2].Trim();
                button1.Content = Dizi[1].Trim();
            }
            // The wait ends on the label reply, whether it succeeded or not and whether or not the
            // names have arrived.
            myCanvas.Visibility = Visibility.Collapsed;
            myProg.Visibility= Visibility.Visible;
            myWait.Stop();
        }

        /// <summary>
        /// On error nothing more is requested and listBox1 stays empty, so saving then falls back
        /// to "en".
        /// </summary>
        private void myClient_GetLanguagesForTranslateCompleted(object sender, TranslateBing.GetLanguagesForTranslateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                translateCode = e.Result.ToList();
                myClient.GetLanguageNamesAsync(ID, Set.Displaylanguage, e.Result);
            }
        }

        private void myClient_GetLanguageNamesCompleted(object sender, TranslateBing.GetLanguageNamesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                tranlateDisp = e.Result.ToList();
                listBox1.ItemsSource = tranlateDisp;
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable() == true)
            {
                // The two calls run concurrently on one client; their replies come through
                // separate events, so their order does not matter.
                myClient.GetLanguagesForTranslateAsync(ID);
                myClient.TranslateAsync(ID, "Settings | Save | Display Language", "en", Set.Displaylanguage, "text/plain", "general");
            }
            else
            {
                this.NavigationService.Navigate(new Uri("/Error.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Saving with no selection stores "en"; choosing item 3, for example, stores
        /// translateCode[3]. The JSON is written in the same form App and Error use for the
        /// first-run default.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            String st = "";
            if (listBox1.SelectedIndex != -1)
            {
                Set.Displaylanguage = translateCode[ listBox1.SelectedIndex];
            }
            else
            {
                Set.Displaylanguage = "en";
            }
            using (MemoryStream stream = new System.IO.MemoryStream())
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(Set.GetType());
                serializer.WriteObject(stream, Set);
                stream.Position = 0;
                using (StreamReader sr = new StreamReader(stream))
                {
                    st = sr.ReadToEnd();
                }
            }

            IsolatedStorageSettings.ApplicationSettings["MySet"] = st;
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }
    }
}
