/*
 * Checks the converter and the whole flow through the service. Each ServiceTests instance starts a
 * Service on a free local port and points MUNI_API_URL at it. Run then feeds taps to the console
 * host and returns all it printed.
 */
using MuniApi;
using mvvm.ViewModels;
using mvvm.Views;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace mvvm.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void OnlyNonEmptyTextShows()
        {
            var converter = new StringEmptyOrNullConverter();
            // Only a non-empty string is Visible. Null, "" and a non-string such as 42 are all
            // Collapsed.
            Assert.Equal(Visibility.Visible, converter.Convert("token", typeof(Visibility), null, ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert(null, typeof(Visibility), null, ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert("", typeof(Visibility), null, ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert(42, typeof(Visibility), null, ""));
        }
    }

    // Every test that sets MUNI_API_URL stays in this class, so that none runs beside another.
    public class ServiceTests
    {
        private readonly Service _service;

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own Service on its own
        /// port.
        /// </summary>
        public ServiceTests()
        {
            int port = FreePort();
            _service = new Service($"http://127.0.0.1:{port}/muni/");
            // The thread is marked background so that the process can still end, since Run loops
            // on GetContext forever.
            new Thread(_service.Run) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("MUNI_API_URL", $"http://127.0.0.1:{port}/muni/api.php");
        }

        [Fact]
        public void TokenThenTextReachTheService()
        {
            // Tap splits at the first '=' only, so the typed text is "a & b = c", and its & and =
            // have to reach the service unchanged.
            string shown = Run(() => new App(), "RequestToken\nContinue\nText=a & b = c\nSendAction\n");
            // Single throws unless exactly one token was handed out.
            var (token, text) = _service.Texts.Single();
            Assert.Equal("a & b = c", text);
            Assert.Contains($"TokenView\n  Token: {token}\n  RequestToken: disabled\n  Continue: enabled\n", shown);
            // The last page printed is a token page again, with an empty token and RequestToken
            // enabled.
            Assert.EndsWith("TokenView\n  Token: \n  RequestToken: enabled\n  Continue: disabled\n", shown);
        }

        [Fact]
        public void UnknownTokenIsRefused()
        {
            // "unknown" was never handed out, so Answer returns "false" and stores nothing.
            string shown = Run(() => new UnknownTokenApp(), "Text=hello\nSendAction\n");
            Assert.EndsWith("TextView\n  Text: hello\n  SendAction: enabled\n  Token: unknown\n", shown);
            Assert.Empty(_service.Texts);
        }

        [Fact]
        public void FailedTokenRequestKeepsContinueDisabled()
        {
            // The probed port is freed again, so nothing listens there and the token request
            // fails.
            Environment.SetEnvironmentVariable("MUNI_API_URL", $"http://127.0.0.1:{FreePort()}/muni/api.php");
            Assert.EndsWith("RequestToken: enabled\n  Continue: disabled\n", Run(() => new App(), "RequestToken\n"));
        }

        /// <summary>
        /// Start returns once the StringReader runs out of lines, which lets Join finish.
        /// </summary>
        private static string Run(Func<Application> app, string taps)
        {
            var shown = new StringWriter();
            Console.SetIn(new StringReader(taps));
            Console.SetOut(shown);
            // The host sets its own SynchronizationContext, so it gets a thread of its own.
            var host = new Thread(() => Application.Start(p => app()));
            host.Start();
            host.Join();
            return shown.ToString();
        }

        private static int FreePort()
        {
            // Port 0 makes the system pick a free port, which is read back and then released for
            // the caller.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private class UnknownTokenApp : Application
        {
            /// <summary>
            /// Without a call to Window.Current.Activate, the host prints the page only after each
            /// tap.
            /// </summary>
            protected override void OnLaunched(LaunchActivatedEventArgs args)
            {
                var frame = new Frame();
                Window.Current.Content = frame;
                frame.Navigate(typeof(TextView), "unknown");
            }
        }
    }
}
