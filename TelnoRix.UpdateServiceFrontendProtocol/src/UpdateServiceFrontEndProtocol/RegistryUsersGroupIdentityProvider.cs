using System.DirectoryServices.AccountManagement;

namespace UpdateServiceFrontEndProtocol;

/// <summary>
/// Provides name of users group.
/// </summary>
internal class RegistryUsersGroupIdentityProvider
{
  private const string usersGroupSid = "S-1-5-32-545";
  private string? groupName;

  static RegistryUsersGroupIdentityProvider() =>
    Instance = new RegistryUsersGroupIdentityProvider();

  private RegistryUsersGroupIdentityProvider() { }

  /// <summary>
  /// Gets the Singleton instance of RegistryUsersGroupIdentityProvider.
  /// </summary>
  public static RegistryUsersGroupIdentityProvider Instance { get; }

  /// <summary>
  /// Looks up the name of the local users group by its well-known SID.
  /// </summary>
  public string GetWindowsUsersGroupIdentityName()
  {
    if (this.groupName == null)
    {
      using (var principalContext = new PrincipalContext(ContextType.Machine))
      {
        using var gp = GroupPrincipal.FindByIdentity(principalContext, usersGroupSid);
        if (gp is not null)
        {
          this.groupName = gp.ToString();
        }
        else
        {
          this.groupName = "";
        }
      }
    }
    return this.groupName;
  }
}
