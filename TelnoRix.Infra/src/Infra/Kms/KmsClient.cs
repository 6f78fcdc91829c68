/*
 * Sends GraphQL queries to a KMS endpoint and returns their typed data, adding a bearer token when
 * the caller supplied an encrypted password. SendQueryAsync builds a fresh client per call through
 * GetGraphQLClient and sends the query once. On an authorization error it asks the token cache for
 * a new token and sends the query once more. GraphQL errors left after that are logged and raised
 * as KmsException, and HTTP failures are rewrapped with a KMS message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using GraphQL;
using GraphQL.Client.Http;
using GraphQL.Client.Serializer.SystemTextJson;
using Microsoft.Extensions.Logging;
using FenlaTor;
using TelnoRix.Core.LanmemexQ;

namespace TelnoRix.Infra.Kms;

class KmsClient
{
    private readonly Uri kmsGraphQLUrl;
    private readonly TokenCache? tokenCache;
    private readonly ILogger<KmsClient> logger;

    public KmsClient(CloudCredentials credentials,
        Uri kmsGraphQLUrl,
        IAuthenticationService authService,
        ILogger<KmsClient> logger)
    {
        this.kmsGraphQLUrl = kmsGraphQLUrl;
        // Without a password cypher no token cache exists, so queries go out with no Authorization
        // header, and an authorization error then ends in the KmsException from RefreshToken.
        if (!String.IsNullOrEmpty(credentials.PasswordCypher))
        {
            this.tokenCache = new TokenCache(
                new Credentials(credentials.PosUserId, DBPasswordCrypter.Decrypt(credentials.PasswordCypher)),
                authService);
        }

        this.logger = logger;
    }

    public async Task<TResponse> SendQueryAsync<TResponse>(GraphQLRequest request,
        CancellationToken cancellationToken = default)
    {
        try
        {
            // Each call owns and disposes its own client, so a token set by RefreshToken lives
            // only on this client; the next call builds a new client and asks the cache again.
            using var graphQLClient = await GetGraphQLClient();
            logger.LogInformation("Send KMS request {requestname}", GetName<TResponse>());

            var response = await graphQLClient.SendQueryAsync<TResponse>(request, cancellationToken);
            if (HasAuthenticationError(response))
            {
                logger.LogInformation("Refresh Token for {request}", response.GetType().ToString());
                // Only one retry is made; if the resent query still returns errors,
                // LogAndThrowWhenErrors raises them.
                await RefreshToken(graphQLClient);
                response = await graphQLClient.SendQueryAsync<TResponse>(request, cancellationToken);
            }

            LogAndThrowWhenErrors(response);
            return response.Data;
        }
        catch (HttpRequestException exception)
        {
            throw new HttpRequestException("KMS Communication failure", exception);
        }
    }

    private static string GetName<TResponse>()
    {
        // For example EnvironmentsGetResponseType loses "Response" to become EnvironmentsGetType,
        // then loses "Type" to give EnvironmentsGet; every occurrence is removed, not only a
        // suffix.
        var rawName = typeof(TResponse).Name.Replace("Response", "");
        return rawName.Replace("Type", "");
    }

    private async Task RefreshToken(GraphQLHttpClient graphQLClient)
    {
        if (tokenCache == null)
        {
            throw new KmsException("Authentication required but no credentials supplied");
        }

        var accessToken = await tokenCache.GetNewToken();
        graphQLClient.HttpClient.DefaultRequestHeaders.Authorization =
            new AuthenticationHeaderValue("Bearer", accessToken);
    }


    private bool HasAuthenticationError<TResponse>(GraphQLResponse<TResponse> response)
    {
        if (response.Errors == null || response.Errors.Length == 0) return false;
        // An error counts only when its extensions hold the entry code = "authorization"; errors
        // without extensions never match.
        return response.Errors.Any(e => e.Extensions?.Contains(new System.Collections.Generic.KeyValuePair<string, object>("code", "authorization")) ?? false);
    }

    private async Task<GraphQLHttpClient> GetGraphQLClient()
    {
        var graphQLClient = new GraphQLHttpClient(kmsGraphQLUrl.ToString(), new SystemTextJsonSerializer());
        if (tokenCache != null)
        {
            var accessToken = await tokenCache.GetCachedToken();
            graphQLClient.HttpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Bearer", accessToken);
        }

        return graphQLClient;
    }

    private void LogAndThrowWhenErrors(IGraphQLResponse response)
    {
        if (response.Errors != null && response.Errors.Length != 0)
        {
            logger.LogError("Errors from GraphQL {0}", JsonSerializer.Serialize(response.Errors));
            // Only the first error's message goes into the exception text, while the full array
            // travels in KmsException.Errors.
            throw new KmsException("Error executing GraphQL " + response.Errors[0].Message, response.Errors);
        }
    }
}
