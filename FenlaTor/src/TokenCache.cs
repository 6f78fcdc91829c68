/*
 * Supplies an access token for one fixed set of credentials, reusing the last response until its
 * ExpiresIn has elapsed. GetNewToken always re-authenticates, and GetCachedToken calls it only
 * when the cache misses.
 */
using System.Threading.Tasks;
using NodaTime;

namespace FenlaTor
{
    /// <summary>
    /// A cache for Oauth-tokens that handles caching, refresh, etc.
    /// </summary>
    public class TokenCache
    {
        private readonly ICredentials credentials;
        private readonly IAuthenticationService authService;
        private readonly IClock clock;
        private Instant lastRetrieve;
        private AuthenticationResponse? currentToken;

        public TokenCache(ICredentials credentials, IAuthenticationService authService, IClock? clock = null)
        {
            this.credentials = credentials;
            this.authService = authService;
            this.clock = clock ?? SystemClock.Instance;
        }

        public async Task<string?> GetCachedToken()
        {
            var result = GetTokenFromCache();
            if (result != null)
            {
                return result;
            }

            return await GetNewToken();
        }

        public async Task<string?> GetNewToken()
        {
            // Clearing first means a throwing Authenticate leaves no stale token behind. The
            // timestamp is taken before the request, so expiry is counted from no later than
            // issue.
            currentToken = null;
            lastRetrieve = clock.GetCurrentInstant();

            currentToken = await authService.Authenticate(credentials);
            return currentToken.AccessToken;
        }

        private string? GetTokenFromCache()
        {
            if (currentToken == null)
            {
                return null;
            }

            // Example: retrieved at T with ExpiresIn 300, the token is returned up to and
            // including T+300s and null after that.
            if (lastRetrieve + Duration.FromSeconds(currentToken.ExpiresIn) < clock.GetCurrentInstant())
            {
                return null;
            }

            return currentToken.AccessToken;
        }
    }
}
