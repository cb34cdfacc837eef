/*
 * Runs the GALDEVAN data service, built through its DI extensions with the real cache and network
 * services, against an HttpListener on a free loopback port. It checks the requests the service
 * sends and the answers it returns. The listener loop records each request's method, path, query,
 * body, secret header and cookie. It replies with the status, body and optional Set-Cookie held in
 * fields, which a test changes before calling. Failures are caught as DataEventMessage on the
 * default weak-reference messenger. xUnit builds a new instance per test, so each test gets its
 * own port, cache file and request list.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>DataService with the real cache (DataCacheService) and NetService against a plain listener on 127.0.0.1.</summary>
public class DataServiceTests : IDisposable
{
    private readonly HttpListener _listener = new();
    /// <summary>
    /// One entry per request, in arrival order; tests index it to compare successive calls.
    /// </summary>
    private readonly List<(string Method, string Path, string Query, string Body, string? Secret, string? Cookie)> _requests = [];
    private readonly List<DataEventMessageData> _messages = [];
    private readonly IDataService _data;
    private HttpStatusCode _status = HttpStatusCode.OK;
    /// <summary>
    /// The default reply holds one item with Id 1, which the request and paging tests read back.
    /// </summary>
    private string _answer = """{"data":[{"Id":1}]}""";
    private string? _setCookie;

    public DataServiceTests()
    {
        // Binding to port 0 lets the OS pick a free port. The probe is stopped so HttpListener can
        // take that same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        probe.Stop();
        _listener.Prefixes.Add(url + "/");
        _listener.Start();
        _ = Task.Run(Serve);
        // The lock guards the list against message handlers that run on other threads.
        WeakReferenceMessenger.Default.Register<DataEventMessage>(this, (_, m) => { lock (_messages) _messages.Add(m.Value); });

        var services = new ServiceCollection().AddLogging();
        services.AddNetService();
        // A new cache database per instance keeps one test's cached answers out of another test.
        services.AddDataCacheService(o => o.CacheDatabasePath = Path.Combine(Path.GetTempPath(), $"dataservice-{Guid.NewGuid()}.db"));
        // The secret header name given here matches the header the listener reads into each
        // record.
        services.AddDataService_GALDEVAN(o => (o.ApiBaseUrl, o.ApiSecretParam, o.ApiSecretValue) = (url, "X-Api-Secret", "s3cret"));
        _data = services.BuildServiceProvider().GetRequiredService<IDataService>();
    }

    public void Dispose()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        _listener.Close();
    }

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            // GetContextAsync throws once Dispose closes the listener, and that ends the loop.
            try { context = await _listener.GetContextAsync(); } catch { return; }
            var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            _requests.Add((context.Request.HttpMethod, context.Request.Url!.AbsolutePath, context.Request.Url.Query, body, context.Request.Headers["X-Api-Secret"], context.Request.Headers["Cookie"]));
            if (_setCookie != null)
                context.Response.Headers.Add("Set-Cookie", _setCookie);
            context.Response.StatusCode = (int)_status;
            await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(_answer));
            context.Response.Close();
        }
    }

    [Theory]
    [InlineData("POST", "/Articles/GetArticlesByCategory", "CategoryId", "7")]
    [InlineData("GET", "/Acquiring/GetBankOrderStatus", "BankOrderId", "ord-7")]
    public async Task RequestCarriesItsFieldsAndTheSecret(string method, string path, string field, string value)
    {
        // The GET call returns a different task type, so it is cast to Task so both branches of
        // the conditional share one type.
        await (method == "POST" ? _data.Articles.GetArticlesByCategory(7, 20, 10, true) : (Task)_data.Acquiring.GetBankOrderStatus("ord-7"));

        var request = Assert.Single(_requests);
        var query = HttpUtility.ParseQueryString(request.Query);
        // POST fields come from the JSON body and GET fields from the query string. Both must
        // carry Context with the value 2.
        var fields = method == "POST"
            ? JObject.Parse(request.Body).Properties().ToDictionary(p => p.Name, p => p.Value.ToString())
            : query.AllKeys.ToDictionary(k => k!, k => query[k]!);
        Assert.Equal((method, path, value, "2", "s3cret"), (request.Method, request.Path, fields[field], fields["Context"], request.Secret));
    }

    [Fact]
    public async Task ASessionCookieIsSentBackWholeEvenWithEqualsSigns()
    {
        (_answer, _setCookie) = ("""{"data":true}""", "session=c2Vzc2lvbg==; Path=/");
        // The first reply sets a cookie whose value ends in equals signs. The second request must
        // send that value back whole, not cut at an '='.
        await _data.Visitors.SendEmailCode(new System.Net.Mail.MailAddress("test.patient@mail.example"));
        _setCookie = null;

        await _data.Visitors.SendEmailCode(new System.Net.Mail.MailAddress("test.patient@mail.example"));

        Assert.Contains("session=c2Vzc2lvbg==;", _requests[1].Cookie);
    }

    [Fact]
    public async Task FailedStatusGivesNullAndSendsTheFailure()
    {
        // With status 418 the call must return null, and one failure message carrying that status
        // must be sent.
        _status = (HttpStatusCode)418;

        Assert.Null(await _data.Departments.GetDepartments(true));

        var message = Assert.Single(_messages, m => m.StatusCode == (HttpStatusCode)418);
        Assert.Equal(DataEventMessageType.RequestBytesFailure, message.MessageType);
    }

    /// <summary>
    /// Asking again with skip 0 repeats the first page, which is answered from the cache (one
    /// request). Skip 10 is a new page and is fetched (two requests). Both answers hold the one
    /// item with Id 1.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(10, 2)]
    public async Task RepeatedPageIsAnsweredFromTheCacheOtherPagesAreFetched(int secondSkip, int fetches)
    {
        await _data.Articles.GetArticlesByCategory(7, 0, 10, false);
        var second = await _data.Articles.GetArticlesByCategory(7, secondSkip, 10, false);

        Assert.Equal(1, Assert.Single(second.Data).Id);
        Assert.Equal(fetches, _requests.Count);
    }

    [Fact]
    public async Task EmployeeSchedulesAreUnpackedFromTheCompressedForm()
    {
        // The compressed schedule has r as the reference time and one comma list per slot. The
        // assertion below traces it: employee 3, starting 30 minutes after 10:00 (10:30), lasting
        // 45 minutes (11:15), available 1, tele 0.
        _answer = """{"data":{"r":"2026-03-02T10:00:00Z","i":["3,30,45,1,0"]}}""";

        var slot = Assert.Single((await _data.Employees.GetEmployeeSchedules([3], true)).Data);

        Assert.Equal((3, new DateTime(2026, 3, 2, 10, 30, 0), new DateTime(2026, 3, 2, 11, 15, 0), true, false),
            (slot.EmployeeId, slot.FromDate, slot.ToDate, slot.IsAvailable, slot.IsTele));
    }
}
