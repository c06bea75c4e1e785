// A plain stand-in for UWP's XAML framework, which runs only on Windows: just the members that the app
// calls, and a host that reads the user's taps from standard input and shows the window as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Windows.ApplicationModel.Activation
{
    public class LaunchActivatedEventArgs
    {
    }
}

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public class NavigationEventArgs
    {
        public object Parameter { get; internal set; }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Page
    {
        public Frame Frame { get; internal set; }
        public object DataContext { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected void InitializeComponent()
        {
        }
    }

    public class Frame
    {
        private readonly Stack<(Type, object)> _history = new Stack<(Type, object)>();
        public object Content { get; private set; }

        public void Navigate(Type sourcePageType, object parameter)
        {
            _history.Push((sourcePageType, parameter));
            Show();
        }

        // As UWP does by default: the page before, as a new instance given its parameter again.
        public void GoBack()
        {
            _history.Pop();
            Show();
        }

        private void Show()
        {
            var (type, parameter) = _history.Peek();
            var page = (Page)Activator.CreateInstance(type);
            page.Frame = this;
            Content = page;
            page.OnNavigatedTo(new NavigationEventArgs { Parameter = parameter });
        }
    }
}

namespace Windows.UI.Xaml
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class Window
    {
        public static Window Current { get; } = new Window();
        public object Content { get; set; }
        internal Page Page => (Page)((Frame)Content).Content;

        // Shows the page as text: its type, then each property of its view model.
        public void Activate()
        {
            Console.WriteLine(Page.GetType().Name);
            object model = Page.DataContext;
            foreach (var property in model.GetType().GetProperties())
            {
                object value = property.GetValue(model);
                if (value is ICommand command) value = command.CanExecute(null) ? "enabled" : "disabled";
                Console.WriteLine($"  {property.Name}: {value}");
            }
        }
    }

    public class Application
    {
        private static Application _current;

        public Application()
        {
            _current = this;
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        // The host: starts the app, then takes a tap a line until standard input ends.
        public static void Start(Action<object> callback)
        {
            var context = new UiContext();
            SynchronizationContext.SetSynchronizationContext(context);
            callback(null);
            context.Run(() => _current.OnLaunched(new LaunchActivatedEventArgs()));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                context.Run(() => Tap(line));
                Window.Current.Activate();
            }
        }

        // "Name" executes the command Name if it may; "Name=value" types into the text Name.
        private static void Tap(string line)
        {
            object model = Window.Current.Page.DataContext;
            string[] parts = line.Split('=', 2);
            var property = model.GetType().GetProperty(parts[0]);
            if (parts.Length == 2 && property?.GetSetMethod() != null)
            {
                property.SetValue(model, parts[1]);
            }
            else if (parts.Length == 1 && property?.GetValue(model) is ICommand command)
            {
                if (command.CanExecute(null)) command.Execute(null);
            }
            else
            {
                Console.WriteLine($"There is no {parts[0]} on this page.");
            }
        }
    }

    // Runs posted work on the host's thread, as UWP's UI thread does, until none is left or running.
    internal class UiContext : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private int _operations;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref _operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        public void Run(Action action)
        {
            action();
            while (Volatile.Read(ref _operations) > 0 || _queue.Count > 0)
            {
                _queue.Take()();
            }
        }
    }
}
