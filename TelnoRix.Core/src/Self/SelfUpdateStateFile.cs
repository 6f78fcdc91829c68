/*
 * Reads and writes the self-update state as JSON in a file named .updatestate inside the data
 * folder supplied by the self-information service.
 */
using System.IO;
using System.IO.Abstractions;
using System.Text.Json;

namespace TelnoRix.Core.Self;

public class SelfUpdateStateFile : ISelfUpdateStateFile
{
    private readonly ISelfInformation selfInfo;
    private readonly IFile fileAbstraction;
    private readonly IFileSystem fileSystem;

    public SelfUpdateStateFile( IFileSystem fileSystem, ISelfInformation selfInfo, IFile fileAbstraction)
    {
        this.selfInfo = selfInfo;
        this.fileAbstraction = fileAbstraction;
        this.fileSystem = fileSystem;
    }

    public SelfUpdateState Load()
    {
        SelfUpdateState? state = null;
        var fileName = GetFileName();

        if (fileAbstraction.Exists(fileName))
        {
            using var fileStream = fileAbstraction.OpenRead(fileName); 
            state = JsonSerializer.Deserialize<SelfUpdateState>(fileStream);
        }

        // A missing file, or JSON that deserializes to null, yields a fresh state with no update
        // running, so callers never receive null.
        return state ?? (new SelfUpdateState() { IsUpdating = false });
    }

    public void Save(SelfUpdateState state)
    {
        var fileName = GetFileName();
        // Create makes or truncates the file, so each save replaces the whole previous state.
        using var file = fileAbstraction.Create(fileName);
        JsonSerializer.Serialize(file, state);
    }

    private string GetFileName() => fileSystem.Path.Combine(selfInfo.CommonAppDataPath, ".updatestate");
}
