using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Idempotent;

namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Skip rule that short-circuits when the registry was last
/// written by exactly this converter version (the same version we are about
/// to write with). Cheap because the version string is already in the
/// snapshot entry.
/// </summary>
/// <remarks>
/// <para>
/// Acts as the early-exit path for the steady-state idempotent rerun
/// case (the user already ran THIS tool against this directory).
/// </para>
/// <para>
/// Comparison is case-insensitive ordinal.
/// </para>
/// </remarks>
[Export(typeof(IFileSkipRule))]
public sealed class ConverterVersionMatchSkipRule : IFileSkipRule
{
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public ConverterVersionMatchSkipRule(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    /// <inheritdoc />
    public SkipDecision Evaluate(ConversionSnapshotEntry entry, string absoluteConvertedPath)
    {
        // A missing or empty recorded version never matches, even when the running app version is
        // also empty.
        if (string.IsNullOrEmpty(entry.ConversionConverterVersion))
        {
            return SkipDecision.Allow;
        }

        // Matching ignores case, so a version recorded in different casing still counts as the
        // same tool version.
        return string.Equals(entry.ConversionConverterVersion, migrationDataService.AppVersion, StringComparison.OrdinalIgnoreCase)
            ? SkipDecision.SkipBecause(SkipReason.ConverterVersionMatch)
            : SkipDecision.Allow;
    }
}
