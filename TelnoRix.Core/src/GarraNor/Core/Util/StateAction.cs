/*
 * Integer-backed state actions, explicitly numbered from Ignore at zero to AutoCacheFlush at four.
 */
namespace GarraNor.Core.Util
{
    internal enum StateAction : int
    {
        Ignore = 0,
        Verify = 1,
        Close = 2,
        AutoCache = 3,
        AutoCacheFlush = 4,
    }
}
