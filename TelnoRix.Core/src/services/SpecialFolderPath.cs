/*
 * Exposes the 32-bit Program Files folder through an interface so callers can substitute it.
 */
using System;

namespace TelnoRix.Core.services;
public class SpecialFolderPath : ISpecialFolderPath
{
    public string ProgramFilesX86 => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
}
