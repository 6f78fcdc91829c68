/*
 * Authorization choices: Password, which is the default value zero, or Sspi in plain, Lowercase
 * and Uppercase variants.
 */
namespace TelnoRix.Core.LanmemexQ;

public enum PostgresAuthorizationMethod
{
    Password,
    Sspi,
    SspiLowercase,
    SspiUppercase
}
