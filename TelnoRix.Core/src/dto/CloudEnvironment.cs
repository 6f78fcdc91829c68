/*
 * Cloud environment record: a numeric Id plus an access code that defaults to empty.
 */
namespace TelnoRix.Core.dto;

public class CloudEnvironment
{
    public long Id { get; set; }
    public string OnlineAccessCode { get; set; } = string.Empty;
}
