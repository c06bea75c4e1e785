/*
 * Calls one configurable endpoint with GET query strings through a shared HttpClient. GetToken
 * fetches a token, and Send passes it with text to the set action. Any exception is logged to
 * debug output and becomes an empty string or false.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Diagnostics;

namespace mvvm.Code
{
    public class ApiService
    {
        private const string BASE_URL = "http://service.example/muni/api.php";
        /// <summary>
        /// Read on each access, so a set MUNI_API_URL replaces the default.
        /// </summary>
        private static string Url => Environment.GetEnvironmentVariable("MUNI_API_URL") ?? BASE_URL;
        private HttpClient _client = new HttpClient();

        public async Task<string> GetToken()
        {
            try
            {
                return await _client.GetStringAsync(Url + "?action=token");
            }
            catch
            {
                Debug.WriteLine("cannot retrieve");
                return "";
            }
        }

        public async Task<bool> Send(string token, string text)
        {
            try
            {
                var response = await _client.GetStringAsync(Url + string.Format("?action=set&token={0}&text={1}", Uri.EscapeDataString(token ?? ""), Uri.EscapeDataString(text ?? "")));
                // Only an exact response body of true counts as success.
                return response == "true";
            }
            catch
            {
                Debug.WriteLine("cannot retrieve");
                return false;
            }
        }
    }
}
