/*
 * Carries one settable integer setting, BoundPort, which defaults to zero.
 */
namespace UpdateServiceFrontEndProtocol;

public class UpdateServiceFrontendConfiguration
{
  public int BoundPort { get; set; }
}
