/*
 * Gives the text page, on each navigation to it, a new TextViewModel with its Frame and the
 * navigation parameter as Token, which is null when the parameter isn't a string.
 */
using mvvm.ViewModels;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace mvvm.Views
{
    public sealed partial class TextView : Page
    {
        public TextView()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            DataContext = new TextViewModel(Frame) { Token = e.Parameter as string };
        }
    }
}
