// Stands in for the IAM token server's sessions: the access tokens it issued, each with its user and expiry.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace CloudStandIn;

public class TokenStore(TimeSpan lifetime)
{
    private readonly ConcurrentDictionary<string, (JsonObject User, DateTime Expires)> issued = new();

    public TimeSpan Lifetime => lifetime;

    public string Issue(JsonObject user)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        issued[token] = (user, DateTime.UtcNow + lifetime);
        return token;
    }

    /// <summary>The caller of a request: anonymous without an Authorization header, else the token's user, or null user and an invalid caller.</summary>
    public Caller Find(string? authorization)
    {
        if (string.IsNullOrEmpty(authorization))
        {
            return new Caller(null, true);
        }
        var token = authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? authorization[7..].Trim() : "";
        return issued.TryGetValue(token, out var entry) && entry.Expires > DateTime.UtcNow
            ? new Caller(entry.User, true)
            : new Caller(null, false);
    }
}

public record Caller(JsonObject? User, bool TokenValid);
