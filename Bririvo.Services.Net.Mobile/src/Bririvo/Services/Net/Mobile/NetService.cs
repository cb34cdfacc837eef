/*
 * Supplies Android HTTP handlers that connect HttpClient traffic to the process-wide WebKit cookie
 * store, and clears that store. Before each send, the cookies stored for the request's scheme and
 * host are copied into a "cookie" header. After each successful response, the Set-Cookie values
 * are written back under the same root URL and flushed. General flags control sending and
 * receiving. A caller predicate marks cookies as auth cookies, and separate flags control whether
 * those are sent or received. TLS and hostname checks accept the normal platform result, and also
 * a certificate issued by "CN=localhost" when the host is 10.0.2.2.
 */
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Bririvo.Common.Extensions;
using Bririvo.Services.Net.Mobile.Abstractions;
using Xamarin.Android.Net;

namespace Bririvo.Services.Net.Mobile;

public class NetService : INetService
{
    public HttpMessageHandler GetHttpMessageHandler(bool sendCookies, bool receiveCookies)
    {
        // The auth flags copy the general flags, and the predicate says false for every name, so
        // only the general flags decide what is sent and received.
        return GetHttpMessageHandler(sendCookies, receiveCookies,
            sendCookies, receiveCookies,
            new Func<string, bool>((string name) =>
            {
                return false;
            }));
    }

    public HttpMessageHandler GetHttpMessageHandler(bool sendCookies, bool receiveCookies,
        bool sendAuthCookies, bool receiveAuthCookies, Func<string, bool> isAuthCookie)
    {
        // Each call builds a new handler, but all of them read the same WebKit store and share one
        // static lock.
        return new AppHttpHandler(sendCookies, receiveCookies, sendAuthCookies, receiveAuthCookies, isAuthCookie);
    }

    public void ClearCookies()
    {
        // A null callback removes everything without waiting for a result; Flush then writes the
        // emptied store to persistent storage.
        Android.Webkit.CookieManager.Instance!.RemoveAllCookies(null);
        Android.Webkit.CookieManager.Instance!.Flush();
    }

    private class AppHttpHandler : AndroidMessageHandler
    {
        private readonly bool _sendCookies;
        private readonly bool _receiveCookies;
        private readonly bool _sendAuthCookies;
        private readonly bool _receiveAuthCookies;
        private readonly Func<string, bool> _isAuthCookie;
        
        public AppHttpHandler(bool sendCookies, bool receiveCookies, 
            bool sendAuthCookies, bool receiveAuthCookies, Func<string, bool> isAuthCookie)
        {
            _sendCookies = sendCookies;
            _receiveCookies = receiveCookies;
            _sendAuthCookies = sendAuthCookies;
            _receiveAuthCookies = receiveAuthCookies;
            _isAuthCookie = isAuthCookie;
            ServerCertificateCustomValidationCallback = CheckSSL;
        }

        private bool CheckSSL(HttpRequestMessage message, X509Certificate2? cert, X509Chain? chain, SslPolicyErrors errors)
        {
            var host = message.RequestUri?.Host;
            if (cert != null && host == "10.0.2.2" && cert!.Issuer.Equals("CN=localhost"))
                return true;
            return errors == SslPolicyErrors.None;
        }

        protected override Javax.Net.Ssl.IHostnameVerifier GetSSLHostnameVerifier(Javax.Net.Ssl.HttpsURLConnection connection)
        {
            return new HostnameVerifier();
        }

        protected override HttpResponseMessage Send(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HandleRequest(request);

            var response = base.Send(request, cancellationToken);

            HandleResponse(response, request.RequestUri);

            return response;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HandleRequest(request);

            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

            HandleResponse(response, request.RequestUri);

            return response;
        }

        /// <summary>
        /// Trace for a store string "a=1; b=2": splitting on spaces gives "a=1;" and "b=2", the
        /// trailing ';' is trimmed, and the header becomes "a=1; b=2; ".
        /// </summary>
        private void HandleRequest(HttpRequestMessage request)
        {
            if (request.RequestUri == null)
                return;
            if (Android.Webkit.CookieManager.Instance == null)
                return;
            if (!_sendCookies) return;
            
            var cookies = new Dictionary<string, string>();
            // The static lock is shared by all handler instances. An empty store string returns
            // from inside the lock, and no header is added.
            lock (_lock)
            {
                var cookie = Android.Webkit.CookieManager.Instance.GetCookie(GetRootUrl(request.RequestUri));
                if (string.IsNullOrWhiteSpace(cookie))
                    return;
                foreach (var item in cookie.Split(' ').Where(o => o.Contains('=')))
                {
                    // RemoveEmptyEntries drops an empty value, so "a=" gives one part and is
                    // skipped. For "a=x=y" the whole "x=y" is kept as the value.
                    var arr = item.Split('=', 2, StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length < 2)
                        continue;
                    // Anything from the first ':' onward in the name part is cut off, so "x:a=1"
                    // is sent as "a=1".
                    arr[0] = arr[0].Contains(':') ? arr[0].Substring(0, arr[0].IndexOf(':')) : arr[0];
                    arr[1] = arr[1].EndsWith(';') ? arr[1].Substring(0, arr[1].Length - 1) : arr[1];
                    var name = arr[0];
                    var value = arr[1];
                    if (string.IsNullOrWhiteSpace(value))
                        continue;
                    // When auth cookies must not be sent, names the predicate matches are left out
                    // of the header.
                    if (!_sendAuthCookies && _isAuthCookie(name))
                        continue;
                    // If the same name appears twice in the store string, the first one is kept.
                    cookies.TryAdd(name, value);
                }
            }

            if (!cookies.Any())
                return;
            var headerValue = string.Empty;
            foreach (var pair in cookies)
                headerValue += pair.Key + "=" + pair.Value + "; ";
            
            request.Headers.Add("cookie", headerValue);
        }

        /// <summary>
        /// Nothing is stored when receiving is off, the status is not 2xx, or there is no cookie
        /// manager.
        /// </summary>
        private void HandleResponse(HttpResponseMessage response, Uri uri)
        {
            if (!_receiveCookies)
                return;
            if (!response.IsSuccessStatusCode)
                return;
            if (Android.Webkit.CookieManager.Instance == null)
                return;
            var cookies = new List<string>();
            foreach (var header in response.Headers)
            {
                if (header.Key.Equals("set-cookie", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var value in header.Value)
                    {
                        // The value parsed by GetCookie is used only for the null check and the
                        // auth-name test; the raw Set-Cookie string is what gets stored.
                        var cookie = uri.GetCookie(value);
                        if (cookie == null)
                            continue;
                        if (!_receiveAuthCookies && _isAuthCookie(cookie.Name))
                            continue;
                        cookies.Add(value);
                    }
                }
            }
            if (!cookies.Any())
                return;
            foreach (var cookie in cookies)
                Android.Webkit.CookieManager.Instance.SetCookie(GetRootUrl(uri), cookie);
            Android.Webkit.CookieManager.Instance.Flush();
        }
        
        private string GetRootUrl(Uri uri)
        {
            return uri.Scheme + "://" + uri.Host;
        }
        
        private static readonly object _lock = new object();
        
        private sealed class HostnameVerifier : Java.Lang.Object, Javax.Net.Ssl.IHostnameVerifier
        {
            public bool Verify(string? hostname, Javax.Net.Ssl.ISSLSession? session)
            {
                if (Javax.Net.Ssl.HttpsURLConnection.DefaultHostnameVerifier!.Verify(hostname, session))
                    return true;
                if (hostname == "10.0.2.2")
                    return session!.PeerPrincipal?.Name == "CN=localhost";
                return false;
            }
        }
    }
}
