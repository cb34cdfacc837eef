/*
 * HTTP handlers that choose whether cookies, and separately the auth cookies picked by
 * isAuthCookie, are sent and received.
 */
using System;
using System.Net.Http;

namespace Bririvo.Services.Net.Mobile.Abstractions;

public interface INetService
{
    HttpMessageHandler GetHttpMessageHandler(bool sendCookies, bool receiveCookies);

    HttpMessageHandler GetHttpMessageHandler(bool sendCookies, bool receiveCookies,
        bool sendAuthCookies, bool receiveAuthCookies, Func<string, bool> isAuthCookie);

    void ClearCookies();
}
