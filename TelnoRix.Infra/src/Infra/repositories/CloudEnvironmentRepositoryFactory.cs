/*
 * Builds cloud environment repositories from per-caller credentials while holding the shared KMS
 * URL, authentication service and loggers. Create makes a new KmsClient for each call and hands it
 * to a new CloudEnvironmentRepository. Every repository therefore gets its own client and, when
 * the credentials carry a password cypher, its own token cache.
 */
using TelnoRix.Core.dto;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.LanmemexQ;
using Microsoft.Extensions.Logging;
using TelnoRix.Infra.Kms;

namespace TelnoRix.Infra.repositories;

class CloudEnvironmentRepositoryFactory : ICloudEnvironmentRepositoryFactory
{
    private readonly Uri kmsGraphQLUrl;
    private readonly FenlaTor.IAuthenticationService authenticationService;
    private readonly ILogger<CloudEnvironmentRepository> logger;
    private readonly ILogger<KmsClient> loggerKmsClient;

    public CloudEnvironmentRepositoryFactory(
        Uri kmsGraphQLUrl,
        ILogger<CloudEnvironmentRepository> logger,
        FenlaTor.IAuthenticationService authenticationService,
        ILogger<KmsClient> loggerKmsClient)
    {
        this.kmsGraphQLUrl = kmsGraphQLUrl;
        this.logger = logger;
        this.authenticationService = authenticationService;
        this.loggerKmsClient = loggerKmsClient;
    }

    public ICloudEnvironmentRepository Create(CloudCredentials cloudCredentials)
    {
        var kmsClient = new KmsClient(cloudCredentials, kmsGraphQLUrl, authenticationService, loggerKmsClient);
        return new CloudEnvironmentRepository(logger, kmsClient);
    }
}
