// Stands in for the hospital site's data behind its JSON API: the seed of data.json, kept in memory with
// what the app writes, and the generic handlers (find a kind filtered by the ids a request carries, add
// to a kind) plus the few that compute sign-in, codes, bookings, bank orders and the QR pass picture.
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Bririvo.Common;
using Bririvo.Services.Patients.Abstractions;
using Newtonsoft.Json.Linq;
using ZXing;
using ZXing.QrCode;

namespace SiteApi;

public class Store
{
    public const string TokenCookie = "token";
    readonly JObject _data;
    readonly Dictionary<string, string> _sessions = new();

    public Store(string json)
    {
        _data = JObject.Parse(json);
        // "+3d09:30" / "-10d" in the seed are days from today, so schedules and passes stay ahead of the clock.
        foreach (var v in _data.Descendants().OfType<JValue>().Where(v => v.Value is string).ToList())
            if (Regex.Match((string)v.Value!, @"^([+-]\d+)d(\d\d:\d\d)?$") is { Success: true } m)
                v.Value = DateTime.SpecifyKind(DateTime.Today.AddDays(int.Parse(m.Groups[1].Value)), DateTimeKind.Unspecified)
                          + TimeSpan.Parse(m.Groups[2].Success ? m.Groups[2].Value : "0:0");
    }

    public string SecretParam => (string)_data["ApiSecretParam"]!;
    public string SecretValue => (string)_data["ApiSecretValue"]!;
    public string DemoPatientId => (string)_data["DemoPatientId"]!;
    public JObject Visitor => (JObject)_data["Visitor"]!;

    #region Generic handlers

    public IEnumerable<JObject> Items(string kind) => ((JArray)(_data[kind] ??= new JArray())).Children<JObject>();

    public bool Add(string kind, JObject item)
    {
        ((JArray)(_data[kind] ??= new JArray())).Insert(0, item);
        return true;
    }

    static bool Eq(JToken? a, JToken? b) =>
        a is { Type: not JTokenType.Null } && string.Equals(a.ToString(), b?.ToString(), StringComparison.OrdinalIgnoreCase);

    static readonly Dictionary<string, string> Aliases = new()
    {
        ["Author"] = "Employees", ["EmployeeAuthors"] = "Employees", ["DepartmentSection"] = "Sections", ["DepartmentSections"] = "Sections",
        ["AvailableContracts"] = "Contracts", ["Bills"] = "Orders", ["ActiveCarPasses"] = "CarPasses", ["AllPrices"] = "Prices", ["LaboratoryStudies"] = "LabStudies",
    };

    /// <summary>The seed kind a noun of an endpoint or an id names: "Therapy" → "Therapies", "Section" → "Sections".</summary>
    public string? KindOf(string noun)
    {
        var plural = noun.EndsWith('s') ? noun : noun.EndsWith('y') ? noun[..^1] + "ies" : noun + "s";
        var kind = Aliases.GetValueOrDefault(noun) ?? Aliases.GetValueOrDefault(plural) ?? plural;
        return _data[kind] is JArray ? kind : null;
    }

    static string Singular(string kind) => kind.EndsWith("ies") ? kind[..^3] + "y" : kind.TrimEnd('s');

    /// <summary>
    /// Items of a kind that match every value the request carries: its own field, an array of ids on the item
    /// ("DepartmentIds"), the item's own id ("EmployeeId" on employees), or the back reference on the other kind
    /// (the opinion whose "EmployeeIds" holds the employee). Values that are not ids and that the items lack are no filter.
    /// </summary>
    public IEnumerable<JObject> Filter(string kind, JObject req)
    {
        var one = Singular(kind);
        return Items(kind).Where(it => req.Properties().All(p => Matches(it, one, p.Name, p.Value)));
    }

    bool Matches(JObject it, string one, string name, JToken v)
    {
        if (v.Type == JTokenType.Null || v.ToString() == "") return true;
        if (v is JArray wanted)
        {
            var field = it.ContainsKey(name[..^1]) ? name[..^1] : name == one + "Ids" ? "Id" : null;
            return field == null || wanted.Any(w => Eq(it[field], w));
        }
        if (it.TryGetValue(name, out var own)) return own is JArray a ? a.Any(x => Eq(x, v)) : Eq(own, v);
        if (it[name + "s"] is JArray ids) return ids.Any(x => Eq(x, v));
        if (name == one + "Id") return Eq(it["Id"], v);
        if (!name.EndsWith("Id")) return true;
        return KindOf(name[..^2]) is { } other
               && Items(other).Any(o => Eq(o["Id"], v) && o[one + "Ids"] is JArray back && back.Any(x => Eq(x, it["Id"])));
    }

    /// <summary>
    /// A list result gets the matching items paged by Skip/Take, newest first where they carry the date "Added" (articles,
    /// videos, opinions), any other result the first one or a not-found error. Counts ("OpinionCount", a contract's
    /// "BillCount") and the nearest free slot that the result type asks for are computed.
    /// </summary>
    public object Find(string kind, JObject req, Type? result)
    {
        var list = result?.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(List<>);
        var type = list ? result!.BaseType!.GetGenericArguments()[0] : result;
        var items = Filter(kind, req).OrderByDescending(it => (DateTime?)it["Added"]).Select(it => Shape(kind, type, it)).ToList();
        if (!list) return items.FirstOrDefault() is { } first ? first : new Fail("Не найдено", "NotFound");
        var take = (int?)req["Take"] ?? 0;
        return new JArray(items.Skip((int?)req["Skip"] ?? 0).Take(take > 0 ? take : int.MaxValue));
    }

    JToken Shape(string kind, Type? type, JObject it)
    {
        if (type == null || type.IsPrimitive) return it;
        var x = (JObject)it.DeepClone();
        var one = Singular(kind);
        var slots = Items(one + "Schedules").Where(s => Eq(s[one + "Id"], it["Id"]) && (bool)s["IsAvailable"]!).Select(s => (DateTime)s["FromDate"]!).ToList();
        foreach (var p in type.GetProperties().Where(p => x[p.Name] == null))
            if (p.Name.EndsWith("Count") && KindOf(p.Name[..^5]) is { } k)
                x[p.Name] = Filter(k, new JObject { [kind == "Contracts" ? "PatientId" : one + "Id"] = it["Id"] }).Count();
            else if (p.Name == "NearestAvailableSchedule" && slots.Count > 0)
                x[p.Name] = slots.Min();
            else if (p.Name == "TotalScheduleDays")
                x[p.Name] = slots.Select(s => s.Date).Distinct().Count();
        return x;
    }

    #endregion

    #region Users, sign-in tokens and QR sign-in

    JObject? User(string? id) => Items("Users").FirstOrDefault(u => Eq(u["Id"], id));

    public string? UserOf(string token) => _sessions.GetValueOrDefault(token);

    public bool Owns(string user, JToken patientId) => Items("Contracts").Any(c => Eq(c["Id"], patientId) && Eq(c["UserId"], user));

    /// <summary>Password (Login may be the email or the phone) or security stamp; success sets the token cookie.</summary>
    public object SignIn(Call c)
    {
        var login = $"{c.Req["Login"] ?? c.Req["UserName"]}";
        var user = Items("Users").FirstOrDefault(u =>
            (Eq(u["Email"], login) || Eq(u["Phone"], new PhoneNumber(login).Raw))
            && (c.Req["Password"] != null ? $"{u["Password"]}" == $"{c.Req["Password"]}" : Eq(u["SecurityStamp"], c.Req["SecurityStamp"])));
        if (user == null)
            return new Fail("Неверный логин или пароль.", "InvalidCredentials", new JObject { ["IsSuccess"] = false });
        StartSession(c, user);
        return new JObject
        {
            ["IsSuccess"] = true,
            ["Claims"] = new JObject
            {
                ["UserId"] = user["Id"], ["UserName"] = user["Email"], ["FullName"] = user["FullName"], ["Email"] = user["Email"],
                ["Phone"] = user["Phone"], ["IsEmailConfirmed"] = true, ["IsPhoneConfirmed"] = true, ["HasPassword"] = true,
                ["SecurityStamp"] = user["SecurityStamp"],
            },
        };
    }

    void StartSession(Call c, JObject user)
    {
        var token = Guid.NewGuid().ToString("N");
        _sessions[token] = (string)user["Id"]!;
        c.Http.Response.Cookies.Append(TokenCookie, token, new CookieOptions { Path = "/" });
    }

    public object SignOut(Call c)
    {
        _sessions.Remove(c.Http.Request.Cookies[TokenCookie]!);
        c.Http.Response.Cookies.Delete(TokenCookie);
        return true;
    }

    /// <summary>The signed-in user's own password, or without a session that of a login whose code has been confirmed.</summary>
    public object ChangePassword(Call c)
    {
        var login = new PhoneNumber($"{c.Req["Login"]}").Raw;
        var user = Items("Users").FirstOrDefault(u => Eq(u["Email"], login) || Eq(u["Phone"], login));
        if (user == null || (c.User == null ? Code(login)?["IsConfirmed"]?.Value<bool>() != true : !Eq(user["Id"], c.User)))
            return new Fail("Можно сменить только свой пароль.", "Forbidden", false);
        user["Password"] = c.Req["NewPassword"];
        return true;
    }

    /// <summary>A QR token; its image data holds the token's text, which the desktop page that nothing here draws would show as a QR code.</summary>
    public object QrToken(Call c, string kind)
    {
        var token = Guid.NewGuid().ToString("N");
        Add("QrTokens", new JObject { ["Token"] = token, ["Kind"] = kind, ["UserId"] = c.User });
        if (kind == "Desktop") c.Http.Response.Cookies.Append("desktop", token);
        return new JObject { ["ImageData"] = Encoding.UTF8.GetBytes(token), ["ExpireUtc"] = DateTime.UtcNow.AddMinutes(5) };
    }

    JObject? Qr(Call c, string kind) =>
        Items("QrTokens").FirstOrDefault(q => Eq(q["Kind"], kind) && c.Http.Request.Query.Any(p => p.Value == (string)q["Token"]!));

    public object MobileCredentials(Call c) =>
        User((string?)Qr(c, "Mobile")?["UserId"]) is { } u
            ? new JObject { ["UserName"] = u["Email"], ["SecurityStamp"] = u["SecurityStamp"] }
            : new Fail("QR-код устарел.", "NotFound");

    public object SetDesktopUser(Call c)
    {
        if (Qr(c, "Desktop") is not { } q) return new Fail("QR-код устарел.", "NotFound", false);
        q["UserId"] = c.User;
        return true;
    }

    public object CheckDesktopUser(Call c)
    {
        var user = User((string?)Items("QrTokens").FirstOrDefault(q => Eq(q["Token"], c.Http.Request.Cookies["desktop"]))?["UserId"]);
        if (user != null) StartSession(c, user);
        return user != null;
    }

    #endregion

    #region Visitor, codes, push devices, car passes

    public object UpdateVisitor(Call c)
    {
        Visitor.Merge(c.Req["FormData"], new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
        Visitor["LastUpdated"] = DateTime.Now;
        return true;
    }

    public JObject? Code(string address) => Items("Codes").FirstOrDefault(x => Eq(x["Address"], address));

    /// <summary>A new code for the address; it is printed, since nothing is sent.</summary>
    public object SendCode(string address)
    {
        var code = Random.Shared.Next(1000, 10000);
        if (Code(address) is { } old) old.Remove();
        Console.WriteLine($"SiteApi: code for {address}: {code}");
        return Add("Codes", new JObject { ["Address"] = address, ["Code"] = code, ["IsConfirmed"] = false });
    }

    public object Confirm(string address, int code)
    {
        if (Code(address) is not { } x || (int?)x["Code"] != code) return new Fail("Неверный код.", "InvalidCode", false);
        x["IsConfirmed"] = true;
        // The visitor keeps what it has confirmed, so a reload shows it (the app's LastConfirmedPhone).
        ((JObject)(Visitor[address.Contains('@') ? "Emails" : "Phones"] ??= new JObject()))[address.ToLower()] = new JObject { ["IsConfirmed"] = true };
        return true;
    }

    public object IsConfirmed(string address, bool sendCode) =>
        Code(address)?["IsConfirmed"]?.Value<bool>() == true || (sendCode && SendCode(address) is false);

    public object PushDevice(Call c)
    {
        Items("PushDevices").FirstOrDefault(d => Eq(d["Id"], c.Req["Id"]))?.Remove();
        c.Req["IsActive"] = true;
        return Add("PushDevices", c.Req);
    }

    public object DeactivatePushDevice(Call c)
    {
        if (Items("PushDevices").FirstOrDefault(d => Eq(d["Id"], c.Req["DeviceId"])) is not { } d) return new Fail("Устройство не найдено.", "NotFound", false);
        d["IsActive"] = false;
        return true;
    }

    /// <summary>Creates or edits a pass of the phone; a new pass gets a pay token and an order at the car pass price.</summary>
    public object CarPass(Call c)
    {
        var pass = Items("CarPasses").FirstOrDefault(p => Eq(p["Id"], c.Req["PassId"]) && Eq(p["Phone"], c.Req["Phone"]));
        if (pass == null)
        {
            var token = Guid.NewGuid().ToString("N");
            // The setting Passes_CarPassPriceCode of the data abstractions' DataConstants names the price of a pass.
            var priceCode = Items("Settings").FirstOrDefault(s => Eq(s["Id"], "0f7a3921-9187-4e53-a2ec-25a2f89bfc3b"))?["Value"];
            var price = Items("Prices").FirstOrDefault(p => Eq(p["Code"], priceCode));
            Add("CarPasses", pass = new JObject
            {
                ["Id"] = Guid.NewGuid(), ["Phone"] = c.Req["Phone"], ["IsPayAllowed"] = true, ["IsEditAllowed"] = true,
                ["PayToken"] = token, ["IsPaid"] = false, ["StateDescription"] = "Ожидает оплаты",
            });
            Add("Orders", new JObject
            {
                ["Id"] = Guid.NewGuid(), ["PayToken"] = token, ["Date"] = DateTime.Now, ["Description"] = price?["Name"], ["Amount"] = price?["Amount"],
                ["Services"] = new JArray(new JObject { ["Code"] = priceCode, ["Name"] = price?["Name"], ["Title"] = price?["Name"], ["Price"] = price?["Amount"], ["Quantity"] = 1 }),
            });
        }
        foreach (var f in new[] { "Date", "CarModel", "CarNumber" }) pass[f] = c.Req[f];
        return new JObject { ["PayToken"] = pass["PayToken"] };
    }

    #endregion

    #region Patient's area

    static readonly Dictionary<PatientDataCategoryType, string> Categories = new()
    {
        [PatientDataCategoryType.Consultation] = "Consultations", [PatientDataCategoryType.Manipulation] = "Manipulations",
        [PatientDataCategoryType.Laboratory] = "LabStudies", [PatientDataCategoryType.Ray] = "RayStudies",
        [PatientDataCategoryType.Functional] = "FunctionalStudies", [PatientDataCategoryType.Endoscopy] = "EndoscopyStudies",
        [PatientDataCategoryType.Histology] = "HistologyStudies",
    };

    public object DataCategories(Call c) => new JArray(Categories.Select(k => new JObject
    {
        ["Type"] = (int)k.Key,
        ["LastUpdated"] = Filter(k.Value, new JObject { ["PatientId"] = c.Req["PatientId"] }).Max(x => (DateTime?)x["Date"]),
        ["LastViewed"] = Filter("Viewed", new JObject { ["PatientId"] = c.Req["PatientId"], ["CategoryType"] = (int)k.Key }).FirstOrDefault()?["LastViewed"],
    }));

    /// <summary>The user's contract of the card becomes the visitor's current patient.</summary>
    public object SwitchCard(Call c)
    {
        if (Filter("Contracts", new JObject { ["UserId"] = c.User, ["Card"] = c.Req["Card"] }).FirstOrDefault() is not { } contract)
            return new Fail("Карта не найдена.", "NotFound", false);
        Visitor["Patient"] = new JObject { ["Id"] = contract["Id"] };
        return true;
    }

    public object Viewed(Call c)
    {
        Filter("Viewed", new JObject { ["PatientId"] = c.Req["PatientId"], ["CategoryType"] = c.Req["CategoryType"] }).FirstOrDefault()?.Remove();
        c.Req["LastViewed"] = DateTime.Now;
        return Add("Viewed", c.Req);
    }

    /// <summary>One appointment per chosen employee or diagnostic time (or the check-up's); the slot is taken and the answer tells what was booked.</summary>
    public object Book(Call c)
    {
        var times = new[] { "Employee", "Diagnostic" }.SelectMany(t => (c.Req[t + "Times"] as JObject)?.Properties()
            .Select(p => (Type: t, Id: int.Parse(p.Name), Time: (DateTime)p.Value, Title: (JToken?)null)) ?? []).ToList();
        if (c.Req["CheckUpId"] is { } checkUp)
            times.Add(("Employee", (int)c.Req["EmployeeId"]!, (DateTime)c.Req["Time"]!, Items("CheckUps").FirstOrDefault(x => Eq(x["Id"], checkUp))?["Name"]));
        var booked = new List<string>();
        foreach (var (type, id, time, title) in times)
        {
            var item = Items(type + "s").FirstOrDefault(x => Eq(x["Id"], id));
            if (item == null) return new Fail("Не найдено", "NotFound", false);
            var slot = Slot(type, id, time);
            if (slot != null) slot["IsAvailable"] = false;
            var who = (JObject)item.DeepClone();
            who["DepartmentName"] = Items("Departments").FirstOrDefault(d => Eq(d["Id"], item["DepartmentId"]))?["Name"];
            var what = title ?? item["Name"] ?? (JToken)$"{item["LastName"]} {item["FirstName"]} {item["MiddleName"]}";
            booked.Add($"{what}, {time:dd.MM.yyyy} в {time:HH:mm}");
            Add("Appointments", new JObject
            {
                ["PatientId"] = c.Req["PatientId"], ["ScheduleId"] = Guid.NewGuid(), ["Type"] = type, [type] = who, ["Title"] = what,
                ["FromDate"] = time, ["ToDate"] = slot?["ToDate"] ?? time.AddMinutes(30), ["IsTele"] = slot?["IsTele"] ?? false,
            });
        }
        return new Info($"Вы записаны: {string.Join("; ", booked)}.", true);
    }

    /// <summary>The employee's or diagnostic's schedule slot that starts at the time.</summary>
    JToken? Slot(string type, JToken? id, DateTime time) =>
        Items(type + "Schedules").FirstOrDefault(s => Eq(s[type + "Id"], id) && (DateTime)s["FromDate"]! == time);

    /// <summary>A request without times, or a visitor's: kept, and the answer tells that it is taken and the hospital will call back.</summary>
    public object Request(Call c, string kind)
    {
        Add(kind, c.Req);
        var comment = $"{c.Req["Comment"]}";
        return new Info($"Заявка принята{(comment == "" ? "" : $": «{comment}»")}. Мы перезвоним Вам, чтобы подтвердить запись.", true);
    }

    /// <summary>The appointment is removed and its slot is free again.</summary>
    public object CancelAppointment(Call c)
    {
        if (Filter("Appointments", c.Req).FirstOrDefault() is not { } a) return new Fail("Запись не найдена.", "NotFound", false);
        var type = $"{a["Type"]}";
        if (Slot(type, a[type]?["Id"], (DateTime)a["FromDate"]!) is { } slot) slot["IsAvailable"] = true;
        a.Remove();
        return true;
    }

    public object QrPass(Call c) =>
        Items("Contracts").FirstOrDefault(x => Eq(x["Id"], c.Op.Path.Contains("Demo") ? DemoPatientId : c.Req["PatientId"])) is { } contract
            ? QrPng($"{contract["QrPassCode"]}")
            : new Fail("Нет пропуска", "NotFound");

    /// <summary>A PNG (8-bit grey, no filter) of the QR code of the text that ZXing lays out.</summary>
    public static byte[] QrPng(string text)
    {
        var qr = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 200, 200);
        var pixels = new MemoryStream();
        using (var z = new ZLibStream(pixels, CompressionLevel.Optimal))
            for (var y = 0; y < qr.Height; y++)
                z.Write([0, .. Enumerable.Range(0, qr.Width).Select(x => qr[x, y] ? (byte)0 : (byte)255)]);
        var png = new MemoryStream();
        png.Write([137, 80, 78, 71, 13, 10, 26, 10]);
        Chunk(png, "IHDR", [.. Int(qr.Width), .. Int(qr.Height), 8, 0, 0, 0, 0]);
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", []);
        return png.ToArray();
    }

    static byte[] Int(int v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];

    /// <summary>A PNG chunk: length, type, data and the CRC-32 of type and data.</summary>
    static void Chunk(Stream png, string type, byte[] data)
    {
        byte[] body = [.. Encoding.ASCII.GetBytes(type), .. data];
        var crc = body.Aggregate(~0u, (c, b) => Enumerable.Range(0, 8).Aggregate(c ^ b, (k, _) => (k & 1) != 0 ? 0xEDB88320 ^ (k >> 1) : k >> 1));
        png.Write([.. Int(data.Length), .. body, .. Int((int)~crc)]);
    }

    /// <summary>The PDF of a result of the patient's: by its id, or a lab study by name and date.</summary>
    public object Pdf(Call c, string noun)
    {
        var ids = c.Req.Properties().Where(p => p.Name != "PatientId").Select(p => p.Value).ToList();
        var item = Filter(KindOf(noun)!, new JObject { ["PatientId"] = c.Req["PatientId"] }).FirstOrDefault(x =>
            c.Req["StudyName"] != null ? Eq(x["Name"], c.Req["StudyName"]) && (DateTime)x["Date"]! == (DateTime)c.Req["StudyDate"]! : ids.Any(v => Eq(x["Id"], v)));
        return item == null ? new Fail("Не найдено", "NotFound") : PdfBytes($"{noun} {item["Id"]} {item["Date"]:yyyy-MM-dd}");
    }

    /// <summary>A one-page PDF carrying the text (ASCII) it is made for.</summary>
    public static byte[] PdfBytes(string text)
    {
        var s = $"BT /F1 14 Tf 50 780 Td ({Regex.Replace(text, @"[^\x20-\x7E]|[()\\]", "?")}) Tj ET";
        return Encoding.ASCII.GetBytes(
            "%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n" +
            "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Contents 4 0 R/Resources<</Font<</F1 5 0 R>>>>>>endobj\n" +
            $"4 0 obj<</Length {s.Length}>>stream\n{s}\nendstream endobj\n5 0 obj<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>endobj\n" +
            "trailer<</Root 1 0 R>>\n%%EOF\n");
    }

    #endregion

    #region Payments: the bank is a billing service that answers unpaid until its callback says otherwise

    public object CreateOrder(Call c)
    {
        var o = c.Req["Optional"] as JObject ?? new JObject();
        var id = Guid.NewGuid().ToString("N");
        var patient = c.Req["PatientId"] ?? o["PatientId"];
        Add("BankOrders", new JObject
        {
            ["Id"] = id, ["Amount"] = c.Req["Amount"], ["Date"] = DateTime.Now, ["Code"] = "Registered", ["Description"] = c.Req["Description"] ?? "Пополнение депозита",
            ["PatientId"] = patient, ["BillIds"] = o["BillIds"], ["PayToken"] = o["PayToken"], ["Deposit"] = c.Op.Path.Contains("Deposit"),
        });
        if (patient is { Type: not JTokenType.Null })
            Add("Acquirings", new JObject { ["PatientId"] = patient, ["Id"] = Guid.Parse(id), ["Date"] = DateTime.Now, ["Amount"] = c.Req["Amount"], ["State"] = "Awaiting" });
        return new JObject { ["BankOrderId"] = id, ["FormUrl"] = $"{c.Base}/bank/{id}" };
    }

    JObject? BankOrder(JToken? id) => Items("BankOrders").FirstOrDefault(x => Eq(x["Id"], id));

    public object BankOrderStatus(Call c) => BankOrder(c.Req["BankOrderId"]) ?? (object)new Fail("Заказ не найден.", "NotFound");

    /// <summary>The bank's call about an order (mdOrder): status 1 with "approved"/"deposited" pays it.</summary>
    public object BankCallback(Call c)
    {
        if (BankOrder(c.Req["mdOrder"]) is not { } order) return new Fail("Заказ не найден.", "NotFound", false);
        var paid = (int?)c.Req["status"] == 1 && $"{c.Req["operation"]}" is "approved" or "deposited";
        order["Code"] = paid ? $"{c.Req["operation"]}" == "approved" ? "Holded" : "Authorized" : "Declined";
        if (!paid) return true;
        foreach (var bill in Items("Orders").Where(b => order["BillIds"] is JArray ids && ids.Any(i => Eq(i, b["Id"])) || Eq(b["PayToken"], order["PayToken"])).ToList())
            bill.Remove();
        foreach (var p in Items("CarPasses").Where(p => Eq(p["PayToken"], order["PayToken"])))
            (p["IsPaid"], p["IsPayAllowed"], p["StateDescription"]) = (true, false, "Оплачен");
        foreach (var a in Items("Acquirings").Where(a => Eq(a["Id"], Guid.Parse($"{order["Id"]}"))))
            a["State"] = "Paid";
        if ((bool)order["Deposit"]! && Items("Contracts").FirstOrDefault(x => Eq(x["Id"], order["PatientId"])) is { } contract)
            contract["BalanceAmount"] = (long)contract["BalanceAmount"]! + (long)order["Amount"]!;
        return true;
    }

    /// <summary>Orders (bills) of a patient (with the token) or of a pay token; the payer and email are the patient's, for a pay token alone those of its bill's patient, and a pay token alone that names no bill is refused.</summary>
    public object PayOrders(Call c, bool demo)
    {
        var filter = new JObject { ["PatientId"] = demo ? DemoPatientId : c.Req["PatientId"], ["PayToken"] = c.Req["PayToken"] };
        if (filter["PatientId"]!.Type != JTokenType.Null && !demo && (c.User == null || !Owns(c.User, filter["PatientId"]!)))
            return new Fail("Требуется вход в учетную запись", "Unauthorized");
        var patient = filter["PatientId"]!.Type != JTokenType.Null ? filter["PatientId"] : Filter("Orders", filter).FirstOrDefault()?["PatientId"];
        if (patient == null && !Filter("Orders", filter).Any()) return new Fail("Счёт не найден или ссылка на оплату недействительна.", "NotFound");
        var contract = Items("Contracts").FirstOrDefault(x => Eq(x["Id"], patient));
        var user = User((string?)contract?["UserId"]);
        return new JObject
        {
            ["Orders"] = new JArray(Filter("Orders", filter)), ["Payer"] = contract?["AnonymizedName"],
            ["Email"] = user?["Email"], ["PayToken"] = c.Req["PayToken"], ["PatientId"] = contract?["Id"],
        };
    }

    public string BankPage(string id) => BankOrder(id) is { } o
        ? $"<html><body><h1>Оплата заказа {id}</h1><p>{o["Description"]}</p><p>Сумма: {o["Amount"]}</p><p>Статус: {o["Code"]}</p></body></html>"
        : "<html><body>Заказ не найден</body></html>";

    #endregion
}
