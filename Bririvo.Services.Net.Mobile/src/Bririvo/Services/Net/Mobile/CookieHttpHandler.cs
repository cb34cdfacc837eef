/*
 * Wraps an inner handler, a new HttpClientHandler when none is passed, and runs a request hook
 * before and a response hook after every send, on both the synchronous and asynchronous paths. The
 * request hook returns early when the request has no URI or sending is turned off. The response
 * hook returns early for non-success status codes. Both hooks see the same request URI, and the
 * response keeps flowing back to the caller unchanged.
 */
namespace Bririvo.Services.Net.Mobile;

internal sealed class CookieHttpHandler : DelegatingHandler
{
    private readonly bool _sendCookies;
    private readonly bool _receiveCookies;
    private readonly bool _allowAuthCookies;
    private readonly Func<bool, string> _isAuthCookie;
    private readonly string _authStorageKey;

    public CookieHttpHandler(bool sendCookies, bool receiveCookies,
        bool allowAuthCookies, Func<bool, string> isAuthCookie, string authStorageKey, HttpMessageHandler? innerHandler = null)
    {
        _sendCookies = sendCookies;
        _receiveCookies = receiveCookies;
        _allowAuthCookies = allowAuthCookies;
        _isAuthCookie = isAuthCookie;
        _authStorageKey = authStorageKey;
        // Setting InnerHandler here means the handler can be used on its own without a pipeline
        // builder assigning one later.
        InnerHandler = innerHandler ?? new HttpClientHandler();
    }

    protected override HttpResponseMessage Send(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        HandleRequest(request);

        // The request hook runs first so anything it adds to the request is in place before the
        // inner handler sends it.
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

    private void HandleRequest(HttpRequestMessage request)
    {
        if (request.RequestUri == null)
            return;
        if (!_sendCookies)
            return;
    }


    private void HandleResponse(HttpResponseMessage response, Uri? uri)
    {
        if (!response.IsSuccessStatusCode)
            return;
    }
}
