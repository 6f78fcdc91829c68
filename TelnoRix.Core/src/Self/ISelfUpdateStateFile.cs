/*
 * Loads and saves a SelfUpdateState, so a state can be read, changed and written back.
 */
namespace TelnoRix.Core.Self;

public interface ISelfUpdateStateFile
{
    public SelfUpdateState Load();
    public void Save(SelfUpdateState state);
}
