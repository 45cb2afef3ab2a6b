// What a XAML build generates from MainPage.xaml: the named elements and InitializeComponent.
namespace mySozluk
{
    public partial class MainPage : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Media.Animation.Storyboard myWait;
        internal System.Windows.Media.Animation.Storyboard animFrom;
        internal System.Windows.Media.Animation.Storyboard animTo;
        internal System.Windows.Media.Animation.Storyboard animtx;
        internal System.Windows.Controls.Canvas myCanvas;
        internal System.Windows.Controls.StackPanel myProg;
        internal System.Windows.Controls.Button ayar;
        internal System.Windows.Controls.ListBox lgFrom;
        internal System.Windows.Controls.CheckBox Detect;
        internal System.Windows.Controls.ListBox lgTo;
        internal System.Windows.Controls.TextBox txfrom;
        internal System.Windows.Controls.Button trans;
        internal System.Windows.Controls.TextBlock txto;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/mySozluk;component/MainPage.xaml", System.UriKind.Relative));
        }
    }
}
