/*
 * Contract for one activation handler: a type test, then handling.
 */
namespace Launcher.Activation;

public interface IActivationHandler
{
    bool CanHandle(object args);

    Task HandleAsync(object args);
}
