using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Peak.Tests.Web
{
    /// <summary>
    /// A browser-like client of the running site (PEAK_URL): it keeps cookies and follows redirects.
    /// </summary>
    public class SiteClient
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("PEAK_URL") ?? "http://127.0.0.1:8090";

        private readonly HttpClient _http;

        public SiteClient()
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer() };
            _http = new HttpClient(handler) { BaseAddress = new Uri(BaseUrl) };
        }

        /// <summary>The path of the page the last request landed on.</summary>
        public string Path { get; private set; }

        /// <summary>The HTML of that page.</summary>
        public string Html { get; private set; }

        /// <summary>That HTML as sent, before its entities are decoded.</summary>
        public string Source { get; private set; }

        public SiteClient Get(string path)
        {
            return Read(_http.GetAsync(path).Result);
        }

        /// <summary>Posts a form given as name, value, name, value...</summary>
        public SiteClient Post(string path, params string[] form)
        {
            var fields = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < form.Length; i += 2)
            {
                fields.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            }
            return Read(_http.PostAsync(path, new FormUrlEncodedContent(fields)).Result);
        }

        private SiteClient Read(HttpResponseMessage response)
        {
            Path = response.RequestMessage.RequestUri.AbsolutePath;
            Source = response.Content.ReadAsStringAsync().Result;
            Html = WebUtility.HtmlDecode(Source);
            return this;
        }

        public static SiteClient SignedIn(string userName = "Admin", string password = "password")
        {
            var client = new SiteClient();
            client.Post("/Account/Login", "UserName", userName, "Password", password);
            return client;
        }

        /// <summary>A new account with a name no other test uses; it is signed in.</summary>
        public static SiteClient NewAccount(out string userName)
        {
            userName = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var client = new SiteClient();
            client.Post("/Account/CreateAccount", "UserName", userName, "Email", userName + "@example.org",
                "Password", "secret", "ReEnteredPassword", "secret");
            return client;
        }

        /// <summary>The text of the first element of the page with the given class.</summary>
        public string Field(string className)
        {
            return Regex.Match(Html, "class=\"" + className + "\">([^<]*)<").Groups[1].Value;
        }

        /// <summary>The first id that a link of the page passes as the named argument.</summary>
        public int FirstId(string argument, string nearText = null)
        {
            var html = nearText == null ? Html : Html.Substring(Html.IndexOf(nearText, StringComparison.Ordinal));
            return int.Parse(Regex.Match(html, argument + "=([0-9]+)").Groups[1].Value);
        }
    }
}
