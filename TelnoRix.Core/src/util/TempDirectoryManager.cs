/*
 * Provides a TelnoRix folder under the system temp path and empties it on request.
 */
using System.IO.Abstractions;

namespace TelnoRix.Core.util;

public class TempDirectoryManager: ITempDirectoryManager
{
    private readonly IPath Path;
    private readonly IDirectory Directory;
    private readonly IFile File;
    public TempDirectoryManager(IPath path, IDirectory directory, IFile file)
    {
        this.Path = path;
        this.Directory = directory;
        this.File = file; 
    }

    public string GetTempPath()
    {
        // Plain concatenation relies on GetTempPath ending in a separator. The folder is created
        // on every call, so it exists before any use.
        var tempPath = Path.GetTempPath() + "TelnoRix";
        Directory.CreateDirectory(tempPath);
        return tempPath; 
    }

    public void Clean()
    {
        // Clean keeps the TelnoRix folder itself, deleting its subfolders recursively and then its
        // files.
        var tempPath = GetTempPath();
        // remove all directories
        foreach (var subdir in Directory.EnumerateDirectories(tempPath))
        {
            Directory.Delete(subdir, true);
        }
        foreach (var subfile in Directory.EnumerateFiles(tempPath))
        {
            File.Delete(subfile);
        }
    }
}
