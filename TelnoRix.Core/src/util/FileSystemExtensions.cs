/*
 * Copies a directory's files into a destination, creating the destination first. With recursive
 * set, it descends into each subdirectory in the same way. All access goes through IFileSystem, so
 * any implementation of it can be used.
 */
using System.IO;
using System.IO.Abstractions;

namespace TelnoRix.Core.util
{
    public static class FileSystemExtensions
    {
        public static void CopyDirectory(this IFileSystem fileSystem, string sourceDir, string destinationDir, bool recursive)
        {
            var dir = fileSystem.DirectoryInfo.FromDirectoryName(sourceDir);

            if (!dir.Exists)
                throw new DirectoryNotFoundException("Source directory not found: " + dir.FullName);

            // Subdirectories are listed before the destination is created, so a destination inside
            // the source does not appear in this list.
            IDirectoryInfo[] dirs = dir.GetDirectories();

            fileSystem.Directory.CreateDirectory(destinationDir);

            foreach (var file in dir.GetFiles())
            {
                var targetFilePath = fileSystem.Path.Combine(destinationDir, file.Name);
                // CopyTo without an overwrite flag throws if the target file already exists, so
                // copying onto existing files fails.
                file.CopyTo(targetFilePath);
            }

            if (recursive)
            {
                foreach (var subDir in dirs)
                {
                    var newDestinationDir = fileSystem.Path.Combine(destinationDir, subDir.Name);
                    CopyDirectory(fileSystem, subDir.FullName, newDestinationDir, true);
                }
            }
        }

    }
}
