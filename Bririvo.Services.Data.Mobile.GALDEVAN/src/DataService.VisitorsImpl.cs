/*
 * Exposes visitor operations (fetching the current visitor, checking for and confirming email or
 * phone codes) by packing each method's arguments into a request object and passing it to the
 * enclosing DataService's GetDataAsync. That call yields the typed MethodResult. VisitorsImpl
 * keeps no state beyond the DataService reference from its constructor, so all request handling is
 * shared with that service. Every method awaits with ConfigureAwait(false), so continuations do
 * not resume on the caller's synchronization context.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Web;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService : IDataService
    {
        public partial class VisitorsImpl : IVisitors
        {
            /// <summary>
            /// The owning service that every method in this class routes its request through.
            /// </summary>
            DataService _dataService { get; }
            public VisitorsImpl(DataService dataService)
            {
                // The argument is not checked, so a null service only fails, with a
                // NullReferenceException, when a method is first called.
                _dataService = dataService;
            }
            /// <summary>
            /// These calls use the GetDataAsync overload that takes the request and a single true
            /// flag (enableCookies), with no lifetime.
            /// </summary>
            public async Task<MethodResult<Bririvo.Services.Visitors.Abstractions.Visitor>> GetVisitor()
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.GetVisitor.ClientRequest, MethodResult<Bririvo.Services.Visitors.Abstractions.Visitor>>(new Site.Api.Abstractions.Data.Visitors.GetVisitor.ClientRequest(), true).ConfigureAwait(false);
            }
            public async Task<MethodResult<bool>> IsActiveEmailCodeAvailableAsync(System.Net.Mail.MailAddress email)
            {
                // The MailAddress is placed on the request unchanged, so any address formatting is
                // whatever the caller built.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.IsActiveEmailCodeAvailableAsync.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.IsActiveEmailCodeAvailableAsync.ClientRequest() { Email = email }, true).ConfigureAwait(false);
            }
            public async Task<MethodResult<bool>> IsActivePhoneCodeAvailableAsync(PhoneNumber phone)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.IsActivePhoneCodeAvailableAsync.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.IsActivePhoneCodeAvailableAsync.ClientRequest() { Phone = phone }, true).ConfigureAwait(false);
            }
            public async Task<MethodResult<bool>> ConfirmEmail(System.Net.Mail.MailAddress email, int code)
            {
                // The code travels as an int, so a code typed as 0421 is sent as 421 and callers
                // must parse it before calling.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.ConfirmEmail.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.ConfirmEmail.ClientRequest() { Email = email, Code = code }, true).ConfigureAwait(false);
            }
            public async Task<MethodResult<bool>> ConfirmPhone(PhoneNumber phone, int code)
            {
                // Mirrors ConfirmEmail with a PhoneNumber in place of the address.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.ConfirmPhone.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.ConfirmPhone.ClientRequest() { Phone = phone, Code = code }, true).ConfigureAwait(false);
            }
        }
    }
}
