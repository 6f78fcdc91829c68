/*
 * Entry point that activates the app with raw activation arguments.
 */
namespace Launcher.Contracts.Services;

public interface IActivationService
{
    Task ActivateAsync(object activationArgs);
}
