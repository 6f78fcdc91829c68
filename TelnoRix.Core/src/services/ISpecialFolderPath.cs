using TelnoRix.Core.util;

namespace TelnoRix.Core.services;

/**
 * realizes a service that resolves os specific special folders 
 */
public interface ISpecialFolderPath {
    /**
     * Program Files (x86) on Windows <br />
     * XDG_CONFIG_HOME or ~/.config in UNIX-like
     */
    string ProgramFilesX86 { get; }
}
