/*
 * Integer-backed choice between HGlobal and CoTaskMem allocation, numbered zero and one.
 */
namespace GarraNor.Core.Util
{
    internal enum AllocMethod : int
    {
        HGlobal = 0,
        CoTaskMem = 1,
    }
}
