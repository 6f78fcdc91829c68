/*
 * Lists the software packages known to KMS with a single GraphQL query and maps each one to
 * SoftwarePackage. The private GetPackagesResponse and GetPackagesType classes follow the response
 * shape, packages then getPackages. When either level comes back null the method returns an empty
 * list rather than failing, while GraphQL errors still surface as KmsException from the client.
 * SoftwarePackage strings start empty, so fields the response leaves out read as empty strings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GraphQL;
using TelnoRix.Core.dto;
using TelnoRix.Infra.Kms;

namespace TelnoRix.Infra.repositories.CloudEnvironmentRequests;

static class GetPackagesRequest
{
    public static async Task<List<SoftwarePackage>> DoAsync(KmsClient kmsClient)
    {
        var req = new GraphQLRequest
        {
            Query = @"
query {
    packages {
        getPackages {
            id
            name
            description
            publisher
            logo
            policies
        }
    } 
}"
        };
        var resp = await kmsClient.SendQueryAsync<GetPackagesResponse>(req);
        if (resp.Packages?.GetPackages == null)
        {
            return new List<SoftwarePackage>();
        }
        return resp.Packages.GetPackages;
    }

    private class GetPackagesResponse
    {
        public GetPackagesType? Packages {get;set;}
    }

    private class GetPackagesType
    {
        public List<SoftwarePackage>? GetPackages {get;set;}
    }

    public class SoftwarePackage
    {
        public int Id {get;set;}
        public string Name {get;set;} = String.Empty;
        public string Description {get;set;} = String.Empty;
        public string Publisher {get;set;} = String.Empty;
        public string Logo {get;set;} = String.Empty;
        public string Policies {get;set;} = String.Empty;
    }
}
