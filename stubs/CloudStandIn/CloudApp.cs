// Stands in for the cloud: the IAM token server (OAuth2 password grant, discovery under /iam) and the
// KMS GraphQL endpoint (/graphql), both answering from the JSON data file named by the DataFile setting.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CloudStandIn;

public static class CloudApp
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory
        });
        // its own settings file, so that it does not clash with the service's appsettings.json beside it in a test's output
        builder.Configuration.AddJsonFile("cloudstandin.json").AddCommandLine(args);
        var dataFile = Path.Combine(AppContext.BaseDirectory, builder.Configuration["DataFile"] ?? "cloud-data.json");
        var data = JsonNode.Parse(File.ReadAllText(dataFile))!.AsObject();
        var tokens = new TokenStore(TimeSpan.FromSeconds(builder.Configuration.GetValue("TokenLifetimeSeconds", 300)));

        var app = builder.Build();

        app.MapGet("/iam/.well-known/openid-configuration", (HttpRequest request) =>
        {
            var issuer = $"{request.Scheme}://{request.Host}/iam";
            return Results.Json(new Dictionary<string, object>
            {
                ["issuer"] = issuer,
                ["token_endpoint"] = issuer + "/token",
                ["jwks_uri"] = issuer + "/jwks",
                ["grant_types_supported"] = new[] { "password" }
            });
        });
        // The key set is always empty in this stub, whereas a real OpenID provider publishes the
        // public keys that clients use to check its signed tokens, so any client that validates
        // token signatures against this endpoint will fail.
        app.MapGet("/iam/jwks", () => Results.Json(new { keys = Array.Empty<object>() }));
        app.MapPost("/iam/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            if (form["grant_type"] != "password")
            {
                return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
            }
            var user = data["users"]!.AsArray().FirstOrDefault(u =>
                (string?)u!["userName"] == form["username"] && (string?)u["password"] == form["password"]);
            if (user is null)
            {
                return Results.Json(new { error = "invalid_grant", error_description = "Invalid user credentials" }, statusCode: 400);
            }
            return Results.Json(new Dictionary<string, object>
            {
                ["access_token"] = tokens.Issue(user.AsObject()),
                ["token_type"] = "Bearer",
                ["expires_in"] = (int)tokens.Lifetime.TotalSeconds,
                ["scope"] = "openid"
            });
        });

        app.MapPost("/graphql", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
            if (body?["query"] is not JsonValue query)
            {
                return Results.Json(new { errors = new[] { new { message = "No query in the request body" } } }, statusCode: 400);
            }
            var kms = new Kms(data, tokens.Find(request.Headers.Authorization));
            return Results.Text(kms.Execute(query.GetValue<string>(), body["variables"] as JsonObject).ToJsonString(), "application/json");
        });

        return app;
    }
}
