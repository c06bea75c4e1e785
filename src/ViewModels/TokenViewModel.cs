/*
 * Drives a token page. RequestToken fetches a token from ApiService and assigns it to Token.
 * Setting Token runs OnTokenChanged, which switches the two commands so that exactly one of them
 * is enabled. Continue navigates the frame to TextView with the token as the navigation parameter.
 */
using mvvm.Code;
using mvvm.Views;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Http;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace mvvm.ViewModels
{
    public class TokenViewModel : INotifyPropertyChanged
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _token;

        public string Token
        {
            get => _token;
            // The setter is private, so Token changes only through RetrieveToken.
            private set
            {
                if (string.Equals(_token, value)) return;
                _token = value;
                // The command states are updated before listeners are told that Token changed.
                OnTokenChanged();
                NotifyOfPropertyChange(nameof(Token));
            }
        }
        public SimpleActionCommand RequestToken { get; }
        public SimpleActionCommand Continue { get; }
        private readonly ApiService _apiService = new ApiService();
        private Frame _frame;
        public TokenViewModel(Frame frame)
        {
            _frame = frame;
            RequestToken = new SimpleActionCommand(RetrieveToken);
            RequestToken.CanAction = true;
            // CanAction is not set here, so Continue stays disabled until a non-empty token
            // arrives.
            Continue = new SimpleActionCommand(GoToText);
        }
        public void OnTokenChanged()
        {
            // An empty string, as a failed request gives, is no token: RequestToken stays enabled
            // and Continue disabled.
            RequestToken.CanAction = string.IsNullOrEmpty(Token);
            Continue.CanAction = !string.IsNullOrEmpty(Token);
        }
        private void GoToText()
        {
           // The token is passed as the navigation parameter for TextView.
           _frame.Navigate(typeof(TextView), Token);
        }

        private async void RetrieveToken()
        {
            // A token equal to the current one triggers no update, because the setter returns
            // early.
            Token = await _apiService.GetToken();
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
