/*
 * Checks the Cryptography and Hash helpers: each CryptographyType round-trips strings and byte
 * arrays, the defaults are Rijndael and SHA512, and input that Encrypt did not produce decrypts to
 * null. Each HashType gives a digest of its standard size that verifies only the input it was made
 * from, and a KeyGenerator leaves its GameObject as soon as its Awake runs.
 */
using System;
using AntiCheatTools.Utils;
using UnityEngine;
using Xunit;

public class UtilsTests
{
    [Theory]
    [InlineData(CryptographyType.DES)]
    [InlineData(CryptographyType.RC2)]
    [InlineData(CryptographyType.Rijndael)]
    [InlineData(CryptographyType.TripleDES)]
    public void EncryptionRoundTrips(CryptographyType type)
    {
        var bytes = new byte[] { 1, 2, 3 };
        Assert.Equal("save game", Cryptography.Decrypt(Cryptography.Encrypt("save game", type), type));
        Assert.Equal(bytes, Cryptography.Decrypt(Cryptography.Encrypt(bytes, type), type));
    }

    [Fact]
    public void DefaultEncryptionIsRijndaelAndFreshEachTime()
    {
        string first = Cryptography.Encrypt("save game");
        Assert.Equal("save game", Cryptography.Decrypt(first, CryptographyType.Rijndael));
        // Encrypting the same text twice gives different output, yet each output decrypts back to
        // it.
        Assert.NotEqual(first, Cryptography.Encrypt("save game"));
        // Line breaks, including a trailing one, come back unchanged.
        Assert.Equal("save\ngame\n", Cryptography.Decrypt(Cryptography.Encrypt("save\ngame\n")));
        byte[] bytes = Cryptography.Encrypt(new byte[] { 1, 2, 3 });
        Assert.Equal(new byte[] { 1, 2, 3 }, Cryptography.Decrypt(bytes, CryptographyType.Rijndael));
        Assert.NotEqual(bytes, Cryptography.Encrypt(new byte[] { 1, 2, 3 }));
    }

    [Fact]
    public void DecryptingWhatIsNoEncryption()
    {
        string decrypted = "";
        // A string that Encrypt did not produce logs the decryption error and gives null rather
        // than throwing; text that is not Base64 also gives null.
        Assert.Contains("Cryptography Decrypt: The following error occured during decryption", Log.Of(() => decrypted = Cryptography.Decrypt("c2F2ZQ==")));
        Assert.Null(decrypted);
        Assert.Null(Cryptography.Decrypt("not base64!"));
        // An empty byte array decrypts to an empty array, not to null.
        Assert.Empty(Cryptography.Decrypt(new byte[0]));
    }

    /// <summary>
    /// The lengths are the digest sizes in bytes of MD5, SHA-1, SHA-256, SHA-384 and SHA-512;
    /// GetHash returns the digest as Base64, so it is decoded before it is measured.
    /// </summary>
    [Theory]
    [InlineData(HashType.MD5, 16)]
    [InlineData(HashType.SHA1, 20)]
    [InlineData(HashType.SHA256, 32)]
    [InlineData(HashType.SHA384, 48)]
    [InlineData(HashType.SHA512, 64)]
    public void HashesVerify(HashType type, int length)
    {
        string hash = Hash.GetHash("save game", type);
        Assert.Equal(length, Convert.FromBase64String(hash).Length);
        Assert.True(Hash.VerifyHash("save game", hash, type));
        Assert.False(Hash.VerifyHash("load game", hash, type));
        byte[] bytes = Hash.GetHashBytes(new byte[] { 1, 2, 3 }, type);
        Assert.Equal(length, bytes.Length);
        Assert.True(Hash.VerifyHashBytes(new byte[] { 1, 2, 3 }, bytes, type));
        Assert.False(Hash.VerifyHashBytes(new byte[] { 1, 2, 4 }, bytes, type));
    }

    [Fact]
    public void DefaultHashIsSha512()
    {
        Assert.True(Hash.VerifyHash("save game", Hash.GetHash("save game", HashType.SHA512)));
        // A SHA256 hash fails the default check because VerifyHash without a type compares against
        // SHA512.
        Assert.False(Hash.VerifyHash("save game", Hash.GetHash("save game", HashType.SHA256)));
        Assert.True(Hash.VerifyHashBytes(new byte[] { 1 }, Hash.GetHashBytes(new byte[] { 1 }, HashType.SHA512)));
        Assert.Equal(Hash.GetHashBytes(new byte[] { 1 }, HashType.SHA512), Hash.GetHashBytes(new byte[] { 1 }));
    }

    [Fact]
    public void KeyGeneratorRemovesItselfOnAwake()
    {
        var gameObject = new GameObject();
        gameObject.AddComponent<KeyGenerator>();
        // Awake ran inside AddComponent and took the KeyGenerator off again.
        Assert.Null(gameObject.GetComponent<KeyGenerator>());
    }
}
