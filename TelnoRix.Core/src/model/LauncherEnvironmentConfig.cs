/*
 * Launcher-kept settings: a version that starts empty and a deployment environment that defaults
 * to Production.
 */
namespace TelnoRix.Core.model
{
    public class LauncherEnvironmentConfig
    {
        public VersionNumber MidetraVersion { get; set; } = new VersionNumber();
        public CloudEnvironmentType DeploymentEnv { get; set; } = CloudEnvironmentType.Production;
    }
}
