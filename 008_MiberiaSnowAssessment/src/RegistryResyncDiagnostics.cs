using System.ComponentModel.Composition;
using System.Text;

using Microsoft.Extensions.Logging;

using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Detects Python-targeted script code units during registry data resync, which
/// cannot be re-synced because SnowConvert does not ship a Python parser.
/// </summary>
[Export(typeof(RegistryResyncDiagnostics))]
public class RegistryResyncDiagnostics
{
    /// <summary>
    /// Caps how many paths the warning lists; the rest are only counted, so the log line stays
    /// short however many scripts match.
    /// </summary>
    public const int MaxListedPaths = 5;

    private readonly ILogger logger;

    [ImportingConstructor]
    public RegistryResyncDiagnostics(ILogger logger)
    {
        this.logger = logger;
    }

    /// <summary>
    /// Logs a single warning when any script code unit resolved to Python. Returns the
    /// number of affected code units so the caller can include it in a summary.
    /// </summary>
    public virtual int WarnPythonScriptsNotResyncable(IEnumerable<CodeUnit> codeUnits)
    {
        int totalCount = 0;
        int listedCount = 0;
        var listedPaths = new StringBuilder();

        foreach (var codeUnit in codeUnits)
        {
            // A unit with no Target is never counted, so only scripts whose target format is known
            // to be Python are reported.
            if (codeUnit.Kind != CodeUnitKind.Script || codeUnit.Target?.Format != TargetFormat.Python)
            {
                continue;
            }

            totalCount++;

            // Counting continues past the cap so the total and the "+ N more" suffix stay exact.
            // For example, 8 matches list 5 paths and append "(+ 3 more)".
            if (listedCount >= MaxListedPaths)
            {
                continue;
            }

            if (listedCount > 0)
            {
                listedPaths.Append(", ");
            }
            listedPaths.Append(GetDisplayPath(codeUnit));
            listedCount++;
        }

        // With no matches nothing is logged, so callers see 0 and the log carries no empty
        // warning.
        if (totalCount == 0)
        {
            return 0;
        }

        int omitted = totalCount - listedCount;
        if (omitted > 0)
        {
            listedPaths.Append(" (+ ").Append(omitted).Append(" more)");
        }

        logger.LogWarning(
            "[CUR] {Count} Python-targeted script code unit(s) will NOT be re-synced: " +
            "SnowConvert does not ship a Python parser, so these entries keep the Signature / " +
            "Dependencies written at conversion time. To keep re-sync working, convert the " +
            "scripts with `-q SnowScript` (Snowflake Scripting) instead. Affected: {Paths}",
            totalCount,
            listedPaths.ToString());

        return totalCount;
    }

    /// <summary>
    /// Falls back from converted path to source name to target name, so every listed entry has some
    /// label even when Files is null.
    /// </summary>
    private static string GetDisplayPath(CodeUnit unit) =>
        unit.Files?.Converted?.Path ?? unit.Source?.Name ?? unit.Target?.Name ?? "(unnamed)";
}
