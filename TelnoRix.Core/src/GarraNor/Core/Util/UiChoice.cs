/*
 * Integer-backed UI choices that start at one, so default(UiChoice) names no member.
 */
namespace GarraNor.Core.Util
{
    internal enum UiChoice : int
    {
        All = 1,
        NoUI = 2,
        NoBad = 3,
        NoGood = 4,
    }
}
