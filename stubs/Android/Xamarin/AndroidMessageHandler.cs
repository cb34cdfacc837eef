// Stands in for Xamarin.Android.Net.AndroidMessageHandler of Mono.Android: the HTTP handler on the platform's
// network stack, here an HttpClientHandler. As on Android, the certificate's host name is judged by the
// IHostnameVerifier that GetSSLHostnameVerifier gives, and the rest of the certificate check by
// ServerCertificateCustomValidationCallback.
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Javax.Net.Ssl;

namespace Xamarin.Android.Net;

public class AndroidMessageHandler : HttpClientHandler
{
    private Func<HttpRequestMessage, X509Certificate2?, X509Chain?, SslPolicyErrors, bool>? _serverCertificateCustomValidationCallback;

    public AndroidMessageHandler()
    {
        base.ServerCertificateCustomValidationCallback = ValidateServerCertificate;
    }

    public new Func<HttpRequestMessage, X509Certificate2?, X509Chain?, SslPolicyErrors, bool>? ServerCertificateCustomValidationCallback
    {
        get => _serverCertificateCustomValidationCallback;
        set => _serverCertificateCustomValidationCallback = value;
    }

    protected virtual IHostnameVerifier? GetSSLHostnameVerifier(HttpsURLConnection connection)
        => HttpsURLConnection.DefaultHostnameVerifier;

    private bool ValidateServerCertificate(HttpRequestMessage request, X509Certificate2? certificate, X509Chain? chain, SslPolicyErrors errors)
    {
        if (certificate != null && (errors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0)
        {
            var verifier = GetSSLHostnameVerifier(new HttpsURLConnection());
            if (verifier != null && verifier.Verify(request.RequestUri?.Host, new SSLSession(certificate)))
                errors &= ~SslPolicyErrors.RemoteCertificateNameMismatch;
        }

        return _serverCertificateCustomValidationCallback?.Invoke(request, certificate, chain, errors)
            ?? errors == SslPolicyErrors.None;
    }
}
