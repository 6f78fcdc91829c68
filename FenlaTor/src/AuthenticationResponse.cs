using IdentityModel.Client;

namespace FenlaTor
{
    /// <summary>
    /// Models an Oauth2 authentication response.
    /// </summary>
    public class AuthenticationResponse
    {
        /// <summary>
        /// The provided access token which can be used as a bearer token.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// The number of seconds until the access token will expire.
        /// </summary>
        public int ExpiresIn { get; set; }

        /// <summary>
        /// A refresh token that can be used to retrieve a new access token.
        ///
        /// Note that some identity providers will also issue new refresh tokens as part of this process,
        /// so you should override the old refresh token with the new value when using a refresh token.
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// The number of seconds until the refresh token expires, or zero if the refresh token does not expire.
        /// </summary>
        public int RefreshExpiresIn { get; set; }

        /// <summary>
        /// The type of token which is being provided. Usually "Bearer"
        /// </summary>
        public string TokenType { get; set; } = "";

        /// <summary>
        /// The scope of the provided token.  Depending on the client setup, this may be a subset of the scopes
        /// requested.
        /// </summary>
        public string Scope { get; set; } = "";


        public AuthenticationResponse(string accessToken)
        {
            AccessToken = accessToken;
        }

        public AuthenticationResponse(TokenResponse tokenResponse)
        {
            AccessToken = tokenResponse.AccessToken ?? throw new AuthenticationFailureException("No access token received");
            ExpiresIn = tokenResponse.ExpiresIn;
            RefreshToken = tokenResponse.RefreshToken;
            RefreshExpiresIn = GetRefreshExpiresIn(tokenResponse);
            TokenType = tokenResponse.TokenType ?? "";
            Scope = tokenResponse.Scope ?? "";
        }

        private int GetRefreshExpiresIn(TokenResponse tokenResponse)
        {
            var raw = tokenResponse.TryGet("refresh_expires_in");
            if (raw != null && int.TryParse(raw, out var result))
            {
                return result;
            }
            return 0;
        }
    }
}
