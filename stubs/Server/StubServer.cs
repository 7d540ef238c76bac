// Stands in for the app's backend server: HTTP on 127.0.0.1 with the protocol of the app's RemoteDatabase, Report and
// ResetPasswordPageViewModel, serving the rows of a data file and keeping the reports it receives in an inbox folder.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Web;

namespace Stoercode.Server;

/// <summary>
/// Stands in for the app's backend server. <c>&lt;base&gt;api</c> takes the app's form POSTs, <c>&lt;base&gt;reset</c> the password
/// reset, <c>&lt;base&gt;generate_204</c> the connectivity check. <c>checkLogin</c> always refuses.
/// </summary>
public sealed class StubServer : IDisposable
{
    /// <summary>The app's DEFAULT_DATEFORMAT: since/until arrive in it, and the data file's "Changed" stamps use it.</summary>
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

    /// <summary>The data file shipped next to the program.</summary>
    public static readonly string ShippedDataFile = Path.Combine(AppContext.BaseDirectory, "data.json");

    const string EncryptionKey = "PLACEHOLDER_ENCRYPTION_PASSWORD";
    const string LoginRefused = "Anmeldung abgelehnt: keine gültige Lizenz.";

    // answers and inbox files keep umlauts readable
    static readonly JsonSerializerOptions Readable = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    // action → table of the data file, and the fields the app decrypts
    static readonly Dictionary<string, (string Table, string[] Encrypted)> Lists = new()
    {
        ["getNavigationElements"] = ("NavigationElements", []),
        ["getNavigationToErrorcode"] = ("NavigationToErrorcode", []),
        ["getErrorcodeEnc"] = ("Errorcodes", ["Content"]),
        ["getTelefoneEnc"] = ("ContactData", ["Content"]),
        ["getZugangscodesEnc"] = ("AccessData", ["Content"]),
        ["getHerstellerhinweiseEnc"] = ("VendorNotes", ["Content"]),
        ["getAnleitungenEnc"] = ("Manuals", ["Content"]),
        ["getDocumentsEnc"] = ("Documents", ["Content"]),
        ["getSparepartsEnc"] = ("Spareparts", ["Content"]),
        ["getWPEnc"] = ("Wartungsplan", ["Title"]),
        ["getWPStepsEnc"] = ("WartungsplanStep", []),
        ["getWPTasksEnc"] = ("WartungsplanTask", ["title", "desc", "hint", "control_values", "control_select"]),
        ["getWPtoModelEnc"] = ("WartungsplanToModel", []),
        ["getCategoryPictures"] = ("CategoryPictures", []),
        ["getCompanyLogo"] = ("LogoData", []),
    };

    readonly HttpListener _listener = new();
    readonly JsonObject _data;
    readonly string _basePath;

    /// <param name="baseAddress">e.g. "http://127.0.0.1:5080/"</param>
    /// <param name="dataFile">the rows to serve, e.g. <see cref="ShippedDataFile"/></param>
    /// <param name="inboxFolder">where sendEMailToSupport and sendWP are stored, one subfolder per report</param>
    public StubServer(string baseAddress, string dataFile, string inboxFolder)
    {
        BaseAddress = baseAddress.EndsWith('/') ? baseAddress : baseAddress + "/";
        InboxFolder = inboxFolder;
        _data = JsonNode.Parse(File.ReadAllText(dataFile), documentOptions: new() { CommentHandling = JsonCommentHandling.Skip })!.AsObject();
        _basePath = new Uri(BaseAddress).AbsolutePath;
        _listener.Prefixes.Add(BaseAddress);
    }

    public string BaseAddress { get; }
    public string InboxFolder { get; }

    /// <summary>Starts listening; requests are answered in the background until <see cref="Dispose"/>.</summary>
    public void Start()
    {
        Directory.CreateDirectory(InboxFolder);
        _listener.Start();
        _ = Task.Run(ListenAsync);
    }

    /// <summary>Stops listening.</summary>
    public void Dispose() => _listener.Close();

    /// <summary>The reports stored in an inbox folder, oldest first.</summary>
    public static IReadOnlyList<InboxReport> ReadInbox(string inboxFolder) =>
        Directory.GetDirectories(inboxFolder).Order(StringComparer.Ordinal).Select(folder => new InboxReport(
            folder,
            JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(folder, "fields.json")))!,
            Directory.GetFiles(folder).Where(file => Path.GetFileName(file) != "fields.json")
                .ToDictionary(file => Path.GetFileName(file), File.ReadAllBytes))).ToList();

    async Task ListenAsync()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }
            _ = Task.Run(() => Answer(context));
        }
    }

    void Answer(HttpListenerContext context)
    {
        var response = context.Response;
        try
        {
            var (status, json) = context.Request.Url!.AbsolutePath[_basePath.Length..] switch
            {
                "generate_204" => (204, null),
                "api" => Api(ReadForm(context.Request)),
                "reset" => Reset(JsonNode.Parse(ReadBody(context.Request))!),
                _ => (404, null),
            };
            response.StatusCode = status;
            if (json != null)
            {
                var body = Encoding.UTF8.GetBytes(json.ToJsonString(Readable));
                response.ContentType = "application/json; charset=utf-8";
                response.OutputStream.Write(body);
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            response.StatusCode = 500;
        }
        response.Close();
    }

    (int, JsonNode?) Api(Dictionary<string, string> form)
    {
        var action = form.GetValueOrDefault("action") ?? "";
        if (action == "checkLogin")
            return (200, new JsonObject { ["meta"] = new JsonObject { ["message"] = LoginRefused } });
        if (action is "sendEMailToSupport" or "sendWP")
        {
            Store(action, form);
            return (200, null);
        }
        if (!Lists.TryGetValue(action, out var list))
            return (400, null);

        var rows = _data[list.Table]!.AsArray().Select(row => row!.AsObject());
        if (form.TryGetValue("since", out var since))
            rows = rows.Where(row => ParseDate((string)row["Changed"]!) >= ParseDate(since));
        if (form.TryGetValue("until", out var until))
            rows = rows.Where(row => ParseDate((string)row["Changed"]!) < ParseDate(until));
        if (form.GetValueOrDefault("special") == "count")
            return (200, new JsonObject { ["result"] = new JsonArray(), ["meta"] = new JsonObject { ["rows"] = rows.Count() } });

        rows = rows.Skip(int.Parse(form.GetValueOrDefault("offset") ?? "0"));
        if (int.TryParse(form.GetValueOrDefault("limit"), out var limit) && limit > 0)
            rows = rows.Take(limit);

        var result = new JsonArray();
        foreach (var row in rows)
        {
            var item = row.DeepClone().AsObject();
            item.Remove("Changed");
            foreach (var field in list.Encrypted)
            {
                if (item[field]?.GetValue<string>() is { Length: > 0 } text)
                    item[field] = Encrypt(text, form["iv"]);
            }
            result.Add(item);
        }
        return (200, new JsonObject { ["result"] = result });
    }

    (int, JsonNode?) Reset(JsonNode request)
    {
        var email = ((string?)request["email"] ?? "").Trim();
        var known = _data["Accounts"]!.AsArray().Any(account => string.Equals((string?)account!["Email"], email, StringComparison.OrdinalIgnoreCase));
        return (200, new JsonObject { ["error"] = !known });
    }

    // one subfolder per report: fields.json with the form fields, one file per non-empty attachment (att01..att06)
    void Store(string action, Dictionary<string, string> form)
    {
        var folder = Path.Combine(InboxFolder, $"{DateTime.Now:yyyyMMdd-HHmmss-fffffff}-{action}");
        Directory.CreateDirectory(folder);
        var fields = new Dictionary<string, string>();
        foreach (var (name, value) in form)
        {
            if (name.StartsWith("att") && value.Length > 0)
                File.WriteAllBytes(Path.Combine(folder, name), Convert.FromBase64String(value));
            else
                fields[name] = value;
        }
        File.WriteAllText(Path.Combine(folder, "fields.json"), JsonSerializer.Serialize(fields, Readable));
    }

    static string Encrypt(string text, string iv)
    {
        using var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(EncryptionKey));
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), Encoding.UTF8.GetBytes(iv), PaddingMode.PKCS7));
    }

    static DateTime ParseDate(string text) =>
        DateTime.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
            ? date
            : DateTime.Parse(text, CultureInfo.InvariantCulture);

    static string ReadBody(HttpListenerRequest request)
    {
        using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
        return reader.ReadToEnd();
    }

    // form-urlencoded (RemoteDatabase) or multipart/form-data with text parts (Report)
    static Dictionary<string, string> ReadForm(HttpListenerRequest request)
    {
        var body = ReadBody(request);
        var form = new Dictionary<string, string>();
        var boundary = Regex.Match(request.ContentType ?? "", "^multipart/form-data;.*boundary=\"?([^\";]+)");
        if (boundary.Success)
        {
            foreach (var part in body.Split("--" + boundary.Groups[1].Value)[1..^1])
            {
                var headerEnd = part.IndexOf("\r\n\r\n");
                var name = Regex.Match(part[..headerEnd], "\\bname=\"?([^\";\r\n]+)").Groups[1].Value;
                form[name] = part[(headerEnd + 4)..^2];
            }
        }
        else
        {
            var query = HttpUtility.ParseQueryString(body);
            foreach (var key in query.AllKeys)
            {
                if (key != null)
                    form[key] = query[key]!;
            }
        }
        return form;
    }
}

/// <summary>One report the server received: its folder, its form fields (attachments left out) and its attachments by field name.</summary>
public sealed record InboxReport(string Folder, IReadOnlyDictionary<string, string> Fields, IReadOnlyDictionary<string, byte[]> Attachments);
