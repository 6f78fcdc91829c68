// Stands in for the GraphQL.Client package: the data and errors of a GraphQL answer.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GraphQL;

public interface IGraphQLResponse
{
    object? Data { get; }

    GraphQLError[]? Errors { get; }
}

public class GraphQLResponse<T> : IGraphQLResponse
{
    public T Data { get; set; } = default!;

    public GraphQLError[]? Errors { get; set; }

    object? IGraphQLResponse.Data => Data;
}

public class GraphQLError
{
    public string Message { get; set; } = string.Empty;

    /// <summary>
    /// The error's extensions with plain .NET values (string, long, double, bool, nested maps and lists),
    /// so that an entry compares equal to a pair such as ("code", "authorization").
    /// </summary>
    [JsonConverter(typeof(ExtensionsConverter))]
    public Dictionary<string, object>? Extensions { get; set; }

    private class ExtensionsConverter : JsonConverter<Dictionary<string, object>>
    {
        public override Dictionary<string, object>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return ToPlain(JsonElement.ParseValue(ref reader)) as Dictionary<string, object>;
        }

        public override void Write(Utf8JsonWriter writer, Dictionary<string, object> value, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize<IDictionary<string, object>>(writer, value, options);
        }

        private static object? ToPlain(JsonElement element) => element.ValueKind switch
        {
            JsonValueKind.Object => element.EnumerateObject().ToDictionary(p => p.Name, p => ToPlain(p.Value)!),
            JsonValueKind.Array => element.EnumerateArray().Select(ToPlain).ToList(),
            JsonValueKind.String => element.GetString(),
            JsonValueKind.Number => element.TryGetInt64(out var l) ? l : element.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }
}
