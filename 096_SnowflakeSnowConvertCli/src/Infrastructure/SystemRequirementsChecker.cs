using System.Globalization;

namespace Snowflake.SnowConvert.Cli.Infrastructure;

public static class SystemRequirementsChecker
{

    public const int MinimumRamGb = 4;
    
    private const long BytesPerGiB = 1024L * 1024 * 1024;
    
    /// <summary>
    /// Typed long so that 4 * 1024^3 (4294967296) does not overflow int.
    /// </summary>
    public const long MinimumRamBytes = MinimumRamGb * BytesPerGiB;

    public const string WarningCode = "LOW_RAM";

    /// <summary>
    /// Checks if the system meets the minimum RAM requirements.
    /// </summary>
    /// <returns>
    /// A tuple of (message, suggestion) if RAM is below minimum, or null if the check passes.
    /// </returns>
    public static (string Message, string Suggestion)? CheckRam()
    {
        // TotalAvailableMemoryBytes reflects the GC's limit, which container memory limits can
        // lower below the physical RAM.
        var totalMemoryBytes = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        return CheckRam(totalMemoryBytes);
    }

    internal static (string Message, string Suggestion)? CheckRam(long totalMemoryBytes)
    {
        if (totalMemoryBytes >= MinimumRamBytes)
        {
            return null;
        }

        // Rounded to one decimal in the invariant culture; for example 3221225472 bytes shows as
        // "3.0".
        var actualGb = (totalMemoryBytes / (double)BytesPerGiB)
            .ToString("F1", CultureInfo.InvariantCulture);

        var message = $"This system has {actualGb} GB of RAM. SnowConvert requires a minimum of {MinimumRamGb} GB of RAM to run reliably.";
        var suggestion = $"Run SnowConvert in an environment with at least {MinimumRamGb} GB of RAM available.";

        return (message, suggestion);
    }
}
