/*
 * Holds a fixed numeric package id for the register software.
 */
namespace TelnoRix.Core
{
    public static class SoftwarePackageIds
    {
        public static int PelteTraPos { get { return 2; } }
    }
}
