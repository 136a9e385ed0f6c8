namespace AntiCheatTools.Utils
{
    /// <summary>
    /// Types of hash, in the order of Hash's algorithms
    /// </summary>
    public enum HashType
    {
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
