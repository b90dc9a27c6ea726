using System;
using System.ComponentModel.Composition;
using System.IO;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Computes the checksum of an on-disk source file through the code unit registry.
/// Returns null when the path is empty, the file does not exist or cannot be read.
/// </summary>
[Export(typeof(IFileChecksumComputer))]
public sealed class RegistryFileChecksumComputer : IFileChecksumComputer
{
    /// <inheritdoc/>
    public string? ComputeOrNull(string absolutePath)
    {
        // The existence check handles the common missing-file case without an exception; the catch
        // still covers the file vanishing between check and read.
        if (string.IsNullOrEmpty(absolutePath) || !File.Exists(absolutePath))
        {
            return null;
        }

        try
        {
            return Registry.ComputeFileChecksum(absolutePath);
        }
        catch (Exception)
        {
            // Missing file / permission / IO race: the caller decides how to handle the null.
            return null;
        }
    }
}
