namespace FenlaTor
{
    /// <summary>
    /// Settings of the identity provider that <see cref="AuthenticationService"/> logs in at.
    /// </summary>
    public class AuthenticationServiceConfig
    {
        public string ClientId { get; set; } = string.Empty;
        public string ClientSecret { get; set; } = string.Empty;
        public string Endpoint { get; set; } = string.Empty;
        public bool UseDiscovery { get; set; }
        public bool RequireHttps { get; set; } = true;
    }
}
