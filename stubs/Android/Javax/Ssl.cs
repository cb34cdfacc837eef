// Stands in for Javax.Net.Ssl (IHostnameVerifier, ISSLSession, HttpsURLConnection.DefaultHostnameVerifier) and
// Java.Security.IPrincipal of Mono.Android: the host name check of an HTTPS connection, made on the server's
// certificate.
using System.Security.Cryptography.X509Certificates;

namespace Java.Security
{
    public interface IPrincipal
    {
        string? Name { get; }
    }
}

namespace Javax.Net.Ssl
{
    public interface IHostnameVerifier
    {
        bool Verify(string? hostname, ISSLSession? session);
    }

    public interface ISSLSession
    {
        Java.Security.IPrincipal? PeerPrincipal { get; }
    }

    public class HttpsURLConnection : Java.Lang.Object
    {
        internal HttpsURLConnection()
        {
        }

        /// <summary>
        /// The system's check: the certificate must be issued for the host name.
        /// </summary>
        public static IHostnameVerifier? DefaultHostnameVerifier { get; set; } = new CertificateHostnameVerifier();

        private sealed class CertificateHostnameVerifier : Java.Lang.Object, IHostnameVerifier
        {
            public bool Verify(string? hostname, ISSLSession? session)
                => hostname != null && session is SSLSession s && s.Certificate.MatchesHostname(hostname);
        }
    }

    /// <summary>
    /// The session of one TLS handshake; its peer is the subject of the server's certificate.
    /// </summary>
    internal sealed class SSLSession : Java.Lang.Object, ISSLSession
    {
        public SSLSession(X509Certificate2 certificate) => Certificate = certificate;

        public X509Certificate2 Certificate { get; }

        public Java.Security.IPrincipal? PeerPrincipal => new Principal(Certificate.Subject);

        private sealed record Principal(string? Name) : Java.Security.IPrincipal;
    }
}
