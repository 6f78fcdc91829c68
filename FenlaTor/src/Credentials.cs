/*
 * Immutable username/password pair implementing ICredentials, stored exactly as given without
 * validation.
 */
namespace FenlaTor
{
    public class Credentials: ICredentials
    {
        public string UserName { get; }
        public string Password { get; }

        public Credentials(string username, string password)
        {
            UserName = username;
            Password = password;
        }
    }
}
