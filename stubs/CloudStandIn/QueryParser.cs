// Stands in for the KMS cloud server's GraphQL front: reads the part of the GraphQL language that its
// clients send (a query with variable definitions, fields with arguments and nested selections).
using System.Text.Json.Nodes;

namespace CloudStandIn;

public record Field(string Name, Dictionary<string, JsonNode?> Arguments, List<Field>? Selection);

public class GraphQLFault(string message, string? code = null) : Exception(message)
{
    public string? Code => code;
}

public class QueryParser
{
    private readonly string text;
    private readonly JsonObject? variables;
    private int pos;

    private QueryParser(string text, JsonObject? variables)
    {
        this.text = text;
        this.variables = variables;
    }

    /// <summary>
    /// Reads only an optional "query" keyword and name, variable definitions and one selection set.
    /// Mutations, fragments, aliases, directives and variable default values all end in a syntax
    /// fault here. The GraphQL specification accepts all of these.
    /// </summary>
    public static List<Field> Parse(string query, JsonObject? variables)
    {
        var parser = new QueryParser(query, variables);
        if (parser.PeekName() == "query")
        {
            parser.ReadName();
            if (parser.PeekName() != "") parser.ReadName();
            if (parser.TryConsume('(')) parser.ReadVariableDefinitions();
        }
        var selection = parser.ReadSelectionSet();
        if (parser.More()) throw parser.Fault("Unexpected text after the query");
        return selection;
    }

    private void ReadVariableDefinitions()
    {
        while (!TryConsume(')'))
        {
            Expect('$');
            var name = ReadName();
            Expect(':');
            var type = ReadType();
            if (type.EndsWith('!') && variables?[name] is null)
                throw new GraphQLFault($"Variable '${name}' of required type '{type}' was not provided.");
        }
    }

    private string ReadType()
    {
        var type = TryConsume('[') ? "[" + ReadType() + ExpectAndReturn(']') : ReadName();
        return TryConsume('!') ? type + "!" : type;
    }

    private List<Field> ReadSelectionSet()
    {
        Expect('{');
        var fields = new List<Field>();
        while (!TryConsume('}'))
        {
            var name = ReadName();
            var arguments = new Dictionary<string, JsonNode?>();
            if (TryConsume('('))
            {
                while (!TryConsume(')'))
                {
                    var argument = ReadName();
                    Expect(':');
                    arguments[argument] = ReadValue();
                }
            }
            More();
            fields.Add(new Field(name, arguments, pos < text.Length && text[pos] == '{' ? ReadSelectionSet() : null));
        }
        return fields;
    }

    private JsonNode? ReadValue()
    {
        if (TryConsume('$')) return variables?[ReadName()]?.DeepClone();
        if (TryConsume('{'))
        {
            var obj = new JsonObject();
            while (!TryConsume('}'))
            {
                var name = ReadName();
                Expect(':');
                obj[name] = ReadValue();
            }
            return obj;
        }
        if (TryConsume('['))
        {
            var list = new JsonArray();
            while (!TryConsume(']')) list.Add(ReadValue());
            return list;
        }
        if (!More()) throw Fault("Value expected");
        var start = pos;
        if (text[pos] == '"')
        {
            for (pos++; pos < text.Length && text[pos] != '"'; pos++)
                if (text[pos] == '\\') pos++;
            pos++;
            return JsonNode.Parse(text[start..Math.Min(pos, text.Length)]);
        }
        if (text[pos] == '-' || char.IsDigit(text[pos]))
        {
            while (pos < text.Length && (char.IsDigit(text[pos]) || "-+.eE".Contains(text[pos]))) pos++;
            return JsonNode.Parse(text[start..pos]);
        }
        return ReadName() switch
        {
            "true" => true,
            "false" => false,
            "null" => null,
            var enumValue => enumValue
        };
    }

    /// <summary>Skips white space, commas and comments; true while text is left.</summary>
    private bool More()
    {
        while (pos < text.Length && (char.IsWhiteSpace(text[pos]) || text[pos] == ',' || text[pos] == '\uFEFF' || text[pos] == '#'))
        {
            if (text[pos] == '#')
                while (pos < text.Length && text[pos] != '\n') pos++;
            else
                pos++;
        }
        return pos < text.Length;
    }

    private string PeekName()
    {
        More();
        var end = pos;
        while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) end++;
        return text[pos..end];
    }

    private string ReadName()
    {
        var name = PeekName();
        if (name == "" || char.IsDigit(name[0])) throw Fault("Name expected");
        pos += name.Length;
        return name;
    }

    private bool TryConsume(char c)
    {
        if (!More()) throw Fault($"'{c}' expected");
        if (text[pos] != c) return false;
        pos++;
        return true;
    }

    private void Expect(char c)
    {
        if (!TryConsume(c)) throw Fault($"'{c}' expected");
    }

    private string ExpectAndReturn(char c)
    {
        Expect(c);
        return c.ToString();
    }

    private GraphQLFault Fault(string message) => new($"Syntax error at {pos}: {message}", "syntax");
}
