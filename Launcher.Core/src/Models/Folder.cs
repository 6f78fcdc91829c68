/*
 * Holds only a folder name, which starts as an empty string.
 */
namespace Launcher.Core.Models;

public class Folder
{
    public string Name { get; set; } = "";
}
