// What a XAML build generates from Settings.xaml: the named elements and InitializeComponent.
namespace mySozluk
{
    public partial class Page1 : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Media.Animation.Storyboard myWait;
        internal System.Windows.Controls.TextBlock PageTitle;
        internal System.Windows.Controls.Canvas myCanvas;
        internal System.Windows.Controls.StackPanel myProg;
        internal System.Windows.Controls.TextBlock DisplayBlock;
        internal System.Windows.Controls.ListBox listBox1;
        internal System.Windows.Controls.Button button1;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/mySozluk;component/Settings.xaml", System.UriKind.Relative));
        }
    }
}
