// Stands in for the GraphQL.Client package: a query with its variables, as sent to the server.
namespace GraphQL;

public class GraphQLRequest
{
    public string Query { get; set; } = string.Empty;

    public object? Variables { get; set; }
}
