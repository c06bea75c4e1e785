// A stand-in for the muni web service (api.php), which can't be had here, on an HttpListener.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Text;

namespace MuniApi
{
    public class Service
    {
        private readonly HttpListener _listener = new HttpListener();
        // Each token handed out, with the text kept under it.
        public ConcurrentDictionary<string, string> Texts { get; } = new ConcurrentDictionary<string, string>();

        public static void Main(string[] args)
        {
            new Service(args.Length > 0 ? args[0] : "http://127.0.0.1:8080/muni/").Run();
        }

        public Service(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
        }

        public void Run()
        {
            while (true)
            {
                var context = _listener.GetContext();
                var query = context.Request.QueryString;
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(Answer(query["action"], query["token"], query["text"])));
                context.Response.Close();
            }
        }

        private string Answer(string action, string token, string text)
        {
            if (action == "token")
            {
                token = Guid.NewGuid().ToString("N");
                Texts[token] = null;
                return token;
            }
            if (action != "set" || token == null || !Texts.ContainsKey(token)) return "false";
            Texts[token] = text;
            Console.WriteLine($"{token}: {text}");
            return "true";
        }
    }
}
