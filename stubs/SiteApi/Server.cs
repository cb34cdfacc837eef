// Stands in for the hospital site's JSON API that DataService calls: every ClientRequest of Bririvo.Site.Api.Abstractions,
// found by reflection, is mapped by its endpoint and method to a generic handler of Store (Rules below),
// read as its own type and answered as a MethodResult<Result> serialized with Newtonsoft.
using System.Reflection;
using System.Text.RegularExpressions;
using Bririvo.Common;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace SiteApi;

/// <summary>One endpoint: its request and result types and the handler the rules picked.</summary>
public record Op(string Path, string Method, Type Request, Type? Result, bool Secret, bool User, Func<Call, object?> Handle);

/// <summary>A request as the handlers see it: typed, as JSON, with the caller's user and the raw query.</summary>
public record Call(Op Op, JObject Req, string? User, HttpContext Http)
{
    public string Base => $"{Http.Request.Scheme}://{Http.Request.Host}";
}

/// <summary>An error answer: MethodResult with error and errorCode, and no data (false for a call that answers a bool).</summary>
public record Fail(string Error, string Code, object? Data = null);

/// <summary>An answer with a message for the user: MethodResult with info and the data.</summary>
public record Info(string Message, object Data);

public static class Server
{
    /// <summary>Endpoint pattern → handler, first match wins; User marks calls that need the signed-in user's token.</summary>
    static (string Pattern, bool User, Func<Store, Match, Func<Call, object?>> Make)[] Rules =>
    [
        ("/Users/SignInWithPassword", false, (s, m) => s.SignIn),
        ("/Users/SignInWithSecurityStamp_v2", false, (s, m) => s.SignIn),
        ("/Users/SignOut", true, (s, m) => s.SignOut),
        ("/Users/ChangePassword", false, (s, m) => s.ChangePassword),
        ("/Users/GetSignInMobileTokenQr", true, (s, m) => c => s.QrToken(c, "Mobile")),
        ("/Users/GetSignInDesktopTokenQr", false, (s, m) => c => s.QrToken(c, "Desktop")),
        ("/Users/GetSignInMobileCredentials", false, (s, m) => s.MobileCredentials),
        ("/Users/SetSignInDesktopUser", true, (s, m) => s.SetDesktopUser),
        ("/Users/CheckSignInDesktopUser", false, (s, m) => s.CheckDesktopUser),
        ("/Auth/GetJwt", false, (s, m) => c => new JObject { ["Token"] = Guid.NewGuid().ToString("N"), ["ExpireUtc"] = DateTime.UtcNow.AddHours(1) }),
        ("/Visitors/GetVisitor", false, (s, m) => c => s.Visitor.ToObject<Bririvo.Services.Visitors.Abstractions.Visitor>(Clr)),
        ("/Visitors/UpdateVisitorFormData", false, (s, m) => s.UpdateVisitor),
        ("/Visitors/Send(Email|Phone)Code", false, (s, m) => c => s.SendCode(c.Req[m.Groups[1].Value]!.ToString())),
        ("/Visitors/Confirm(Email|Phone)", false, (s, m) => c => s.Confirm(c.Req[m.Groups[1].Value]!.ToString(), (int)c.Req["Code"]!)),
        ("/Visitors/Is(Email|Phone)Confirmed", false, (s, m) => c => s.IsConfirmed(c.Req[m.Groups[1].Value]!.ToString(), (bool)c.Req["SendCode"]!)),
        ("/Visitors/IsActive(Email|Phone)CodeAvailableAsync", false, (s, m) => c => s.Code(c.Req[m.Groups[1].Value]!.ToString()) is { } x && !(bool)x["IsConfirmed"]!),
        ("/Passes/CreateOrUpdateCarPass", false, (s, m) => s.CarPass),
        ("/Push/CreateOrUpdatePushDevice", false, (s, m) => s.PushDevice),
        ("/Push/DeactivatePushDevice", false, (s, m) => s.DeactivatePushDevice),
        ("/Push/GetLatestPushMessageSendingDate", false, (s, m) => c => s.Items("PushMessageSendings").Max(x => (DateTime?)x["Sent"])),
        ("/Push/AddTestPushMessage", false, (s, m) => c => s.Add("PushMessageSendings", new JObject { ["Title"] = "Тестовое уведомление", ["Text"] = c.Req["AppName"], ["Sent"] = DateTime.Now })),
        ("/Acquiring/GetIsReadyForPay", false, (s, m) => c => new JObject { ["IsReadyForPay"] = true }),
        ("/Acquiring/CreateOrder", false, (s, m) => s.CreateOrder),
        ("/Acquiring/CreateDepositOrder", true, (s, m) => s.CreateOrder),
        ("/Acquiring/GetBankOrderStatus", false, (s, m) => s.BankOrderStatus),
        ("/Acquiring/OperationCallback", false, (s, m) => s.BankCallback),
        ("/Acquiring/Get(Demo)?PayOrders(ByPatient|ByPayToken)?", false, (s, m) => c => s.PayOrders(c, m.Groups[1].Success)),
        ("/Patients/GetAvailableContracts", true, (s, m) => c => s.Find("Contracts", new JObject { ["UserId"] = c.User }, c.Op.Result)),
        ("/Patients/GetDemoPatientContract", false, (s, m) => c => s.Find("Contracts", new JObject { ["Id"] = s.DemoPatientId }, typeof(PatientContract))),
        ("/Patients/SwitchCard", true, (s, m) => s.SwitchCard),
        ("/Patients/UpdateDataCategoryViewed", true, (s, m) => s.Viewed),
        ("/Patients/GetPatientDataCategories", true, (s, m) => s.DataCategories),
        ("/Patients/CancelPatientAppointment", true, (s, m) => s.CancelAppointment),
        ("/Patients/Get(Demo)?PatientQrPassImage", false, (s, m) => s.QrPass),
        // The app downloads PDFs and the pass image without its cookies: the patient's id is all they carry.
        ("/Patients/GetPatient(\\w+)Pdf", false, (s, m) => c => s.Pdf(c, m.Groups[1].Value)),
        ("/Patients/GetDemoPatient(\\w+)", false, (s, m) => c => s.Find(m.Groups[1].Value, new JObject { ["PatientId"] = s.DemoPatientId }, c.Op.Result)),
        ("/Patients/GetPatient(\\w+)", true, (s, m) => c => s.Find(m.Groups[1].Value, c.Req, c.Op.Result)),
        ("/Appointments/AddPatient(CheckUp)?Appointment", true, (s, m) => s.Book),
        ("/Appointments/Add\\w+", false, (s, m) => c => s.Request(c, m.Value.Contains("Manual") ? "ManualAppointments" : "AnonymousAppointments")),
        ("/Pdf/From(Html|Url)", false, (s, m) => c => Store.PdfBytes($"{c.Req["FileName"]}")),
        ("/Prices/SearchPrices", false, (s, m) => c => new JArray(s.Items("Prices").Where(x => $"{x["Name"]} {x["Code"]}".Contains($"{c.Req["Text"]}", StringComparison.OrdinalIgnoreCase)))),
        ("/Employees/GetEmployeeIdsHavingSchedules", false, (s, m) => c => new JArray(s.Filter("EmployeeSchedules", c.Req).Select(x => (int)x["EmployeeId"]!).Distinct())),
        ("/Employees/GetEmployeeSchedulesForCheckUp", false, (s, m) => c => s.Find("EmployeeSchedules", new JObject(c.Req.Properties()) { ["IsAvailable"] = true }, c.Op.Result)),
        ("/Telegram/GetTelegramUrlByPhone", false, (s, m) => c => new JObject { ["Url"] = $"{c.Base}/telegram/{c.Req["Phone"]}" }),
        ("/Telegram/CheckTelegramByPhone", false, (s, m) => c => s.Filter("Telegram", c.Req).Any()),
        // Catalogue lists and details: the kind the operation names ("GetEmployeesByDepartment" → Employees), else the area's.
        ("/(\\w+)/Get(\\w+?)(By\\w+|Details|ForCheckUp|BoundTo\\w+|WithAppointment\\w*)?", false, (s, m) => c => s.Find(s.KindOf(m.Groups[2].Value) ?? m.Groups[1].Value, c.Req, c.Op.Result)),
        // Any other call is a write: the request is kept in a kind of the operation's name.
        ("/\\w+/(\\w+)", false, (s, m) => c => s.Add(m.Groups[1].Value, c.Req) && c.Op.Result == null ? true : c.Req),
    ];

    /// <summary>Every ClientRequest of Bririvo.Site.Api.Abstractions with its endpoint, method, Result type and handler.</summary>
    public static List<Op> Ops(Store store) =>
        typeof(ClientRequestBase).Assembly.GetTypes()
            .Where(t => t.Name == "ClientRequest" && !t.IsAbstract && typeof(ClientRequestBase).IsAssignableFrom(t))
            .Select(t =>
            {
                var ctor = t.GetConstructors().OrderBy(x => x.GetParameters().Length).First();
                var r = (ClientRequestBase)ctor.Invoke(ctor.GetParameters().Select(_ => (object)"").ToArray());
                var path = r.EndPoint.Split('?')[0];
                var (pattern, user, make) = Rules.First(x => Regex.IsMatch(path, $"^{x.Pattern}$"));
                return new Op(path, r.Method.Method, t, t.DeclaringType?.GetNestedType("Result"), r.ApiSecretRequired, user,
                    make(store, Regex.Match(path, $"^{pattern}$")));
            })
            .DistinctBy(o => o.Path).ToList();

    /// <summary>Handlers and the seed name fields as the C# members do ("Id"), not as their short JSON names ("i").</summary>
    public static readonly JsonSerializer Clr = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new ClrNames() });

    class ClrNames : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization serialization)
        {
            var p = base.CreateProperty(member, serialization);
            p.PropertyName = member.Name;
            return p;
        }
    }

    /// <summary>The app with its endpoints; the seed is data.json beside the program unless another file is given.</summary>
    public static WebApplication Build(string[] args, string? dataFile = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        var store = new Store(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
        var ops = Ops(store);
        app.Logger.LogInformation("{Count} endpoints of the site API", ops.Count);
        foreach (var op in ops)
            app.MapMethods(op.Path, [op.Method], http => Answer(store, op, http));
        app.MapGet("/docs/{name}", (string name) => Results.Bytes(Store.PdfBytes(name), "application/pdf"));
        app.MapGet("/bank/{id}", (string id) => Results.Content(store.BankPage(id), "text/html; charset=utf-8"));
        return app;
    }

    /// <summary>Starts the app on a free loopback port (for tests) and gives its address.</summary>
    public static async Task<(WebApplication App, string Url)> StartAsync(string? dataFile = null)
    {
        var app = Build(["--urls", "http://127.0.0.1:0"], dataFile);
        await app.StartAsync();
        return (app, app.Urls.First());
    }

    static async Task Answer(Store store, Op op, HttpContext http)
    {
        var json = op.Method == "GET"
            ? new JObject(http.Request.Query.Select(q => new JProperty(q.Key, q.Value.ToString())))
            : JObject.Parse(await new StreamReader(http.Request.Body).ReadToEndAsync() is { Length: > 0 } b ? b : "{}");
        var (status, type, body) = Handle(store, op, json, http);
        http.Response.StatusCode = status;
        http.Response.ContentType = type;
        await http.Response.Body.WriteAsync(body);
    }

    static (int Status, string Type, byte[] Body) Handle(Store store, Op op, JObject json, HttpContext http)
    {
        var req = JObject.FromObject(json.ToObject(op.Request)!, Clr);
        foreach (var p in json.Properties().Where(p => req[p.Name] == null)) req[p.Name] = p.Value;
        lock (store)
        {
            var user = http.Request.Cookies.TryGetValue(Store.TokenCookie, out var token) ? store.UserOf(token) : null;
            var status = op.Secret && http.Request.Headers[store.SecretParam] != store.SecretValue ? 401 : 200;
            var data = status == 401 ? new Fail("Неверный ключ API", "Unauthorized")
                : op.User && user == null ? new Fail("Требуется вход в учетную запись", "Unauthorized")
                : op.User && req["PatientId"] is { } pid && !store.Owns(user!, pid) ? new Fail("Нет доступа к данным пациента", "Forbidden")
                : op.Handle(new Call(op, req, user, http));
            if (data is byte[] bytes)
                return (status, bytes.AsSpan().StartsWith("%PDF"u8) ? "application/pdf" : "image/png", bytes);
            // Schedules travel packed: the operation's ConvertResult(Result) gives the CompressedResult the client reads.
            var pack = op.Result == null ? null : op.Request.DeclaringType!.GetMethod("ConvertResult", [op.Result]);
            var result = (MethodResult)Activator.CreateInstance(typeof(MethodResult<>).MakeGenericType(pack?.ReturnType ?? op.Result ?? typeof(JToken)))!;
            // Calls without a Result type answer a bool, but for reads, PDFs and the orders and passes they create.
            if (data is Fail f) (result.UserErrorMessage, result.ErrorCode, data) = (f.Error, f.Code, f.Data ?? (op.Result == null && !Regex.IsMatch(op.Path, "/(Get|From)|Order$|CarPass$") ? false : null));
            if (data is Info i) (result.UserInfoMessage, data) = (i.Message, i.Data);
            var value = data == null ? null : JToken.FromObject(data).ToObject(op.Result ?? typeof(JToken), Clr);
            if (value != null) result.GetType().GetProperty("Data")!.SetValue(result, pack == null ? value : pack.Invoke(null, [value]));
            // A seed value "~/docs/..." is an address of this server.
            var body = JsonConvert.SerializeObject(result).Replace("\"~/", $"\"{http.Request.Scheme}://{http.Request.Host}/");
            return (status, "application/json; charset=utf-8", System.Text.Encoding.UTF8.GetBytes(body));
        }
    }
}
