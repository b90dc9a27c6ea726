using System;
using System.Security.Cryptography;
using System.Text;

namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Generates deterministic lineage tags for PBI model elements from a SHA-256 hash of a fixed namespace and the input.
/// </summary>
internal static class PbiLineageTagGenerator
{
    private static readonly Guid LineageTagNamespace =
        Guid.Parse("6ba7b810-9dad-11d1-80b4-00c04fd430c8");

    /// <summary>
    /// The same input always yields the same GUID, so tags stay stable between runs. The namespace
    /// text is prepended to the input before hashing.
    /// </summary>
    public static Guid GenerateDeterministicGuid(string input)
    {
        var nameBytes = Encoding.UTF8.GetBytes(LineageTagNamespace.ToString() + input);

        var hash = SHA256.HashData(nameBytes);

        var guidBytes = new byte[16];
        // Only the first 16 bytes of the 32-byte SHA-256 hash are kept, the size of a GUID. No
        // version or variant bits are set.
        Array.Copy(hash, guidBytes, 16);

        return new Guid(guidBytes);
    }
}
