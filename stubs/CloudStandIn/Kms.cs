// Stands in for the KMS cloud server: answers the GraphQL queries about the caller's environment, its
// packages, their update channels and latest releases from the data file, for the caller of one request.
using System.Text.Json.Nodes;

namespace CloudStandIn;

public class Kms(JsonObject data, Caller caller)
{
    public JsonObject Execute(string query, JsonObject? variables)
    {
        try
        {
            if (!caller.TokenValid) throw new GraphQLFault("The access token is unknown or has expired", "authorization");
            return new JsonObject { ["data"] = ResolveObject("Query", QueryParser.Parse(query, variables)) };
        }
        catch (GraphQLFault fault)
        {
            var error = new JsonObject { ["message"] = fault.Message };
            if (fault.Code is not null) error["extensions"] = new JsonObject { ["code"] = fault.Code };
            // Any fault drops the whole result, leaving one error and null data, whereas a GraphQL
            // server following the specification keeps resolving the other fields and can return
            // partial data alongside field errors.
            return new JsonObject { ["errors"] = new JsonArray(error), ["data"] = null };
        }
    }

    private JsonObject ResolveObject(string type, List<Field>? selection)
    {
        var result = new JsonObject();
        foreach (var field in selection ?? throw new GraphQLFault($"A selection is required on type '{type}'"))
        {
            result[field.Name] = (type, field.Name) switch
            {
                ("Query", "environments") => ResolveObject("Environments", field.Selection),
                ("Query", "packages") => ResolveObject("Packages", field.Selection),
                ("Environments", "get") => Select(Environment(), field.Selection),
                ("Packages", "getPackages") => Select(new JsonArray(LinkedEnvironment()["packageIds"]!.AsArray()
                    .Select(id => (JsonNode?)PackageView(Package((int)id!))).ToArray()), field.Selection),
                ("Packages", "getLatestPackageRelease") => Select(LatestRelease(field.Arguments), field.Selection),
                ("Packages", "getUpdateChannels") => Select(UpdateChannels(field.Arguments), field.Selection),
                _ => throw new GraphQLFault($"Cannot query field '{field.Name}' on type '{type}'")
            };
        }
        return result;
    }

    /// <summary>Keeps only the selected fields of a value, through lists and nested objects.</summary>
    private static JsonNode? Select(JsonNode? value, List<Field>? selection) => value switch
    {
        null => null,
        JsonArray list => new JsonArray(list.Select(item => Select(item, selection)).ToArray()),
        JsonObject obj => new JsonObject((selection ?? throw new GraphQLFault("A selection is required on an object"))
            .Select(f => KeyValuePair.Create(f.Name, obj.TryGetPropertyValue(f.Name, out var v)
                ? Select(v, f.Selection)
                : throw new GraphQLFault($"Cannot query field '{f.Name}'")))),
        _ => value.DeepClone()
    };

    /// <summary>The caller's environment, or null for a user that no environment is linked to.</summary>
    private JsonObject? Environment()
    {
        var user = caller.User ?? throw new GraphQLFault("Authentication required", "authorization");
        return Items("environments").FirstOrDefault(e => (long)e["id"]! == (long)user["environmentId"]!);
    }

    private JsonObject LinkedEnvironment() =>
        Environment() ?? throw new GraphQLFault("No environment for this user", "not_found");

    /// <summary>A package the caller may see: a public one, or one in the caller's environment.</summary>
    private JsonObject Package(int id)
    {
        var package = Items("packages").FirstOrDefault(p => (int)p["id"]! == id)
            ?? throw new GraphQLFault($"Package {id} not found", "not_found");
        if ((bool?)package["public"] == true) return package;
        if (LinkedEnvironment()["packageIds"]!.AsArray().Any(p => (int)p! == id)) return package;
        throw new GraphQLFault($"Package {id} not found", "not_found");
    }

    private static JsonObject PackageView(JsonObject package)
    {
        var view = package.DeepClone().AsObject();
        view["policies"] = package["policies"]?.ToJsonString() ?? "";
        return view;
    }

    private JsonNode? LatestRelease(Dictionary<string, JsonNode?> arguments)
    {
        var request = Argument(arguments, "request");
        var packageId = (int)Package((int)Argument(request.AsObject(), "packageId"))["id"]!;
        var channelId = (int)Argument(request.AsObject(), "channelId");
        var latest = Items("releases")
            .Where(r => (int)r["packageId"]! == packageId && (int)r["channelId"]! == channelId)
            .MaxBy(r => Version.Parse((string)r["version"]!));
        return latest is null ? null : new JsonObject
        {
            ["version"] = (string?)latest["version"],
            ["packageVersion"] = new JsonObject { ["downloadLocation"] = (string?)latest["downloadLocation"] }
        };
    }

    private JsonArray UpdateChannels(Dictionary<string, JsonNode?> arguments)
    {
        var channelIds = Package((int)Argument(arguments, "packageId"))["channelIds"]!.AsArray().Select(c => (int)c!);
        return new JsonArray(Items("channels").Where(c => channelIds.Contains((int)c["id"]!)).Select(c => (JsonNode)c.DeepClone()).ToArray());
    }

    private static JsonNode Argument(IDictionary<string, JsonNode?> arguments, string name) =>
        arguments.TryGetValue(name, out var value) && value is not null
            ? value
            : throw new GraphQLFault($"Argument '{name}' is required");

    private IEnumerable<JsonObject> Items(string name) => data[name]!.AsArray().Select(i => i!.AsObject());
}
