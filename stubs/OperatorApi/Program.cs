// Stand-in of the operator's REST server (token, identity, customers, assets, cycle events), over
// its seed data file. Options: --urls URL; --seed PATH (or env OPERATORAPI_SEED), default seed.json
// beside the program; --token-lifetime SECONDS (or env OPERATORAPI_TOKEN_LIFETIME), default from
// the seed. Prints one line per request ("METHOD /path STATUS") and one per stored event.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using LordeTia;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

var seedPath = app.Configuration["seed"] ?? app.Configuration["OPERATORAPI_SEED"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath));
var lifetime = int.Parse(app.Configuration["token-lifetime"] ?? app.Configuration["OPERATORAPI_TOKEN_LIFETIME"] ?? seed.TokenLifetimeSeconds.ToString());

// Tokens are "<user uuid>.<expiry ticks, or refresh>.<signature>", signed with the client secret
// rather than kept in memory, so they outlive a restart of the server as a real server's do.
string Sign(string body) => body + "." + Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(seed.ClientSecret), Encoding.UTF8.GetBytes(body)));

User Holder(string token, bool isRefresh)
{
    var parts = token.Split('.');
    if (parts.Length != 3 || Sign(parts[0] + "." + parts[1]) != token)
        return null;
    bool valid = isRefresh ? parts[1] == "refresh" : long.TryParse(parts[1], out var expiry) && expiry > DateTime.UtcNow.Ticks;
    return valid ? seed.Users.FirstOrDefault(u => u.uuid == parts[0]) : null;
}

var events = new ConcurrentQueue<JsonObject>();

// The request line is printed just before the answer leaves, so a client that has its answer
// finds the line already written.
app.Use((ctx, next) =>
{
    ctx.Response.OnStarting(() =>
    {
        Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path} {ctx.Response.StatusCode}");
        return Task.CompletedTask;
    });
    return next();
});

User Caller(HttpRequest request)
{
    var header = request.Headers.Authorization.ToString();
    // The scheme is matched as "Bearer " with that case only, where HTTP treats the scheme name
    // without regard to case, so a header starting "bearer " counts as no caller here.
    return header.StartsWith("Bearer ") ? Holder(header.Substring(7), false) : null;
}

object Tokens(User user, string refreshToken)
{
    var accessToken = Sign(user.uuid + "." + DateTime.UtcNow.AddSeconds(lifetime).Ticks);
    return new { access_token = accessToken, refresh_token = refreshToken, expires_in = lifetime, token_type = "Bearer" };
}

app.MapPost("/" + Constants.accessTokenUrl, async (HttpRequest request) =>
{
    if (!request.HasFormContentType)
        return Results.BadRequest(new { error = "invalid_request" });
    var form = await request.ReadFormAsync();
    if (form[Constants.clientIdKey] != seed.ClientId || form[Constants.clientSecretKey] != seed.ClientSecret)
        return Results.Json(new { error = "invalid_client" }, statusCode: 401);
    switch (form[Constants.grantTypeKey].ToString())
    {
        case "password":
            var user = seed.Users.FirstOrDefault(u => string.Equals(u.email, form[Constants.usernameKey], StringComparison.OrdinalIgnoreCase) && u.password == form[Constants.passwordKey]);
            // Here invalid_grant, for a wrong email or password and for a bad refresh token, comes
            // with status 401, where OAuth 2.0 answers it with 400 and keeps 401 for
            // invalid_client.
            return user == null ? Results.Json(new { error = "invalid_grant" }, statusCode: 401) : Results.Json(Tokens(user, Sign(user.uuid + ".refresh")));
        case "refresh_token":
            var refreshToken = form[Constants.refreshToken].ToString();
            var owner = Holder(refreshToken, true);
            return owner != null ? Results.Json(Tokens(owner, refreshToken)) : Results.Json(new { error = "invalid_grant" }, statusCode: 401);
        default:
            return Results.BadRequest(new { error = "unsupported_grant_type" });
    }
});

app.MapGet("/" + Constants.UserDetailUrl, (HttpRequest request) =>
{
    var user = Caller(request);
    return user == null ? Results.Unauthorized() : Results.Json(new { status = 200, metadata = new { msg = "success" }, user = new { user.email, user.fname, user.lname, user.uuid } });
});

app.MapGet("/" + Constants.CustomerAPIUrl, (HttpRequest request) =>
{
    var user = Caller(request);
    return user == null ? Results.Unauthorized() : Results.Json(new
    {
        status = 200,
        metadata = new { msg = "success" },
        customer = seed.Customers.Where(c => user.customers.Contains(c.uid)).Select(c => new { c.uid, c.name, c.type })
    });
});

app.MapGet("/" + Constants.assetRetrivalURL, (HttpRequest request) =>
{
    var user = Caller(request);
    if (user == null)
        return Results.Unauthorized();
    var customerUid = request.Headers[Constants.CustomerUIDHeaderType].ToString();
    if (customerUid == "")
        return Results.BadRequest(new { error = "customer header missing" });
    if (!user.customers.Contains(customerUid))
        return Results.Json(new { error = "customer not permitted" }, statusCode: 403);
    return Results.Json(seed.Customers.First(c => c.uid == customerUid).assets);
});

app.MapPost("/" + Constants.SyncEventAPIUrl, async (HttpRequest request) =>
{
    var user = Caller(request);
    if (user == null)
        return Results.Unauthorized();
    JsonArray posted;
    try
    {
        posted = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) as JsonArray;
    }
    catch (JsonException)
    {
        posted = null;
    }
    if (posted == null)
        return Results.BadRequest(new { error = "body is not a JSON array of events" });

    // Every event is checked before any is stored: the batch is taken whole or not at all.
    var accepted = new List<JsonObject>();
    foreach (var node in posted)
    {
        var ev = node as JsonObject;
        string Field(string name) => ev?[name] is JsonValue v ? v.ToString() : null;
        if (string.IsNullOrEmpty(Field("AssetUID")) || string.IsNullOrEmpty(Field("EventType")) || string.IsNullOrEmpty(Field("EventTime")))
            return Results.BadRequest(new { error = "event lacks its asset, type or time" });
        // The event's customer, or when it names none, whichever of the user's customers holds the asset.
        var customer = seed.Customers.FirstOrDefault(c => user.customers.Contains(c.uid)
            && (string.IsNullOrEmpty(Field("CustomerUID")) || c.uid == Field("CustomerUID"))
            && c.assets.Any(a => a.AssetUID == Field("AssetUID")));
        if (customer == null)
            return Results.BadRequest(new { error = "asset " + Field("AssetUID") + " is not the customer's" });
        ev["CustomerUID"] = customer.uid;
        accepted.Add(ev);
    }
    foreach (var ev in accepted)
    {
        events.Enqueue(ev);
        Console.WriteLine($"EVENT {ev["AssetUID"]} {ev["EventType"]} {ev["EventTime"]} customer={ev["CustomerUID"]} user={ev["UserUID"]} device={ev["DeviceID"]} lat={ev["Latitude"]} lon={ev["Longitude"]}");
    }
    return Results.Json(new { status = 200, metadata = new { msg = accepted.Count + " events stored" } });
});

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("OperatorApi listening on " + string.Join(" ", app.Urls) + " (seed " + seedPath + ", token lifetime " + lifetime + " s)"));
app.Run();

class Seed
{
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public int TokenLifetimeSeconds { get; set; }
    public List<User> Users { get; set; }
    public List<Customer> Customers { get; set; }
}

class User
{
    public string email { get; set; }
    public string password { get; set; }
    public string fname { get; set; }
    public string lname { get; set; }
    public string uuid { get; set; }
    public List<string> customers { get; set; }
}

class Customer
{
    public string uid { get; set; }
    public string name { get; set; }
    public string type { get; set; }
    public List<Asset> assets { get; set; }
}

class Asset
{
    public string AssetUID { get; set; }
    public string AssetName { get; set; }
    public string SerialNumber { get; set; }
    public string MakeCode { get; set; }
    public string Model { get; set; }
    public string AssetTypeName { get; set; }
    public double TargetCycleCount { get; set; }
}
