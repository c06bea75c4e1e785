/*
 * Holds the text and token of a send page and exposes SendAction for it. Send disables the
 * command, awaits ApiService.Send with the token and text, and then re-enables the command. It
 * navigates back through the frame only when the call reports success.
 */
using mvvm.Code;
using mvvm.Views;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Windows.UI.Xaml.Controls;

namespace mvvm.ViewModels
{
    public class TextViewModel : INotifyPropertyChanged
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _text;
        public string Text
        {
            get => _text;
            set
            {
                // An unchanged value returns early, so no PropertyChanged event is raised for it.
                if (string.Equals(_text, value)) return;
                _text = value;
                NotifyOfPropertyChange(nameof(Text));
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _token;
        public SimpleActionCommand SendAction { get; }
        public string Token
        {
            get => _token;
            set
            {
                if (string.Equals(_token, value)) return;
                _token = value;
                NotifyOfPropertyChange(nameof(Token));
            }
        }

        private Frame _frame;
        private readonly ApiService _api = new ApiService();
        public TextViewModel(Frame frame)
        {
            _frame = frame;
            // Sending is enabled from the start, whatever the text or token, and off while a text is sent.
            SendAction = new SimpleActionCommand(Send)
            {
                CanAction = true
            };
        }

        private async void Send()
        {
            // Disabling the command before the await keeps another click from starting a second
            // send while this one is in progress.
            SendAction.CanAction = false;
            bool result = await _api.Send(Token, Text);
            // This runs whether or not the send succeeded, so a failed send can be tried again.
            SendAction.CanAction = true;
            if (result)
            {
                // Returns to the previous page in the frame's back stack.
                _frame.GoBack();
            }
        }
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name, and does nothing when no handler is attached.
        /// </summary>
        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
