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
            // TokenViewModel.GoToText hands the token over as the navigation parameter.
            DataContext = new TextViewModel(Frame) { Token = e.Parameter as string };
        }
    }
}
