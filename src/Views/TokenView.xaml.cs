/*
 * Gives the token page a new TokenViewModel with its Frame on each navigation to it, so nothing
 * shown earlier on this page carries over.
 */
using mvvm.ViewModels;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace mvvm.Views
{
    public sealed partial class TokenView : Page
    {
        public TokenView()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            DataContext = new TokenViewModel(Frame);
        }
    }
}
