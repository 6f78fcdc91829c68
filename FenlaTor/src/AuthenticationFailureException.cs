using System;
using System.Security.Authentication;

namespace FenlaTor
{
    
    /// <summary>
    /// This class represents an error state in authentication that we cannot recover from.
    /// </summary>
    public class AuthenticationFailureException : AuthenticationException
    {
        public AuthenticationFailureException(string message) : base(message)
        {
        }

        public AuthenticationFailureException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
