// What a XAML build generates from App.xaml: InitializeComponent.
namespace mySozluk
{
    public partial class App : System.Windows.Application
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/mySozluk;component/App.xaml", System.UriKind.Relative));
        }
    }
}
