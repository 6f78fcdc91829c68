/*
 * Username and password that AuthenticationService sends in its password token request.
 */
namespace FenlaTor
{
    public interface ICredentials
    {
        string UserName { get; }
        string Password { get; }
    }
}
