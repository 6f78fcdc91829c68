/*
 * Base for handlers tied to one argument type. CanHandle checks the runtime type plus the subclass
 * test, and HandleAsync casts and forwards. Call CanHandle first, because a mismatched argument
 * reaches the subclass as null.
 */
namespace Launcher.Activation;

public abstract class ActivationHandler<T> : IActivationHandler
    where T : class
{
    protected abstract Task HandleInternalAsync(T args);

    public async Task HandleAsync(object args)
    {
        await HandleInternalAsync(args as T);
    }

    public bool CanHandle(object args)
    {
        return args is T && CanHandleInternal(args as T);
    }

    protected virtual bool CanHandleInternal(T args)
    {
        return true;
    }
}
