/*
 * Fetches a package's update channels from the KMS GraphQL API and maps the nested
 * packages.getUpdateChannels result onto UpdateChannel objects holding id and name.
 */
using GraphQL;
using TelnoRix.Infra.Kms;

namespace TelnoRix.Infra.repositories.CloudEnvironmentRequests;

static class GetUpdateChannelsRequest
{
    public static async Task<List<UpdateChannel>> DoAsync(KmsClient kmsClient, int packageId)
    {
        // packageId goes in as a GraphQL variable named after the anonymous object's property,
        // matching $packageId declared Int!.
        var req = new GraphQLRequest
        {
            Query = @"
query ($packageId: Int!) {
    packages {
        getUpdateChannels(packageId: $packageId) {
            id
            name
        }
    }
}",
            Variables = new { packageId }
        };
        var resp = await kmsClient.SendQueryAsync<GetUpdateChannelsResponse>(req);
        // A missing packages object or channel list yields an empty list, never null.
        return resp.Packages?.GetUpdateChannels ?? new List<UpdateChannel>();
    }

    private class GetUpdateChannelsResponse
    {
        public GetUpdateChannelsType? Packages {get;set;}
    }

    private class GetUpdateChannelsType
    {
        public List<UpdateChannel>? GetUpdateChannels {get;set;}
    }

    public class UpdateChannel
    {
        public int Id {get;set;}
        public string Name {get;set;} = String.Empty;
    }
}
