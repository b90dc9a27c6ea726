// Miberia.Common.Hash.NameBasedSHA1Generator is not in the first commit: the file-system storage (057)
// turns item names into fixed-length file-name prefixes with it. It hashes a namespace id and the
// name, as name-based (version 5) UUIDs are made (RFC 4122 §4.3), and keeps the whole SHA-1.
using System.Security.Cryptography;
using System.Text;

namespace Miberia.Common.Hash;

/// <summary>Makes the same SHA-1 value for the same name within one namespace id.</summary>
public sealed class NameBasedSHA1Generator
{
    private readonly byte[] namespaceBytes;

    public NameBasedSHA1Generator(Guid namespaceId)
    {
        // RFC 4122 hashes the namespace id in network byte order.
        namespaceBytes = namespaceId.ToByteArray(bigEndian: true);
    }

    /// <summary>The value of <paramref name="name"/> (its UTF-8 bytes after the namespace id).</summary>
    public SHA1Value Create(string name)
    {
        ArgumentNullException.ThrowIfNull(name);
        var nameBytes = Encoding.UTF8.GetBytes(name);
        var data = new byte[namespaceBytes.Length + nameBytes.Length];
        namespaceBytes.CopyTo(data, 0);
        nameBytes.CopyTo(data, namespaceBytes.Length);
        return new SHA1Value(SHA1.HashData(data));
    }
}
