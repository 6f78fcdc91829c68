/*
 * Declares a void callback type that takes a single UpdateProgress argument.
 */
namespace Launcher.Core.Models
{
    public delegate void UpdateProgressEventHandler(UpdateProgress newProgress);
}
