/*
 * Declares no members; License keeps a collection of it.
 */
namespace Launcher.Core.Models;

public class LicenceModule
{

}
