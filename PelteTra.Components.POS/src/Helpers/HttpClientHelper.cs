/*
 * Static helpers that check and parse HTTP responses synchronously. They work as a check followed
 * by a parse. IsValidResponse throws for anything but a 200 with content. ReadResponse then
 * deserializes the body as JSON with the given naming policy.
 */
using System.Net;
using System.Text.Json;

namespace PelteTra.Components.POS.Helpers
{
    internal class HttpClientHelper
    {
        public static T ReadResponse<T>(
            string typeDescription,
            HttpResponseMessage httpResponse,
            JsonNamingPolicy jsonNamingPolicy
        ) {
            // Returns default(T) when no response is given. Otherwise it deserializes the body and
            // throws when the result is null, so a JSON body of null fails with the type
            // description in the message.
            T result = default(T);

            if (httpResponse != null)
            {
                var responseContent = httpResponse?.Content.ReadAsStringAsync().Result;
                if (responseContent == null)
                {
                    responseContent = "";
                }

                var options = new JsonSerializerOptions
                {
                    PropertyNamingPolicy = jsonNamingPolicy,
                };

                // The naming policy maps C# property names to JSON names. For example, camelCase
                // expects "totalHits" for TotalHits.
                result = JsonSerializer.Deserialize<T>(responseContent, options);

                if (result == null)
                {
                    throw new Exception("Error deserializing " + typeDescription);
                }
            }

            return result;
        }

        public static bool IsValidResponse(string requestDescription, HttpResponseMessage httpResponse)
        {
            // Only status 200 counts as valid, so other 2xx codes such as 204 are treated as
            // failures.
            var result = httpResponse != null && httpResponse.StatusCode == HttpStatusCode.OK && httpResponse.Content != null;

            // HandleBadResponse always throws, so this method either returns true or throws. False
            // never reaches the caller.
            if (!result) 
            {
                HandleBadResponse(requestDescription, httpResponse);
            }

            return result;
        }

        public static void HandleBadResponse(string requestDescription, HttpResponseMessage httpResponse)
        {
            var responseContent = httpResponse?.Content?.ReadAsStringAsync().Result;
            // The exception message is just the status code name, such as NotFound, or "unknown"
            // when there is no response.
            var errorText = httpResponse?.StatusCode.ToString() ?? "unknown";

            throw new Exception(errorText);
        }
    }
}
