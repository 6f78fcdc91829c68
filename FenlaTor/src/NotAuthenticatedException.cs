using System.Security.Authentication;

namespace FenlaTor
{
    /// <summary>
    /// This represents the authserver being unable to authenticate the given user,
    /// due to bad credentials or improper configuration.
    /// </summary>
    public class NotAuthenticatedException : AuthenticationException
    {
        public NotAuthenticatedException(string message) : base(message)
        {
        }
    }
}
