/*
 * Maps each ChecksumMode value to its lowercase string form.
 */
using System;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

internal static class ChecksumModeExtensions
{
    internal static string ToApiString(this ChecksumMode mode) => mode switch
    {
        ChecksumMode.None => "none",
        ChecksumMode.Source => "source",
        ChecksumMode.Converted => "converted",
        ChecksumMode.Snapshot => "snapshot",
        ChecksumMode.All => "all",
        _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, "Unknown ChecksumMode value"),
    };
}
