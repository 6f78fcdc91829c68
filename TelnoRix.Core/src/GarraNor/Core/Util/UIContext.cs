/*
 * Integer-backed UI context: Execute is zero and Install is one.
 */
namespace GarraNor.Core.Util
{
    internal enum UIContext : int
    {
        Execute = 0,
        Install = 1,
    }
}
