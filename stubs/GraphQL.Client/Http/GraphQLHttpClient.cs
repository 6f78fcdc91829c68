// Stands in for the GraphQL.Client package: posts a GraphQL request as JSON to an endpoint over HttpClient.
using System.Text;
using GraphQL.Client.Serializer.SystemTextJson;

namespace GraphQL.Client.Http;

public class GraphQLHttpClient : IDisposable
{
    private readonly Uri endPoint;
    private readonly SystemTextJsonSerializer serializer;

    public HttpClient HttpClient { get; } = new HttpClient();

    public GraphQLHttpClient(string endPoint, SystemTextJsonSerializer serializer)
    {
        this.endPoint = new Uri(endPoint);
        this.serializer = serializer;
    }

    public void Dispose() => HttpClient.Dispose();

    /// <exception cref="HttpRequestException">The server could not be reached or answered with an HTTP error.</exception>
    public async Task<GraphQLResponse<T>> SendQueryAsync<T>(GraphQLRequest request, CancellationToken cancellationToken = default)
    {
        using var content = new StringContent(serializer.SerializeToString(request), Encoding.UTF8, "application/json");
        using var response = await HttpClient.PostAsync(endPoint, content, cancellationToken);
        response.EnsureSuccessStatusCode();
        await using var stream = await response.Content.ReadAsStreamAsync(cancellationToken);
        return await serializer.DeserializeFromUtf8StreamAsync<T>(stream, cancellationToken);
    }
}
