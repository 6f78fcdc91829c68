/*
 * Exposes an error code, an optional resource code and a default message for exceptions.
 */
namespace PelteTra.Components.POS.Contracts;
public interface IExceptionWithResourceCode
{
    public string ErrorCode { get; }
    public bool HasResourceCode { get; }
    public string? ResourceCode { get; }
    public string DefaultErrorMessage { get; }
}
