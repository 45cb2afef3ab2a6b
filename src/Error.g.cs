// What a XAML build generates from Error.xaml: the named elements and InitializeComponent.
namespace mySozluk
{
    public partial class Error : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Media.Animation.Storyboard Gitti;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/mySozluk;component/Error.xaml", System.UriKind.Relative));
        }
    }
}
