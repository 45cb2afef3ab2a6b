// Stand-in for the Silverlight runtime of Windows Phone 7: only the types and members that
// mySozluk uses, in the namespaces its files import. Elements hold state and raise events; the
// console phone host shows that state instead of drawing it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    /// <summary>
    /// Empty in this stub, unlike Silverlight's RoutedEventArgs, which carries OriginalSource.
    /// </summary>
    public class RoutedEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
        public override string ToString() => GetType().Name + " " + Visibility;
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>The elements named in this element's XAML, in document order.</summary>
        public Dictionary<string, object> Names { get; } = new Dictionary<string, object>();
        public event EventHandler<RoutedEventArgs> Loaded;
        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    public class Application
    {
        public Application() { Current = this; }
        public static Application Current { get; private set; }
        public Interop.SilverlightHost Host { get; } = new Interop.SilverlightHost();
        public UIElement RootVisual { get; set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>Builds the component from the XAML its assembly embeds ("/Assembly;component/File.xaml").</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Xaml.Build(component, Xaml.Read(Assembly.Load(parts[0]), parts[1]), component);
        }

        internal bool OnUnhandledException(Exception ex)
        {
            var e = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }

    /// <summary>
    /// In this stub EnableFrameRateCounter is only stored and shows nothing, unlike Silverlight,
    /// where true overlays frame-rate counters on the screen.
    /// </summary>
    public class Settings { public bool EnableFrameRateCounter { get; set; } }
}

namespace System.Windows.Controls
{
    public class StackPanel : FrameworkElement { }

    public class Canvas : FrameworkElement { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public override string ToString() => base.ToString() + " \"" + Text + "\"";
    }

    public class TextChangedEventArgs : RoutedEventArgs { }

    public class TextBox : FrameworkElement
    {
        private string text = "";
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public int SelectionStart { get; set; }
        public string Text
        {
            get => text;
            set { if (text != value) { text = value; TextChanged?.Invoke(this, new TextChangedEventArgs()); } }
        }
        public override string ToString() => base.ToString() + " \"" + Text + "\"";
    }

    public class ButtonBase : FrameworkElement
    {
        public object Content { get; set; }
        public event EventHandler<RoutedEventArgs> Click;
        /// <summary>What a finger on the element does.</summary>
        public virtual void Tap() => Click?.Invoke(this, new RoutedEventArgs());
        public override string ToString() => base.ToString() + " \"" + Content + "\"";
    }

    public class Button : ButtonBase { }

    public class CheckBox : ButtonBase
    {
        public bool? IsChecked { get; set; } = false;
        public override void Tap() { IsChecked = !IsChecked; base.Tap(); }
        public override string ToString() => base.ToString() + (IsChecked == true ? " checked" : " unchecked");
    }

    public class ListBox : FrameworkElement
    {
        private IEnumerable itemsSource;
        public IEnumerable ItemsSource { get => itemsSource; set { itemsSource = value; SelectedIndex = -1; } }
        public int SelectedIndex { get; set; } = -1;
        public override string ToString() => base.ToString() + " [" + string.Join(", ", (ItemsSource ?? new object[0]).Cast<object>()) + "] selected " + SelectedIndex;
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>Begin and Stop only mark the storyboard running; nothing is drawn.</summary>
    public class Storyboard
    {
        public bool IsRunning { get; private set; }
        public void Begin() => IsRunning = true;
        public void Stop() => IsRunning = false;
        public override string ToString() => "Storyboard " + (IsRunning ? "running" : "stopped");
    }
}

namespace System.Windows.Navigation
{
    /// <summary>
    /// Carries no data in this stub, unlike Silverlight's NavigationEventArgs, which gives the Uri
    /// and Content of the page navigated to.
    /// </summary>
    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs { }

    public class FragmentNavigationEventArgs : EventArgs { }

    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) { this.frame = frame; }
        public bool Navigate(Uri source) => frame.Navigate(source);
    }
}
