using System.Security.Cryptography;
using System.Text;
using Miberia.Product.Licensing.LicenseModel;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Newtonsoft.Json;

namespace Miberia.Product.Licensing.Manager.Services;

/// <summary>
/// The client side of the license cryptography: AES for the files kept on this machine (license
/// files and the profile) and RSA verification of the signatures the licensing service puts on
/// licenses. The keys come from the installation's configuration; this class holds no key of its
/// own and cannot sign.
/// </summary>
public class CryptoService : IPublicCryptoService
{
    private readonly byte[] aesKey;
    private readonly string serializedRsaPublicKey;

    protected CryptoService(IPublicKeySuite keySuite)
    {
        ArgumentNullException.ThrowIfNull(keySuite);
        aesKey = keySuite.AesKey ?? [];
        serializedRsaPublicKey = keySuite.SerializedRsaPublicKey ?? string.Empty;
    }

    public static IPublicCryptoService CreatePublicCryptoService(IPublicKeySuite keySuite) => new CryptoService(keySuite);

    public byte[] EncryptObjectWithAes<T>(T data) =>
        EncryptWithAes(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)));

    /// <summary>
    /// AES-CBC with PKCS7 padding; the random IV is written before the cipher text.
    /// </summary>
    public byte[] EncryptWithAes(byte[] plainBytes)
    {
        using var aes = CreateAes();
        aes.GenerateIV();
        using var encryptor = aes.CreateEncryptor();
        var cipher = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
        return [.. aes.IV, .. cipher];
    }

    public async Task<T> DecryptObjectWithAes<T>(byte[] encryptedBytes)
    {
        var plain = await DecryptWithAes(encryptedBytes).ConfigureAwait(false);
        return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(plain))!;
    }

    public Task<byte[]> DecryptWithAes(byte[] encryptedBytes)
    {
        using var aes = CreateAes();
        var ivLength = aes.BlockSize / 8;
        if (encryptedBytes == null || encryptedBytes.Length <= ivLength)
        {
            throw new CryptographicException("The encrypted data is too short.");
        }

        aes.IV = encryptedBytes[..ivLength];
        using var decryptor = aes.CreateDecryptor();
        return Task.FromResult(decryptor.TransformFinalBlock(encryptedBytes, ivLength, encryptedBytes.Length - ivLength));
    }

    /// <summary>
    /// RSA PKCS#1 v1.5 over SHA-256 with the configured public key. A missing or unreadable key
    /// verifies nothing.
    /// </summary>
    public bool VerifyData(byte[] data, byte[] signature)
    {
        if (data == null || signature == null || signature.Length == 0)
        {
            return false;
        }

        using var rsa = TryLoadPublicKey();
        if (rsa == null)
        {
            return false;
        }

        try
        {
            return rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
        catch (CryptographicException)
        {
            return false;
        }
    }

    public bool VerifyLicense(License license, byte[] signature, bool useUtcForSerialization = true) =>
        license != null && VerifyData(license.GetSignedData(useUtcForSerialization), signature);

    public string CreateRandomSeed() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

    private Aes CreateAes()
    {
        if (aesKey.Length is not (16 or 24 or 32))
        {
            throw new CryptographicException("No valid AES key is configured for the license files.");
        }

        var aes = Aes.Create();
        aes.Key = aesKey;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        return aes;
    }

    /// <summary>
    /// Reads the key as RSA key-value XML, as PEM, or as base64 of the DER public key.
    /// </summary>
    private RSA? TryLoadPublicKey()
    {
        var key = serializedRsaPublicKey.Trim();
        if (key.Length == 0)
        {
            return null;
        }

        var rsa = RSA.Create();
        try
        {
            if (key.StartsWith('<'))
            {
                rsa.FromXmlString(key);
            }
            else if (key.StartsWith("-----", StringComparison.Ordinal))
            {
                rsa.ImportFromPem(key);
            }
            else
            {
                var der = Convert.FromBase64String(key);
                try
                {
                    rsa.ImportSubjectPublicKeyInfo(der, out _);
                }
                catch (CryptographicException)
                {
                    rsa.ImportRSAPublicKey(der, out _);
                }
            }

            return rsa;
        }
        catch (Exception exception) when (exception is CryptographicException or FormatException or ArgumentException)
        {
            rsa.Dispose();
            return null;
        }
    }
}
