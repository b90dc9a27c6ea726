using System.Text;

namespace Miberia.Common.Utils.EncryptionUtils;

/// <summary>
/// A string writer whose text comes out encrypted with the given key: <see cref="ToString"/>
/// returns the written text as <see cref="TextEncryption.Encrypt"/> makes it.
/// </summary>
public class EncryptedStringWriter : StringWriter
{
    private readonly string key;

    public EncryptedStringWriter(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentException("An encryption key is required.", nameof(key));
        }

        this.key = key;
    }

    public override Encoding Encoding => Encoding.UTF8;

    public override string ToString() => TextEncryption.Encrypt(GetStringBuilder().ToString(), key);
}
