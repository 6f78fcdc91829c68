using System.Threading;
using System.Threading.Tasks;

namespace FenlaTor
{
    public interface IAuthenticationService
    {
        /// <summary>
        /// Authenticate to the authserver.
        /// Throws if authentication fails.
        /// </summary>
        /// <param name="req">The username/password request</param>
        /// <returns>A token which represents a completed login</returns>
        Task<AuthenticationResponse>Authenticate(ICredentials req, CancellationToken cancellationToken = default);
    }
}
