/*
 * Integer-backed selector for File, Catalog, Blob, Signer or Cert, numbered one through five.
 */
namespace GarraNor.Core.Util
{
    internal enum UnionChoice : int
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Cert = 5,
    }
}
