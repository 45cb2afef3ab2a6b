/*
 * Main translation page: while a wait animation plays it loads the stored settings and asks the
 * Bing service to translate its three button labels into the display language. It then fetches the
 * translatable language codes and their names in that language, and binds the names to both
 * pickers. Each reply arrives as an event on one client and its handler starts the next request,
 * so the order is labels, codes, names. The translate button later sends the text, either with a
 * chosen source language or after a detection call, and the ceviri flag tells the shared
 * TranslateCompleted handler which kind of reply it is getting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.IO;
using System.Net.NetworkInformation;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;
using System.Text;



namespace mySozluk
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Application id passed as the first argument of every service call on this page.
        /// </summary>
        private String ID = "YOUR_BING_APP_ID";
        private TranslateBing.LanguageServiceClient myClient=new TranslateBing.LanguageServiceClient();
        /// <summary>
        /// Language codes as the service returned them; an index chosen in lgFrom or lgTo is used
        /// directly in this list, so the code relies on the names coming back in the same order as
        /// the codes sent.
        /// </summary>
        private List<String> translateCode;
        private List<String> tranlateDisp;
        private Settings Set = new Settings();
        /// <summary>
        /// True only while the label translation requested by kontrol is outstanding;
        /// myClient_TranslateCompleted clears it on the first reply.
        /// </summary>
        private Boolean ceviri;
        private Boolean online;
        public MainPage()
        {
            InitializeComponent();
            myProg.Visibility = Visibility.Collapsed;
            myCanvas.Visibility = Visibility.Visible;
            // The wait canvas is shown and myProg hidden until the language names arrive or fail.
            myWait.Begin(); ceviri = false;
            myClient.GetLanguageNamesCompleted+=new EventHandler<TranslateBing.GetLanguageNamesCompletedEventArgs>(myClient_GetLanguageNamesCompleted);
            myClient.GetLanguagesForTranslateCompleted += new EventHandler<TranslateBing.GetLanguagesForTranslateCompletedEventArgs>(myClient_GetLanguagesForTranslateCompleted);
            myClient.GetTranslationsCompleted += new EventHandler<TranslateBing.GetTranslationsCompletedEventArgs>(myClient_GetTranslationsCompleted);
            myClient.DetectCompleted += new EventHandler<TranslateBing.DetectCompletedEventArgs>(myClient_DetectCompleted);
            myClient.TranslateCompleted += new EventHandler<TranslateBing.TranslateCompletedEventArgs>(myClient_TranslateCompleted);
            translateCode = new List<String>();
            tranlateDisp = new List<String>();
             // Sampled here and refreshed whenever the network addresses change.
             online = NetworkInterface.GetIsNetworkAvailable();
            kontrol();
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
        }

        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            online = NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Reads the "MySet" JSON back into Set and, when online, starts the chain with the label
        /// translation; with no stored settings no request is made here.
        /// </summary>
        private void kontrol()
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains("MySet"))
            {
                String st = IsolatedStorageSettings.ApplicationSettings["MySet"].ToString();
                using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(st)))
                {
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(Settings));
                    Set = (Settings)ser.ReadObject(ms);
                }
                ceviri = true;
                if (online == true)
                {
                    try
                    {
                        // The three labels travel as one '|'-separated string from "en" to the
                        // stored display language, so one call translates all of them.
                        myClient.TranslateAsync(ID, "Settings | Auto Detect | Translate", "en", Set.Displaylanguage, "text/plain", "general");
                    }
                    catch
                    {
                        // A call that throws at once sends the page to Error after it has loaded,
                        // as in the offline branch.
                        this.Loaded += (sender, e) => this.NavigationService.Navigate(new Uri("/Error.xaml", UriKind.Relative));
                    }
                }
                else
                {
                    // The constructor runs before the page has a NavigationService, so the page
                    // leaves for Error once it is loaded.
                    this.Loaded += (sender, e) => this.NavigationService.Navigate(new Uri("/Error.xaml", UriKind.Relative));
                }
                
            }
        }

        /// <summary>
        /// For the label reply, parts 0 to 2 go to ayar, Detect and trans in the order of the
        /// source string, and the language codes are requested next whether or not the labels were
        /// translated; any later reply is a user translation and goes to txto, or to Error when it
        /// failed.
        /// </summary>
        private void myClient_TranslateCompleted(object sender, TranslateBing.TranslateCompletedEventArgs e)
        {
            if (ceviri == true)
            {
                // The English labels of the view stay when the call fails or the reply has lost a
                // '|'.
                String[] dizi = e.Error == null ? e.Result.Split('|') : new String[0];
                if (dizi.Length > 2)
                {
                    ayar.Content = dizi[0];
                    Detect.Content = dizi[1];
                    trans.Content = dizi[2];
                }
                ceviri = false;

                myClient.GetLanguagesForTranslateAsync(ID);
            }
            else if (e.Error == null)
            {
                txto.Text = e.Result;

            }
            else
            {
                this.NavigationService.Navigate(new Uri("/Error.xaml", UriKind.Relative));
            }
            
        }

        /// <summary>
        /// The detected code becomes the source language and the target comes from the lgTo index;
        /// trans_Click only calls DetectAsync with a target selected, so that index is not -1 here.
        /// </summary>
        private void myClient_DetectCompleted(object sender, TranslateBing.DetectCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                myClient.TranslateAsync(ID, txfrom.Text, e.Result,translateCode[lgTo.SelectedIndex], "text/plain", "general");
            }
            else
            {
                this.NavigationService.Navigate(new Uri("/Error.xaml", UriKind.Relative));
            }
        }

        private void myClient_GetTranslationsCompleted(object sender, TranslateBing.GetTranslationsCompletedEventArgs e)
        {
            txto.Text = e.Result.ToString();
        }

        /// <summary>
        /// Stores the codes, then asks for their names in the display language, passing the same
        /// array that translateCode now holds.
        /// </summary>
        private void myClient_GetLanguagesForTranslateCompleted(object sender, TranslateBing.GetLanguagesForTranslateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                translateCode = e.Result.ToList();
                myClient.GetLanguageNamesAsync(ID, Set.Displaylanguage, e.Result);
            }
            else
            {
                // Without codes there are no names to ask for: the page shows with empty lists.
                myWait.Stop();
                myCanvas.Visibility = Visibility.Collapsed;
                myProg.Visibility = Visibility.Visible;
            }
        }

        private void myClient_GetLanguageNamesCompleted(object sender, TranslateBing.GetLanguageNamesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                tranlateDisp = e.Result.ToList();
                lgFrom.ItemsSource = tranlateDisp;
                lgTo.ItemsSource = tranlateDisp;
            }
            // The wait animation stops here, once both language lists are bound or the names
            // could not be had.
            myWait.Stop();
            myCanvas.Visibility = Visibility.Collapsed;
            myProg.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reloads Set from "MySet" on every load; kontrol has already read the same key in the
        /// constructor.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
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

        /// <summary>
        /// Checks inputs in a fixed order and plays only the first hint that applies: with Detect
        /// on, target (animTo) then text (animtx); with it off, source (animFrom), target, network,
        /// then text. For example, no source and no target with Detect off plays only animFrom.
        /// Stopping animFrom and animTo first lets a repeated hint start over.
        /// </summary>
        private void trans_Click(object sender, RoutedEventArgs e)
        {
            animFrom.Stop();
            animTo.Stop();
            if (Detect.IsChecked.Value) 
            {
                if (lgTo.SelectedIndex != -1)
                {
                    if (txfrom.Text != "")
                    {
                        // This branch has no network check; a failed detection goes to Error from
                        // myClient_DetectCompleted.
                        myClient.DetectAsync(ID, txfrom.Text);
                    }
                    else
                    {
                        animtx.Begin();
                    }
                }
                else
                {
                    animTo.Begin();
                }
            }
            else
            {
                if (lgFrom.SelectedIndex != -1)
                {
                    if (lgTo.SelectedIndex != -1)
                    {

                       // The network state as last refreshed by the address-change handler.
                       if(online==true){

                        if (txfrom.Text != "")
                        {
                          
                            myClient.TranslateAsync(ID, txfrom.Text, translateCode[lgFrom.SelectedIndex], translateCode[lgTo.SelectedIndex], "text/plain", "general");

                        }
                        else
                        {
                            animtx.Begin();
                        }
                       }
                        else
                       {
                           this.NavigationService.Navigate(new Uri("/Error.xaml", UriKind.Relative));
                       }
                    }
                    else
                    {
                        animTo.Begin();
                    }
                }
                else
                {
                    animFrom.Begin();
                }
            }
        }

        protected override void OnFragmentNavigation(FragmentNavigationEventArgs e)
        {            
        }

        /// <summary>
        /// Removes every space as it is typed and puts the caret at the end: "a b" becomes "ab"
        /// with SelectionStart 2, so the text sent is one word.
        /// </summary>
        private void txfrom_TextChanged(object sender, TextChangedEventArgs e)
        {
            txfrom.Text = txfrom.Text.Replace(" ", "");
            txfrom.SelectionStart = txfrom.Text.Length;
        }

        /// <summary>
        /// Opens the Settings page, where the display language is chosen and saved under "MySet".
        /// </summary>
        private void ayar_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
        }
    }
}
