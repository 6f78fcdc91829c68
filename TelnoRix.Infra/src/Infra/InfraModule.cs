using Autofac;
using FenlaTor;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Infra.repositories;

namespace TelnoRix.Infra;

/// <summary>
/// Registers what the service and the launcher take from Infra: the KMS repositories for the given GraphQL
/// endpoint, the POS database connections and the IAM login.
/// </summary>
public class InfraModule : Module
{
    private readonly Uri kmsGraphQLUrl;

    public InfraModule(Uri kmsGraphQLUrl)
    {
        this.kmsGraphQLUrl = kmsGraphQLUrl;
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<CloudEnvironmentRepositoryFactory>()
            .WithParameter(TypedParameter.From(kmsGraphQLUrl))
            .As<ICloudEnvironmentRepositoryFactory>()
            .SingleInstance();

        builder.RegisterType<MidetraDatabaseConnectionFactory>()
            .As<IMidetraDatabaseConnectionFactory>()
            .SingleInstance();

        builder.RegisterType<AuthenticationService>()
            .As<IAuthenticationService>()
            .SingleInstance();
    }
}
