namespace AntiCheatTools.Utils
{
    /// <summary>
    /// Types of cryptography, in the order of Cryptography's algorithms
    /// </summary>
    public enum CryptographyType
    {
        DES,
        RC2,
        Rijndael,
        TripleDES
    }
}
