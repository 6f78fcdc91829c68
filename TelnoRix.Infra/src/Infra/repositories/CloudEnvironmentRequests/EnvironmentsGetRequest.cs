/*
 * Fetches the current cloud environment's id and online access code through one KMS GraphQL query.
 * The private response classes mirror the query's nesting, environments then get, so the
 * deserializer can map it. If either level is missing the method throws NotFoundException, so it
 * never actually returns null even though its signature allows it.
 */
using System;
using System.Threading.Tasks;
using TelnoRix.Core.dto;
using TelnoRix.Core.exceptions;
using TelnoRix.Infra.Kms;

namespace TelnoRix.Infra.repositories.CloudEnvironmentRequests;

static class EnvironmentsGetRequest
{
    public static async Task<CloudEnvironment?> DoAsync(KmsClient kmsClient)
    {
        var req = new GraphQL.GraphQLRequest
        {
            Query = @"
                    query {
                        environments {
                            get {
                                id
                                onlineAccessCode
                            }
                        } 
                    }"
        };
        
        var resp = await kmsClient.SendQueryAsync<EnvironmentsGetResponseType>(req);
        
        if (resp.Environments?.Get == null)
        {
            throw new NotFoundException("Unexpected null value in result");
        }
        return resp.Environments.Get;
    }
    
    private class EnvironmentsGetResponseType
    {
        public EnvironmentsGetType? Environments { get; set; }
    }

    private class EnvironmentsGetType
    {
        public CloudEnvironment? Get { get; set; }
    }
}
