// Stands in for the GraphQL.Client.Serializer.SystemTextJson package: writes requests and reads answers with System.Text.Json.
using System.Text.Json;

namespace GraphQL.Client.Serializer.SystemTextJson;

public class SystemTextJsonSerializer
{
    private readonly JsonSerializerOptions options = new(JsonSerializerDefaults.Web);

    public string SerializeToString(GraphQLRequest request)
    {
        return JsonSerializer.Serialize(new { query = request.Query, variables = request.Variables }, options);
    }

    public async Task<GraphQLResponse<T>> DeserializeFromUtf8StreamAsync<T>(Stream stream, CancellationToken cancellationToken)
    {
        return await JsonSerializer.DeserializeAsync<GraphQLResponse<T>>(stream, options, cancellationToken)
            ?? throw new JsonException("Empty GraphQL response");
    }
}
