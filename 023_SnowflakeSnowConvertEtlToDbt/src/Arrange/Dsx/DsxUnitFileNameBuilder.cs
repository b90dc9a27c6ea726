using System.Security.Cryptography;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// Builds Arrange unit file names and resolves per-unit identity names.
/// Pure string/bytes work — no file system access.
/// </summary>
public static class DsxUnitFileNameBuilder
{
    /// <summary>
    /// First eight lowercase hex characters of the SHA-256 of the raw identity-name bytes.
    /// </summary>
    public static string HashSuffix(byte[] rawNameBytes)
    {
        // Only 32 bits of the hash are kept, so collisions are unlikely but possible.
        return Convert.ToHexStringLower(SHA256.HashData(rawNameBytes))[..8];
    }

    /// <summary>
    /// Appends the collision-safe hash suffix used when a sanitized file name differs from
    /// the original: <c>&lt;SanitizedName&gt;_&lt;first-eight-hex&gt;</c>. When
    /// <paramref name="sourceDiscriminator"/> is supplied it is hashed after the name and a
    /// zero separator byte, distinguishing identically-named units from different sources.
    /// </summary>
    public static string WithCollisionSuffix(string sanitizedName, byte[] rawNameBytes, byte[]? sourceDiscriminator = null)
    {
        // The zero byte separates name from discriminator so different splits of the same
        // concatenated bytes hash differently. An empty discriminator hashes the name alone.
        var hashInput = sourceDiscriminator is { Length: > 0 }
            ? [.. rawNameBytes, 0, .. sourceDiscriminator]
            : rawNameBytes;
        return sanitizedName + '_' + HashSuffix(hashInput);
    }

    /// <summary>
    /// The attribution key: the Root block-identifier when present;
    /// otherwise the block identifier; otherwise a synthetic key.
    /// </summary>
    public static (string Name, bool IsSynthetic) ResolveIdentityName(string rootName, string blockIdentifier, string kind, int ordinal)
    {
        if (!string.IsNullOrEmpty(rootName))
        {
            return (rootName, false);
        }

        if (!string.IsNullOrEmpty(blockIdentifier))
        {
            // A name from the block identifier is still marked synthetic; only a Root name counts
            // as genuine.
            return (blockIdentifier, true);
        }

        // For example, kind "ParallelJob" with ordinal 3 gives "ParallelJob_3".
        return ($"{kind}_{ordinal}", true);
    }
}
