/*
 * Self-update states Idle, Started and Finished, plus a delegate that takes one state.
 */
namespace Launcher.Core.Models
{
    public enum SelfUpdateState
    {
        Idle,
        Started,
        Finished
    }

    public delegate void SelfUpdateStateEventHandler(SelfUpdateState state);
}
