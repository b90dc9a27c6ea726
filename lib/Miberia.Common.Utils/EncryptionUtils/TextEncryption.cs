using System.Security.Cryptography;
using System.Text;

namespace Miberia.Common.Utils.EncryptionUtils;

/// <summary>
/// Encrypts text with a key given as a string: AES-256-CBC (PKCS7) with a key of SHA-256 of the
/// key string's UTF-8 bytes and a random IV, written as base64 of IV followed by cipher text. Only
/// the same key string decrypts it.
/// </summary>
public static class TextEncryption
{
    private const int IvLength = 16;

    public static string Encrypt(string plainText, string key)
    {
        using var aes = CreateAes(key);
        aes.GenerateIV();
        var plain = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
        using var encryptor = aes.CreateEncryptor();
        var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
        var result = new byte[IvLength + cipher.Length];
        aes.IV.CopyTo(result, 0);
        cipher.CopyTo(result, IvLength);
        return Convert.ToBase64String(result);
    }

    /// <summary>Reads text written by <see cref="Encrypt"/>; throws <see cref="CryptographicException"/>
    /// when the text was not encrypted with this key.</summary>
    public static string Decrypt(string encryptedText, string key)
    {
        byte[] data;
        try
        {
            data = Convert.FromBase64String(encryptedText?.Trim() ?? string.Empty);
        }
        catch (FormatException ex)
        {
            throw new CryptographicException("The text is not encrypted output.", ex);
        }

        if (data.Length <= IvLength)
        {
            throw new CryptographicException("The text is not encrypted output.");
        }

        using var aes = CreateAes(key);
        aes.IV = data[..IvLength];
        using var decryptor = aes.CreateDecryptor();
        var plain = decryptor.TransformFinalBlock(data, IvLength, data.Length - IvLength);
        return Encoding.UTF8.GetString(plain);
    }

    private static Aes CreateAes(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentException("An encryption key is required.", nameof(key));
        }

        var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        return aes;
    }
}
