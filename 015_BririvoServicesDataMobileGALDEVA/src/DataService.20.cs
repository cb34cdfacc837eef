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
using Bririvo.Site.Api.Abstractions.Data.Drugs;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Implementation;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Implementation.SearchParameters;
namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService : IDataService
    {
        public partial class VideosImpl : IVideos
        {
            /// <summary>
            /// Each list fetch is cached for three hours, so a repeat call with the same id, skip
            /// and take within that window can return stored data; pass refresh true to force a
            /// reload. Paging is by offset: the defaults return the first 20 items, and the next
            /// page is skip 20, take 20.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.Result>> GetVideosByTherapy(int therapyId, int skip = 0, int take = 20, bool refresh = false)
            {
                // No token header and no ETag are sent, so the request carries nothing tied to the
                // visitor.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.ClientRequest() { TherapyId = therapyId, Skip = skip, Take = take },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }
            /// <summary>
            /// Same paging and three-hour caching as the therapy list, keyed by category id;
            /// refresh maps to isReload.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByCategory.Result>> GetVideosByCategory(int categoryId, int skip = 0, int take = 20, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByCategory.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByCategory.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideosByCategory.ClientRequest() { CategoryId = categoryId, Skip = skip, Take = take },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }
            /// <summary>
            /// Same paging and three-hour caching, keyed by department id.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.Result>> GetVideosByDepartment(int departmentId, int skip = 0, int take = 20, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.ClientRequest() { DepartmentId = departmentId, Skip = skip, Take = take },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }
            /// <summary>
            /// Same paging and three-hour caching, keyed by diagnostic id.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.Result>> GetVideosByDiagnostic(int diagnosticId, int skip = 0, int take = 20, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.ClientRequest() { DiagnosticId = diagnosticId, Skip = skip, Take = take },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }
            /// <summary>
            /// Same paging and three-hour caching, keyed by operation id.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByOperation.Result>> GetVideosByOperation(int operationId, int skip = 0, int take = 20, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByOperation.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByOperation.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideosByOperation.ClientRequest() { OperationId = operationId, Skip = skip, Take = take },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }
            /// <summary>
            /// Same paging and three-hour caching, keyed by employee id.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.Result>> GetVideosByEmployee(int employeeId, int skip = 0, int take = 20, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.ClientRequest() { EmployeeId = employeeId, Skip = skip, Take = take },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }
            /// <summary>
            /// Unfiltered list with the same offset paging; with skip 40 and take 20 it asks for
            /// items 41 to 60.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideos.Result>> GetVideos(int skip = 0, int take = 20, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideos.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideos.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideos.ClientRequest() { Skip = skip, Take = take },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }

            /// <summary>
            /// Details for one video are cached for three hours like the lists; refresh true
            /// reloads them.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideoDetails.Result>> GetVideoDetails(int videoId, bool refresh = false)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideoDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideoDetails.Result>>(
                    new Site.Api.Abstractions.Data.Videos.GetVideoDetails.ClientRequest() { VideoId = videoId },
                    TimeSpan.FromHours(3),
                    addTokenHeader: false,
                    isReload: refresh,
                    sendEtag: false).ConfigureAwait(false);
            }
        }
        public partial class VisitorsImpl : IVisitors
        {
            /// <summary>
            /// The owning DataService, fixed at construction; every call in this class goes through
            /// it.
            /// </summary>
            DataService _dataService { get; }
            public VisitorsImpl(DataService dataService)
            {
                _dataService = dataService;
            }
            /// <summary>
            /// These calls use the GetDataAsync overload that takes the request and a single true
            /// flag, not the lifetime, token and ETag arguments the video calls pass.
            /// </summary>
            public async Task<MethodResult<Bririvo.Services.Visitors.Abstractions.Visitor>> GetVisitor()
            {
                // The request carries no fields, so the result depends on what the shared
                // DataService adds to the call.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.GetVisitor.ClientRequest, MethodResult<Bririvo.Services.Visitors.Abstractions.Visitor>>(new Site.Api.Abstractions.Data.Visitors.GetVisitor.ClientRequest(), true).ConfigureAwait(false);
            }
            /// <summary>
            /// Answers as a MethodResult whose bool value says whether an email code can be sent
            /// for this address.
            /// </summary>
            public async Task<MethodResult<bool>> IsActiveEmailCodeAvailableAsync(System.Net.Mail.MailAddress email)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.IsActiveEmailCodeAvailableAsync.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.IsActiveEmailCodeAvailableAsync.ClientRequest() { Email = email }, true).ConfigureAwait(false);
            }
            /// <summary>
            /// Phone counterpart of the email check, taking a PhoneNumber instead of a MailAddress.
            /// </summary>
            public async Task<MethodResult<bool>> IsActivePhoneCodeAvailableAsync(PhoneNumber phone)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.IsActivePhoneCodeAvailableAsync.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.IsActivePhoneCodeAvailableAsync.ClientRequest() { Phone = phone }, true).ConfigureAwait(false);
            }
            /// <summary>
            /// The code is sent as an int along with the address; the bool in the result carries
            /// the server's answer on the confirmation.
            /// </summary>
            public async Task<MethodResult<bool>> ConfirmEmail(System.Net.Mail.MailAddress email, int code)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.ConfirmEmail.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.ConfirmEmail.ClientRequest() { Email = email, Code = code }, true).ConfigureAwait(false);
            }
            /// <summary>
            /// Phone counterpart of ConfirmEmail, sending the phone and the int code in one
            /// request.
            /// </summary>
            public async Task<MethodResult<bool>> ConfirmPhone(PhoneNumber phone, int code)
            {
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.ConfirmPhone.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.ConfirmPhone.ClientRequest() { Phone = phone, Code = code }, true).ConfigureAwait(false);
            }
        }
    }
}
