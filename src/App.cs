/*
 * Starts the app: Main gives the host a factory for App, and OnLaunched puts a new Frame in the
 * window, opens TokenView in it and activates the window.
 */
using mvvm.Views;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace mvvm
{
    public class App : Application
    {
        public static void Main()
        {
            Application.Start(p => new App());
        }

        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            var rootFrame = new Frame();
            Window.Current.Content = rootFrame;
            rootFrame.Navigate(typeof(TokenView), null);
            Window.Current.Activate();
        }
    }
}
