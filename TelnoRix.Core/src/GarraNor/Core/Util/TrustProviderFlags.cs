namespace GarraNor.Core.Util
{
    internal enum TrustProviderFlags : int
    {
        /// <summary>
        /// Use IE4 trust policy.
        /// </summary>
        UseIE4Trust = 1,
        /// <summary>
        /// Does not use IE4 chain.
        /// </summary>
        NoIE4Chain = 2,
        /// <summary>
        /// No policy usage.
        /// </summary>
        NoPolicyUsage = 4,
        ///<summary>
        ///Revocation check disabled.
        /// </summary>
        RevocationCheckNone = 16,
        /// <summary>
        /// Revocation check on end certificate only.
        /// </summary>
        RevocationCheckEndCert = 32,
        /// <summary>
        /// Revocation check on entire certificate chain.
        /// </summary>
        RevocationCheckChain = 64,
        RecovationCheckChainExcludeRoot = 128,
        /// <summary>
        /// Used to check safer.
        /// </summary>
        Safer = 256,
        /// <summary>
        /// hash only.
        /// </summary>
        HashOnly = 512,
        /// <summary>
        /// use the default code signing OS check.
        /// </summary>
        UseDefaultOSVerCheck = 1024,
        /// <summary>
        /// signing flag.
        /// </summary>
        LifetimeSigning = 2048,
    }
}
