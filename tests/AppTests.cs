/*
 * Drives the mySozluk app end to end with xUnit facts. Each test launches App on Device with its
 * own temporary settings file, then taps, picks and types on named controls through Device.Run. It
 * then checks the current page, control text, list items, running storyboards and the stored
 * "MySet" JSON. A local translator server is started once and shared by every test, and
 * TranslatorDown stops it around one action. Tests that need no network cut it off with a Linux
 * network namespace, either for one thread or for a child host process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone;
using mySozluk;
using Xunit;

// One app, one UI thread and one settings store at a time, as on the phone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What mySozluk does, run through App on the phone stand-in against the translator stand-in.</summary>
public class AppTests
{
    /// <summary>
    /// Base address on which the translator server is started and later restarted.
    /// </summary>
    private const string TranslatorAddress = "http://localhost:8730/";

    /// <summary>
    /// Reassigned on each restart in TranslatorDown, so it refers to the listener that is currently
    /// running.
    /// </summary>
    private static HttpListener translator;

    /// <summary>
    /// Runs once before AppTests is first used, so all tests share one running translator.
    /// </summary>
    static AppTests() => translator = Translator.Server.Start(TranslatorAddress);

    /// <summary>Runs the action with the translator stopped, as when the service can't be reached.</summary>
    private static void TranslatorDown(Action action)
    {
        // The finally block restarts the server even when the action's assertions throw, so later
        // tests still find it running.
        translator.Stop();
        try { action(); }
        finally { translator = Translator.Server.Start(TranslatorAddress); }
    }

    /// <summary>
    /// Linux unshare takes namespace flags, applies them to the calling thread only, and returns 0
    /// on success.
    /// </summary>
    [DllImport("libc")]
    private static extern int unshare(int flags);

    /// <summary>
    /// xUnit builds a new instance per fact, so each test gets a file name of its own and starts
    /// with nothing stored.
    /// </summary>
    private readonly string settings = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    /// <summary>
    /// Assert.IsType requires the exact type, so a launch that lands on any other page fails the
    /// test.
    /// </summary>
    private T Launch<T>()
    {
        Device.Launch<App>(settings);
        return Assert.IsType<T>(Device.Page);
    }

    /// <summary>
    /// Casts the control found under this x:Name on the current page; asking for the wrong control
    /// type throws.
    /// </summary>
    private static T Named<T>(string name) => (T)Device.Page.Names[name];

    private static string[] Items(string list) => Named<ListBox>(list).ItemsSource.Cast<string>().ToArray();

    private static string MySet => (string)IsolatedStorageSettings.ApplicationSettings["MySet"];

    /// <summary>
    /// The first launch finds no settings and lands on Page1, which stores English. The second
    /// launch finds them and opens MainPage.
    /// </summary>
    private MainPage LaunchTranslator()
    {
        Launch<Page1>();
        return Launch<MainPage>();
    }

    /// <summary>
    /// Every UI action goes through Device.Run, so the app's handlers run on its UI thread.
    /// </summary>
    private static void Tap(string name) => Device.Run(Named<ButtonBase>(name).Tap);

    private static void Pick(string list, int index) => Device.Run(() => Named<ListBox>(list).SelectedIndex = index);

    /// <summary>
    /// Setting Text fires the box's change handling, which strips spaces, as the translate test
    /// shows.
    /// </summary>
    private static void Type(string text) => Device.Run(() => Named<TextBox>("txfrom").Text = text);

    [Fact]
    public void FirstLaunchStoresEnglishAndOpensSettings()
    {
        Launch<Page1>();
        Assert.Equal("{\"Displaylanguage\":\"en\"}", MySet);
    }

    [Fact]
    public void SettingsPageShowsLabelsAndLanguagesAndSavesThePickedOne()
    {
        Launch<Page1>();
        Assert.Equal(new object[] { "Settings", "Display Language", "Save" },
            new object[] { Named<TextBlock>("PageTitle").Text, Named<TextBlock>("DisplayBlock").Text, Named<Button>("button1").Content });
        Assert.Equal(new[] { "English", "Spanish" }, Items("listBox1"));
        Assert.False(Named<Storyboard>("myWait").IsRunning);

        // Index 1 is Spanish. Saving stores "es", and MainPage then lists the language names in
        // Spanish.
        Pick("listBox1", 1);
        Tap("button1");
        Assert.Equal("{\"Displaylanguage\":\"es\"}", MySet);
        Assert.IsType<MainPage>(Device.Page);
        Assert.Equal(new[] { "Inglés", "Español" }, Items("lgFrom"));
        Assert.NotEqual("Translate", Named<Button>("trans").Content.ToString().Trim());
    }

    [Fact]
    public void SettingsButtonOpensSettingsWhereSavingNothingStoresEnglish()
    {
        LaunchTranslator();
        // The settings button returns to Page1, and saving there without a pick stores English.
        Tap("ayar");
        Assert.IsType<Page1>(Device.Page);
        Tap("button1");
        Assert.Equal("{\"Displaylanguage\":\"en\"}", MySet);
        Assert.IsType<MainPage>(Device.Page);
    }

    [Fact]
    public void LaunchWithStoredSettingsOpensTheTranslatorLabelledAndFilled()
    {
        LaunchTranslator();
        Assert.Equal(new[] { "Settings", "Auto Detect", "Translate" },
            new[] { "ayar", "Detect", "trans" }.Select(n => Named<ButtonBase>(n).Content.ToString().Trim()));
        Assert.Equal(new[] { "English", "Spanish" }, Items("lgFrom"));
        Assert.Equal(new[] { "English", "Spanish" }, Items("lgTo"));
        Assert.False(Named<Storyboard>("myWait").IsRunning);
    }

    [Fact]
    public void TranslateStripsSpacesAndTranslatesTheWord()
    {
        LaunchTranslator();
        Pick("lgFrom", 0);
        Pick("lgTo", 1);
        // "ho use" becomes "house" before anything is sent.
        Type("ho use");
        Assert.Equal("house", Named<TextBox>("txfrom").Text);
        Tap("trans");
        Assert.Equal("casa", Named<TextBlock>("txto").Text, ignoreCase: true);
    }

    [Fact]
    public void AutoDetectTranslatesFromTheDetectedLanguage()
    {
        LaunchTranslator();
        Tap("Detect");
        Pick("lgTo", 0);
        Type("casa");
        Tap("trans");
        Assert.Equal("house", Named<TextBlock>("txto").Text, ignoreCase: true);
    }

    [Fact]
    public void MissingInputStartsItsAnimation()
    {
        // Each tap starts the animation of the first missing input: source language, then target
        // language, then text. Because the text is still missing, txto stays empty.
        LaunchTranslator();
        Tap("trans");
        Assert.True(Named<Storyboard>("animFrom").IsRunning);
        Pick("lgFrom", 0);
        Tap("trans");
        Assert.False(Named<Storyboard>("animFrom").IsRunning);
        Assert.True(Named<Storyboard>("animTo").IsRunning);
        Pick("lgTo", 1);
        Tap("trans");
        Assert.True(Named<Storyboard>("animtx").IsRunning);
        Assert.Equal("", Named<TextBlock>("txto").Text);
    }

    [Fact]
    public void ErrorPageLoadedOnlineRoutesLikeLaunch()
    {
        Launch<Page1>();
        // While online, the Error page moves on to MainPage, just as a launch with stored settings
        // does.
        Device.Run(() => Device.Page.NavigationService.Navigate(new Uri("/Error.xaml", UriKind.Relative)));
        Assert.IsType<MainPage>(Device.Page);
    }

    [Fact]
    public void SavingSettingsAfterTheNetworkDropsOpensTheErrorPage()
    {
        // The exception is captured on the phone thread and rethrown on the test thread, so a
        // failure there fails the test with its original stack.
        ExceptionDispatchInfo error = null;
        // A separate thread is used because unshare affects only the calling thread. The app is
        // launched and driven here, while the runner's threads keep the network.
        var phone = new Thread(() =>
        {
            try
            {
                Launch<Page1>();
                // CLONE_NEWNET: this thread alone moves to a network namespace with no network.
                Assert.Equal(0, unshare(0x40000000));
                Tap("button1");
                Assert.IsType<Error>(Device.Page);
                Assert.True(Named<Storyboard>("Gitti").IsRunning);
            }
            catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
        });
        phone.Start();
        phone.Join();
        error?.Throw();
    }

    [Fact]
    public void OfflineLaunchShowsTheErrorPage()
    {
        // unshare -n starts the host with no network at all, and the host prints the screen to
        // standard output.
        var start = new ProcessStartInfo("unshare", "-n dotnet PhoneHost.dll " + settings)
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process host = Process.Start(start))
        {
            // "quit" is sent before reading, so the host exits and ReadToEnd can return.
            host.StandardInput.WriteLine("quit");
            string screen = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            Assert.Contains("== mySozluk.Error", screen);
            Assert.Contains("Gitti: Storyboard running", screen);
        }
    }

    [Fact]
    public void UnsupportedPairReachesTheClientAsAnError()
    {
        Launch<Page1>();
        // The client is called directly with English to French, a pair the translator rejects.
        var client = new mySozluk.TranslateBing.LanguageServiceClient();
        Exception error = null;
        client.TranslateCompleted += (sender, e) => error = e.Error;
        // The assertion below expects TranslateCompleted to have been raised by the time
        // Device.Run returns.
        Device.Run(() => client.TranslateAsync("", "house", "en", "fr", "text/plain", "general"));
        Assert.IsType<FaultException>(error);
    }

    [Fact]
    public void FailedServiceCallsLeaveEnglishLabelsAndStopTheWait()
    {
        // A failed Translate or Detect opens the Error page, which online routes to a new MainPage
        // whose calls fail too; so do those of Settings.
        Launch<Page1>();
        // The same failure is checked once with a chosen source language and once with
        // auto-detect.
        foreach (bool detect in new[] { false, true })
        {
            MainPage page = Launch<MainPage>();
            if (detect) Tap("Detect");
            Pick("lgFrom", 0);
            Pick("lgTo", 1);
            Type("house");
            TranslatorDown(() =>
            {
                Tap("trans");
                // A different page object shows that the failed call navigated away. The wait
                // animation must be stopped there and again after Settings makes its own failing
                // calls.
                Assert.NotSame(page, Device.Page);
                Assert.False(Named<Storyboard>("myWait").IsRunning);
                Tap("ayar");
                Assert.False(Named<Storyboard>("myWait").IsRunning);
            });
        }

        // The service can't translate into French: labels and language names fail, the codes come.
        IsolatedStorageSettings.ApplicationSettings["MySet"] = "{\"Displaylanguage\":\"fr\"}";
        // The app relaunches reading "fr". Labels keep their English defaults, the language lists
        // stay unset, and the wait animation is stopped.
        Launch<MainPage>();
        Assert.Equal("Translate", Named<Button>("trans").Content);
        Assert.Null(Named<ListBox>("lgTo").ItemsSource);
        Assert.False(Named<Storyboard>("myWait").IsRunning);
        Tap("ayar");
        Assert.Equal("Save", Named<Button>("button1").Content);
        Assert.Null(Named<ListBox>("listBox1").ItemsSource);
        Assert.False(Named<Storyboard>("myWait").IsRunning);
    }
}
