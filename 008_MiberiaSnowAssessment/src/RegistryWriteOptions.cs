using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Shared <see cref="WriteOptions"/> presets used by registry-updating call sites.
/// Centralized so every checksum-affecting write goes through the same naming convention.
/// </summary>
public static class RegistryWriteOptions
{
    /// <summary>Refresh both source and converted checksums. Default for create/update/recompute paths.</summary>
    public static readonly WriteOptions ChecksumAllOptions = new() { ChecksumMode = ChecksumMode.All };

    /// <summary>Refresh only the source checksum. Used when files.converted must be preserved.</summary>
    public static readonly WriteOptions ChecksumSourceOptions = new() { ChecksumMode = ChecksumMode.SourceOnly };

    /// <summary>Refresh only the converted checksum. Used when files.source must be preserved (e.g., resync).</summary>
    public static readonly WriteOptions ChecksumConvertedOptions = new() { ChecksumMode = ChecksumMode.ConvertedOnly };

    /// <summary>Skip checksum computation entirely. Used when the update does not affect tracked file content.</summary>
    public static readonly WriteOptions NoChecksumOptions = new() { ChecksumMode = ChecksumMode.Skip };
}
