/*
 * Gives the mobile app one entry point to the site API: the constructor builds per-area objects
 * that each keep a back-reference to this service and turn typed method calls into
 * ClientRequestBase objects. The acquiring, appointment and article objects pass those requests to
 * one of two GetDataAsync overloads. The plain overload downloads and deserializes on every call.
 * The cached overload lets IDataCacheService keep the raw bytes under a key made from the endpoint
 * and the serialized request. Both end in DownloadBytesAsync, which sends a JSON POST body or
 * query parameters and turns any failure into a null result, a logged error and a messenger
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Acquiring.CreateDepositOrder;
using static Bririvo.Site.Api.Abstractions.Data.Acquiring.CreateOrder;
using static Bririvo.Site.Api.Abstractions.Data.Acquiring.GetBankOrderStatus;
using static Bririvo.Site.Api.Abstractions.Data.Acquiring.GetDemoPayOrders;
using static Bririvo.Site.Api.Abstractions.Data.Acquiring.GetIsReadyForPay;
using static Bririvo.Site.Api.Abstractions.Data.Acquiring.GetPayOrdersByPatient;
using static Bririvo.Site.Api.Abstractions.Data.Acquiring.GetPayOrdersByPayToken;
using static Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousAppointment;
using static Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousCheckUpAppointment;
using static Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousManualAppointment;
using static Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientAppointment;
using static Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientCheckUpAppointment;
using static Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientManualAppointment;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleCategories;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleDetails;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByCategory;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDisease;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByOperation;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Base;
using System.Net;
using Bririvo.Site.Api.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails;
using static Bririvo.Site.Api.Abstractions.Data.Departments.GetDepartmentSections;
using static Bririvo.Site.Api.Abstractions.Data.Departments.GetDepartments;
using static Bririvo.Site.Api.Abstractions.Data.Diagnostics.GetDiagnostics;
using static Bririvo.Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartment;
using static Bririvo.Site.Api.Abstractions.Data.Diseases.GetDiseases;
using static Bririvo.Site.Api.Abstractions.Data.Diseases.GetDiseasesByEmployee;
using static Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeDetails;
using static Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesByDepartment;
using static Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesByDepartmentSection;
using static Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesByOperation;
using static Bririvo.Site.Api.Abstractions.Data.Equipments.GetEquipments;
using static Bririvo.Site.Api.Abstractions.Data.Equipments.GetEquipmentsByDepartment;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperations;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByDepartment;
using static Bririvo.Site.Api.Abstractions.Data.Opinions.GetOpinionsByDepartment;
using static Bririvo.Site.Api.Abstractions.Data.Opinions.GetOpinionsByEmployee;
using static Bririvo.Site.Api.Abstractions.Data.Opinions.GetOpinionsByOperation;
using static Bririvo.Site.Api.Abstractions.Data.Opinions.GetOpinionsByTherapy;
using static Bririvo.Site.Api.Abstractions.Data.Settings.GetSettings;
using static Bririvo.Site.Api.Abstractions.Data.Therapies.GetTherapies;
using static Bririvo.Site.Api.Abstractions.Data.Videos.GetVideos;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{
    /// <summary>
    /// Options unwrapped once in the constructor. They supply the API base URL, the image base URL,
    /// the light and dark fallback image URLs, and the header name and value used when a request
    /// needs the API secret.
    /// </summary>
    private readonly DataServiceOptions _options;
    /// <summary>
    /// Stores raw response bytes by string key. Only the cached GetDataAsync overload and the two
    /// cache helpers use it, and all of them derive the key through GetCacheKey.
    /// </summary>
    private readonly IDataCacheService _dataCacheService;
    /// <summary>
    /// Supplies the HttpMessageHandler that each new HttpClient in GetApiHttpClient is built on, so
    /// cookie handling is decided there.
    /// </summary>
    private readonly INetService _netService;
    private readonly ILogger<DataService> _logger;

    /// <summary>
    /// The dependency fields are assigned first and the area objects are built afterwards, passing
    /// this. Each area object only stores the reference and reads nothing from it at construction
    /// time.
    /// </summary>
    public DataService(
        IOptions<DataServiceOptions> options,
        IDataCacheService dataCacheService,
        INetService netService,
        ILogger<DataService> logger)
    {
        _options = options.Value;
        _dataCacheService = dataCacheService;
        _netService = netService;
        _logger = logger;

        // One instance per area is created here and shared for the service's lifetime. Callers
        // reach the API through these properties rather than by building requests themselves.
        Acquiring = new AcquiringImpl(this);
        Appointments = new AppointmentsImpl(this);
        Articles = new ArticlesImpl(this);
        Auth = new AuthImpl(this);
        Centers = new CentersImpl(this);
        CheckUps = new CheckUpsImpl(this);
        Contents = new ContentsImpl(this);
        Departments = new DepartmentsImpl(this);
        Diagnostics = new DiagnosticsImpl(this);
        Diseases = new DiseasesImpl(this);
        Employees = new EmployeesImpl(this);
        Equipments = new EquipmentsImpl(this);
        Images = new ImagesImpl(this);
        Operations = new OperationsImpl(this);
        Opinions = new OpinionsImpl(this);
        Passes = new PassesImpl(this);
        Patients = new PatientsImpl(this);
        Prices = new PricesImpl(this);
        Push = new PushImpl(this);
        Settings = new SettingsImpl(this);
        Telegram = new TelegramImpl(this);
        Therapies = new TherapiesImpl(this);
        Users = new UsersImpl(this);
        Videos = new VideosImpl(this);
        Visitors = new VisitorsImpl(this);
    }

    #region Services

    /// <summary>
    /// Read-only facades set once in the constructor. They group the API calls by subject and never
    /// change after construction.
    /// </summary>
    public IAcquiring Acquiring { get; }
    public IAppointments Appointments { get; }
    public IArticles Articles { get; }
    public IAuth Auth { get; }
    public ICenters Centers { get; }
    public ICheckUps CheckUps { get; }
    public IContents Contents { get; }
    public IDepartments Departments { get; }
    public IDiagnostics Diagnostics { get; }
    public IDiseases Diseases { get; }
    public IEmployees Employees { get; }
    public IEquipments Equipments { get; }
    public IImages Images { get; }
    public IOperations Operations { get; }
    public IOpinions Opinions { get; }
    public IPasses Passes { get; }
    public IPatients Patients { get; }
    public IPrices Prices { get; }
    public IPush Push { get; }
    public ISettings Settings { get; }
    public ITelegram Telegram { get; }
    public ITherapies Therapies { get; }
    public IUsers Users { get; }
    public IVideos Videos { get; }
    public IVisitors Visitors { get; }

    #endregion

    #region Assets

    /// <summary>
    /// An absolute URL is returned unchanged. A relative one is joined to ImageBaseUrl by plain
    /// string concatenation, with no separator added, so ImageBaseUrl must end with one. For
    /// example, a base ending in "/" plus "img/1.png" yields that base followed by img/1.png.
    /// </summary>
    public Uri GetImageUrl(Uri url)
    {
        return url.IsAbsoluteUri
            ? url
            : new Uri($"{_options.ImageBaseUrl}{url}");
    }

    /// <summary>
    /// Selects one of two configured URLs by theme flag: true gives the dark fallback image and
    /// false gives the light one.
    /// </summary>
    public Uri GetFallbackImageUrl(bool isDarkTheme)
    {
        return isDarkTheme
            ? _options.FallbackImageUrlDark
            : _options.FallbackImageUrlLight;
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Uncached request path. It downloads the body, decodes it as UTF-8 and deserializes it into
    /// TResult. The result is null, despite the non-nullable return type, in three cases: the
    /// download failed, the body was empty, or the JSON could not be parsed. Only parse errors are
    /// logged here; network errors are logged inside DownloadBytesAsync.
    /// </summary>
    public async Task<TResult> GetDataAsync<TRequest, TResult>(TRequest request, bool enableCookies = false)
        where TRequest : ClientRequestBase
        where TResult : class, new()
    {
        TResult? r = null;

        var dataBytes = await DownloadBytesAsync(request, enableCookies).ConfigureAwait(false);
        // A null array means the download failed and has already been reported. An empty array is
        // skipped as well, so r stays null instead of being passed to the parser.
        if (dataBytes is not null && dataBytes.Any())
        {
            try
            {
                var json = Encoding.UTF8.GetString(dataBytes);
                r = JsonConvert.DeserializeObject<TResult>(json);
            }
            catch (Exception e)
            {
                // The serialized request is attached to the exception before logging, so the log
                // shows which call produced the unreadable response.
                e.Data.Add("Request", JsonConvert.SerializeObject(request));
                _logger.LogError(e, nameof(GetDataAsync));
            }
        }

        // The null-forgiving operator only silences the compiler. Callers must still check for
        // null, because r is null whenever the steps above did not produce an object.
        return r!;
    }

    /// <summary>
    /// Cached request path. The cache service decides, from the key, cacheDuration, isUserDependent
    /// and refresh, whether stored bytes are reused or the download delegate is called. The bytes
    /// it returns are decoded and deserialized here. Unlike the plain overload, parse errors are
    /// not caught in this method.
    /// </summary>
    public async Task<TResult> GetDataAsync<TRequest, TResult>(
        TRequest request,
        TimeSpan cacheDuration,
        bool isUserDependent,
        bool refresh,
        bool enableCookies = false)
        where TRequest : ClientRequestBase
        where TResult : class, new()
    {
        // The key is built before the download runs. DownloadBytesAsync later sets Context on the
        // same request, so the key reflects whatever Context held on entry.
        var cacheKey = GetCacheKey(request);
        // The download is passed as a delegate, so network access happens only when the cache
        // service invokes it. That decision belongs entirely to the cache service.
        var data = await _dataCacheService
            .GetDataAsync(
                cacheKey,
                isUserDependent,
                cacheDuration,
                async () =>
                {
                    _logger.LogDebug("Скачиваем из интернета {0}", cacheKey);
                    return await DownloadBytesAsync(request, enableCookies).ConfigureAwait(false);
                },
                refresh)
            .ConfigureAwait(false);

        // A null from the cache service, for example after a failed download, becomes default,
        // which is null for the class-constrained TResult.
        return data is null
            ? default!
            : JsonConvert.DeserializeObject<TResult>(Encoding.UTF8.GetString(data))!;
    }

    /// <summary>
    /// Builds a GET or JSON POST for the request and returns the raw response body. On any failure,
    /// including a non-success status, it logs the error with the URL and the serialized request,
    /// sends a RequestBytesFailure message carrying the status code if one was received, and returns
    /// null. It never throws to the caller, so every caller must handle null.
    /// </summary>
    public async Task<byte[]?> DownloadBytesAsync<TRequest>(TRequest request, bool enableCookies = false)
        where TRequest : ClientRequestBase
    {
        // Every outgoing request is stamped as coming from the mobile app. This changes the
        // caller's request object, and the stamped value is serialized into the body or query
        // below.
        request.Context = ClientRequestContext.MobileApp;

        // The base URL and the endpoint are joined by plain concatenation, so exactly one of them
        // should supply the path separator.
        var url = new Uri(_options.ApiBaseUrl + request.EndPoint);
        // A new client is created for each call and disposed when the method returns. The using
        // declaration scopes it to the method, so the client lives through both the send and the
        // body read.
        using var http = GetApiHttpClient(request, enableCookies);

        HttpResponseMessage? response = null;
        try
        {
            var json = JsonConvert.SerializeObject(request);
            // POST sends the whole serialized request as a JSON body. Any other method falls
            // through to the GET branch below.
            if (request.Method == HttpMethod.Post)
            {
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                response = await http.PostAsync(url, content).ConfigureAwait(false);
            }
            else
            {
                // For GET, the serialized request is flattened into string key-value pairs. Each
                // top-level property becomes a query parameter and overrides a parameter of the
                // same name already in the endpoint. For example, an endpoint ending in ?take=5
                // combined with Take serialized as "Take":"10" keeps take=5 and adds Take=10,
                // because the parameter names differ in case.
                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                // A request with no properties serializes to an empty object. In that case the URL
                // keeps the endpoint's own query untouched.
                if (dictionary != null && dictionary.Any())
                {
                    var uriBuilder = new UriBuilder(url);
                    var query = HttpUtility.ParseQueryString(uriBuilder.Query);
                    foreach (var keyValue in dictionary)
                        query[keyValue.Key] = keyValue.Value;
                    // ToString on the parsed collection URL-encodes the merged parameters before
                    // they are written back into the builder.
                    uriBuilder.Query = query.ToString();
                    url = uriBuilder.Uri;
                }

                response = await http.GetAsync(url).ConfigureAwait(false);
            }
            
            // A non-success status throws here, so the catch below handles HTTP errors and
            // transport errors in the same way.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            // The final URL, including any query built above, is attached to the exception so the
            // log shows exactly what was requested.
            e.Data.Add("url", url);
            // The inner try keeps a failure while serializing the request from replacing the
            // original exception before it is logged.
            try {e.Data.Add("Request", JsonConvert.SerializeObject(request));} catch {/*ignored*/}
            _logger.LogError(e, "DownloadDataAsync");
            
            // Every failure, including a timeout or a bad status, is reported as RequestBytesFailure. The
            // status code is null when no response arrived.
            WeakReferenceMessenger.Default.Send(new DataEventMessage(
                DataEventMessageType.RequestBytesFailure,
                response?.StatusCode));
        }

        // Reached only after the catch block. A null return is the single failure signal that both
        // GetDataAsync overloads test for.
        return null;
    }

    /// <summary>
    /// Checks for stored data without downloading anything. It uses the same key as the cached
    /// GetDataAsync, so an equal request with the same cacheDuration gives a matching lookup.
    /// </summary>
    public async Task<bool> GetIsDataAvailableInCacheAsync<TRequest>(
        TRequest request,
        TimeSpan cacheDuration)
        where TRequest : ClientRequestBase
    {
        return await _dataCacheService
            .GetIsDataAvailableAsync(GetCacheKey(request), cacheDuration)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Removes stored bytes under the key derived from the request. Only an entry saved for an
    /// identically serialized request is affected.
    /// </summary>
    public async Task DeleteDataFromCacheAsync<TRequest>(TRequest request) where TRequest : ClientRequestBase
    {
        await _dataCacheService.DeleteDataAsync(GetCacheKey(request)).ConfigureAwait(false);
    }

    /// <summary>
    /// The same enableCookies flag is passed as both arguments of the handler factory. Whatever
    /// those two arguments control, they are never set to different values from here.
    /// </summary>
    private HttpClient GetApiHttpClient<TRequest>(TRequest request, bool enableCookies) where TRequest : ClientRequestBase
    {
        var http = new HttpClient(_netService.GetHttpMessageHandler(enableCookies, enableCookies));

        // The secret header is added only to requests that ask for it. It goes into the client's
        // default headers, so it applies to whichever of POST or GET follows.
        if (request.ApiSecretRequired)
            http.DefaultRequestHeaders.Add(_options.ApiSecretParam, _options.ApiSecretValue);

        return http;
    }

    /// <summary>
    /// The key is the endpoint, two underscores, then the full JSON of the request. Requests that
    /// differ in any serialized property get separate entries. For example, two article-list
    /// requests that differ only in Skip produce two keys, so each page is cached on its own.
    /// </summary>
    private string GetCacheKey<TRequest>(TRequest request) where TRequest : ClientRequestBase
    {
        return request.EndPoint + "__" + JsonConvert.SerializeObject(request);
    }

    #endregion

    /// <summary>
    /// Payment calls. Each method builds the matching request type and sends it through the
    /// uncached GetDataAsync, so results are never reused from the cache, and a failed call yields
    /// a null MethodResult.
    /// </summary>
    public class AcquiringImpl : IAcquiring
    {        public async Task<MethodResult<ReadyForPayResult>> GetIsReadyForPay()
        {
            // This endpoint takes no parameters, so the initializer is empty. Context is still
            // stamped on the request during the download.
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Acquiring.GetIsReadyForPay.ClientRequest, MethodResult<ReadyForPayResult>>(
                    new Bririvo.Site.Api.Abstractions.Data.Acquiring.GetIsReadyForPay.ClientRequest
                    {
                    })
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<PayOrdersResult>> GetPayOrdersByPayToken(string payToken)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Acquiring.GetPayOrdersByPayToken.ClientRequest, MethodResult<PayOrdersResult>>(
                    new Bririvo.Site.Api.Abstractions.Data.Acquiring.GetPayOrdersByPayToken.ClientRequest
                    {
                        PayToken = payToken
                    })
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<PayOrdersResult>> GetPayOrdersByPatient(Guid patientId, string payToken)
        {
            // Patient-scoped order lookup. Cookies are enabled for this call, unlike the
            // token-only lookup above.
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Acquiring.GetPayOrdersByPatient.ClientRequest, MethodResult<PayOrdersResult>>(
                    new Bririvo.Site.Api.Abstractions.Data.Acquiring.GetPayOrdersByPatient.ClientRequest
                    {
                        PatientId = patientId,
                        PayToken = payToken
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        public async Task<MethodResult<PayOrdersResult>> GetDemoPayOrders()
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Acquiring.GetDemoPayOrders.ClientRequest, MethodResult<PayOrdersResult>>(
                    new Bririvo.Site.Api.Abstractions.Data.Acquiring.GetDemoPayOrders.ClientRequest())
                .ConfigureAwait(false);
        }
        /// <summary>
        /// All optional order data travels inside an OrderCreateOptionalParams object. Only the
        /// email is transformed before sending.
        /// </summary>
        public async Task<MethodResult<OrderCreateResult>> CreateOrder(
            Guid merchantOrderId,
            long amount,
            bool isPreAuth,
            string payer,
            string description,
            string? email,
            int? billGroupId,
            List<Guid>? billIds,
            Guid? patientId,
            string? payToken,
            string? paidColor)
        {
            // A non-null email is parsed into a MailAddress here, before any network call. A
            // malformed or empty address therefore makes the MailAddress constructor throw to the
            // caller, instead of producing the null result that network failures produce.
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Acquiring.CreateOrder.ClientRequest, MethodResult<OrderCreateResult>>(
                    new Bririvo.Site.Api.Abstractions.Data.Acquiring.CreateOrder.ClientRequest
                    {
                        MerchantOrderId = merchantOrderId,
                        Amount = amount,
                        IsPreAuth = isPreAuth,
                        Payer = payer,
                        Description = description,
                        Optional = new OrderCreateOptionalParams
                        {
                            Email = email is null ? null : new System.Net.Mail.MailAddress(email),
                            BillGroupId = billGroupId,
                            BillIds = billIds,
                            PatientId = patientId,
                            PayToken = payToken,
                            PaidColor = paidColor
                        }
                    })
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Takes an already-parsed MailAddress, so address validation has happened before this
        /// call. The request is sent with cookies enabled.
        /// </summary>
        public async Task<MethodResult<OrderCreateResult>> CreateDepositOrder(
            long amount,
            string payer,
            System.Net.Mail.MailAddress email,
            Guid patientId)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Acquiring.CreateDepositOrder.ClientRequest, MethodResult<OrderCreateResult>>(
                    new Bririvo.Site.Api.Abstractions.Data.Acquiring.CreateDepositOrder.ClientRequest
                    {
                        Amount = amount,
                        Payer = payer,
                        Email = email,
                        PatientId = patientId
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Looks up a bank-side order by its identifier string. It is sent without cookies and
        /// without caching.
        /// </summary>
        public async Task<MethodResult<BankOrderStatus>> GetBankOrderStatus(string bankOrderId)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Acquiring.GetBankOrderStatus.ClientRequest, MethodResult<BankOrderStatus>>(
                    new Bririvo.Site.Api.Abstractions.Data.Acquiring.GetBankOrderStatus.ClientRequest
                    {
                        BankOrderId = bankOrderId
                    })
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Back-reference to the owning service, set once by the constructor below. Every method in
        /// this class depends on it.
        /// </summary>
        private DataService _dataService;

        public AcquiringImpl(DataService dataService)
        {
            _dataService = dataService;
        }
    }
    /// <summary>
    /// Booking calls. Every method sends through the uncached GetDataAsync with cookies enabled.
    /// Each pair of overloads differs in how the person is identified: either name and phone for an
    /// anonymous visitor, or a patient id.
    /// </summary>
    public class AppointmentsImpl : IAppointments
    {        public async Task<MethodResult<bool>> AddAppointment(
            string firstName,
            string middleName,
            string lastName,
            PhoneNumber phone,
            Dictionary<int, DateTime> employeeTimes,
            Dictionary<int, DateTime> diagnosticTimes)
        {
            // Anonymous booking. The two dictionaries key a DateTime slot by an int id, one for
            // employees and one for diagnostics. Both are sent as given.
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousAppointment.ClientRequest, MethodResult<bool>>(
                    new Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousAppointment.ClientRequest
                    {
                        FirstName = firstName,
                        MiddleName = middleName,
                        LastName = lastName,
                        Phone = phone,
                        EmployeeTimes = employeeTimes,
                        DiagnosticTimes = diagnosticTimes
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Patient booking. It sends the same slot dictionaries as the anonymous overload but
        /// identifies the person by patientId instead of name and phone.
        /// </summary>
        public async Task<MethodResult<bool>> AddAppointment(
            Guid patientId,
            Dictionary<int, DateTime> employeeTimes,
            Dictionary<int, DateTime> diagnosticTimes)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientAppointment.ClientRequest, MethodResult<bool>>(
                    new Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientAppointment.ClientRequest
                    {
                        PatientId = patientId,
                        EmployeeTimes = employeeTimes,
                        DiagnosticTimes = diagnosticTimes
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Free-form anonymous request. It carries only name, phone and a comment, with no time
        /// slots.
        /// </summary>
        public async Task<MethodResult<bool>> AddManualAppointment(
            string firstName,
            string middleName,
            string lastName,
            PhoneNumber phone,
            string comment)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousManualAppointment.ClientRequest, MethodResult<bool>>(
                    new Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousManualAppointment.ClientRequest
                    {
                        FirstName = firstName,
                        MiddleName = middleName,
                        LastName = lastName,
                        Phone = phone,
                        Comment = comment
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Free-form request for a known patient. It carries only the patient id and the comment.
        /// </summary>
        public async Task<MethodResult<bool>> AddManualAppointment(
            Guid patientId,
            string comment)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientManualAppointment.ClientRequest, MethodResult<bool>>(
                    new Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientManualAppointment.ClientRequest
                    {
                        PatientId = patientId,
                        Comment = comment
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Anonymous check-up booking. It sends one employee and one time for the given check-up,
        /// rather than slot dictionaries.
        /// </summary>
        public async Task<MethodResult<bool>> AddCheckUpAppointment(
            int checkUpId,
            string firstName,
            string middleName,
            string lastName,
            PhoneNumber phone,
            int employeeId,
            DateTime time)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousCheckUpAppointment.ClientRequest, MethodResult<bool>>(
                    new Bririvo.Site.Api.Abstractions.Data.Appointments.AddAnonymousCheckUpAppointment.ClientRequest
                    {
                        CheckUpId = checkUpId,
                        FirstName = firstName,
                        MiddleName = middleName,
                        LastName = lastName,
                        Phone = phone,
                        EmployeeId = employeeId,
                        Time = time
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Patient check-up booking. It sends the same check-up, employee and time fields as the
        /// anonymous overload, keyed by patientId.
        /// </summary>
        public async Task<MethodResult<bool>> AddCheckUpAppointment(
            int checkUpId,
            Guid patientId,
            int employeeId,
            DateTime time)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientCheckUpAppointment.ClientRequest, MethodResult<bool>>(
                    new Bririvo.Site.Api.Abstractions.Data.Appointments.AddPatientCheckUpAppointment.ClientRequest
                    {
                        CheckUpId = checkUpId,
                        PatientId = patientId,
                        EmployeeId = employeeId,
                        Time = time
                    }, enableCookies: true)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Back-reference to the owning service, set once by the constructor. Every booking method
        /// depends on it.
        /// </summary>
        private DataService _dataService;

        public AppointmentsImpl(DataService dataService)
        {
            _dataService = dataService;
        }
    }
    public partial class ArticlesImpl : IArticles
    {        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.Result>> GetArticlesByCategory(
            int categoryId,
            int skip,
            int take,
            bool refresh)
        {
            // Article list calls share one pattern: a paged request (Skip, Take) cached for ten
            // minutes and not tied to the user. Passing refresh as true hands that flag to the
            // cache service, which decides whether to bypass stored bytes.
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.ClientRequest
                    {
                        CategoryId = categoryId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Same paging and ten-minute cache as the category list. Because Skip and Take are part of
        /// the cache key, each page of a department's articles is stored separately.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.Result>>
            GetArticlesByDepartment(
                int departmentId,
                int skip,
                int take,
                bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.ClientRequest
                    {
                        DepartmentId = departmentId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Filters by department section id. It uses the same ten-minute, user-independent cache as
        /// the other lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.Result>>
            GetArticlesByDepartmentSection(int sectionId, int skip, int take, bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.ClientRequest
                    {
                        SectionId = sectionId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Filters by diagnostic id. Caching and paging match the other article lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.Result>>
            GetArticlesByDiagnostic(
                int diagnosticId,
                int skip,
                int take,
                bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.ClientRequest
                    {
                        DiagnosticId = diagnosticId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Filters by disease id. Caching and paging match the other article lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.Result>>
            GetArticlesByDisease(
                int diseaseId,
                int skip,
                int take,
                bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.ClientRequest
                    {
                        DiseaseId = diseaseId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Filters by employee id. Caching and paging match the other article lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.Result>>
            GetArticlesByEmployee(
                int employeeId,
                int skip,
                int take,
                bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.ClientRequest
                    {
                        EmployeeId = employeeId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Filters by operation id. Caching and paging match the other article lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.Result>>
            GetArticlesByOperation(
                int operationId,
                int skip,
                int take,
                bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.ClientRequest
                    {
                        OperationId = operationId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Filters by therapy id. Caching and paging match the other article lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.Result>>
            GetArticlesByTherapy(
                int therapyId,
                int skip,
                int take,
                bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.ClientRequest
                    {
                        TherapyId = therapyId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// A single article is cached by its id for ten minutes. It uses the same user-independent
        /// cache as the lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleDetails.Result>>
            GetArticleDetails(int articleId, bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleDetails.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleDetails.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleDetails.ClientRequest { ArticleId = articleId },
                    TimeSpan.FromMinutes(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// The category list has no parameters, so it has a single cache key. It is kept for ten
        /// days, much longer than the ten minutes used for the article lists.
        /// </summary>
        public async Task<MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleCategories.Result>>
            GetArticleCategories(bool refresh)
        {
            return await _dataService.GetDataAsync<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleCategories.ClientRequest, MethodResult<Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleCategories.Result>>(
                    new Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleCategories.ClientRequest(),
                    TimeSpan.FromDays(10),
                    false,
                    refresh)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Back-reference to the owning service, set once by the constructor. Every article method
        /// depends on it.
        /// </summary>
        private DataService _dataService;

        public ArticlesImpl(DataService dataService)
        {
            _dataService = dataService;
        }
    }
}
