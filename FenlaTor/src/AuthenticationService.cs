/*
 * Obtains OAuth2 access tokens with the resource owner password grant through IdentityModel. The
 * token request goes either to the configured endpoint or, when discovery is on, to the token
 * endpoint read once from the discovery document and kept in _tokenEndpoint. Rejected credentials
 * (invalid_grant or HTTP 401) become NotAuthenticatedException, and other failures, including
 * failed discovery, become AuthenticationFailureException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel;
using IdentityModel.Client;
using Microsoft.Extensions.Options;

namespace FenlaTor
{
    /// <summary>
    /// Performs authentication with the configured identity provider.
    /// </summary>
    public class AuthenticationService : IAuthenticationService
    {
        private readonly AuthenticationServiceConfig config;
        private readonly IHttpClientFactory httpClientFactory;
        /// <summary>
        /// Token endpoint found by discovery; null until the first successful discovery, then
        /// reused by later calls on this instance.
        /// </summary>
        private string? _tokenEndpoint;

        public AuthenticationService(
            IOptions<AuthenticationServiceConfig> config,
            IHttpClientFactory httpClientFactory)
        {
           this.config = config.Value;
           this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        ///  Attempts to authenticate an application using the resource owner password credentials flow.
        /// </summary>
        /// <param name="authenticationRequest">A username/password request. Must not be null</param>
        /// <param name="cancellationToken">A token which may be used to cancel a pending authentication</param>
        /// <returns>When successful, an authentication response</returns>
        /// <exception cref="AuthenticationFailureException">Thrown if an error occurs during the authentication request</exception>
        /// <exception cref="NotAuthenticatedException">Thrown when the provided username/password
        /// credentials were not correct.</exception>
        public async Task<AuthenticationResponse> Authenticate(ICredentials authenticationRequest, CancellationToken cancellationToken = default)
        {
            // One client per call, used for both discovery and the token request.
            var httpClient = httpClientFactory.CreateClient();
            var tokenRequest = new PasswordTokenRequest()
            {
                Address = await GetTokenEndpoint(httpClient),
                ClientId = config.ClientId,
                ClientSecret= config.ClientSecret,
                UserName = authenticationRequest.UserName,
                Password = authenticationRequest.Password,
            };
            // Failures come back as an error response with an ErrorType, which CreateException
            // maps to an exception.
            var tokenResponse = await httpClient.RequestPasswordTokenAsync(tokenRequest, cancellationToken);
            if (tokenResponse.IsError)
            {
                throw CreateException(tokenResponse);
            }

            return new AuthenticationResponse(tokenResponse);
        }

        /// <summary>
        /// Returns the exception so that Authenticate throws it; only an unknown ErrorType throws
        /// from here.
        /// </summary>
        private Exception CreateException(TokenResponse response)
        {
            switch (response.ErrorType)
            {
                case ResponseErrorType.None:
                    return new ArgumentException("response is not in an error state");
                
                case ResponseErrorType.Protocol:
                    // A wrong username or password is answered with the invalid_grant error.
                    if (response.Error == OidcConstants.TokenErrors.InvalidGrant)
                        return new NotAuthenticatedException(response.Error);
                    // Any other protocol error, such as invalid_client, is unrecoverable and keeps
                    // response.Exception as the inner exception.
                    return new AuthenticationFailureException(
                        "Protocol error during authentication " + response.Error, response.Exception);

                case ResponseErrorType.Http:
                    return CreateExceptionForHttpError(response);
                case ResponseErrorType.Exception:
                    return new AuthenticationFailureException(
                        "Unexpected exception during authentication " + response.Error, response.Exception);
                case ResponseErrorType.PolicyViolation:
                    return new AuthenticationFailureException(
                        "Policy violation " + response.Error);
                default:
                    // Throws rather than returns, so a new enum value surfaces from Authenticate
                    // as NotImplementedException.
                    throw new NotImplementedException($"IndentityModel has introduced new ResponseErrorType value {response.ErrorType}");
            }
        }

        /// <summary>
        /// HTTP 401 means the server refused the caller and maps to NotAuthenticatedException; any
        /// other status, for example 500, becomes AuthenticationFailureException.
        /// </summary>
        private Exception CreateExceptionForHttpError(TokenResponse response)
        {
            if (response.HttpStatusCode == HttpStatusCode.Unauthorized)
            {
                return new NotAuthenticatedException(response.Error);
            }

            return new AuthenticationFailureException("Unexpected HTTP error " + response.Error);
        }

        /// <summary>
        /// With UseDiscovery off, config.Endpoint is the token endpoint itself; with it on,
        /// config.Endpoint is the discovery address.
        /// </summary>
        private async Task<string> GetTokenEndpoint(HttpClient httpClient)
        {
            if (!config.UseDiscovery)
            {
                return config.Endpoint;
            }

            // A failed discovery throws and leaves the field empty, so the next call tries
            // discovery again.
            if (string.IsNullOrEmpty(_tokenEndpoint))
            {
                await PerformDiscovery(httpClient);
            }

            return _tokenEndpoint!;
        }

        private async Task PerformDiscovery(HttpClient httpClient)
        {
            // HTTPS is required only as configured, but plain HTTP to a loopback address is always
            // allowed.
            var discoveryRequest = new DiscoveryDocumentRequest
            {
                Address = config.Endpoint,
                Policy = new DiscoveryPolicy
                {
                    RequireHttps = config.RequireHttps,
                    AllowHttpOnLoopback = true,
                }
            };
            var discoveryResponse = await httpClient.GetDiscoveryDocumentAsync(discoveryRequest);
            if (discoveryResponse.IsError)
            {
                throw new AuthenticationFailureException(
                    "Discovery of token endpoint failed: " + discoveryResponse.Error);
            }

            _tokenEndpoint = discoveryResponse.TokenEndpoint;
        }
    }
}
