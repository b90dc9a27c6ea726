using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Report;

/// <summary>
/// Formats the two LEGACY whole-code/source percentages for the console (M9.3) and the HTML report.
/// </summary>
public static class CoverageConsoleSummary
{
    public static IReadOnlyList<string> BuildLines(RunReport report)
    {
        var summary = report.Summary;
        var lines = new List<string>
        {
            "LEGACY COVERAGE (converted): " + Ratio(summary.Converted) + " — keyed subset, not whole-code coverage",
            "LEGACY COVERAGE (source):    " + Ratio(summary.Source) + " — keyed subset, not whole-source coverage",
            ScopeLine("converted", summary.Converted),
            ScopeLine("source", summary.Source),
            "  Code/mapping/deployment identity: unverified unless recorded per procedure",
            $"  {summary.CountedProcedures}/{summary.TotalProcedures} procedures with inventory",
            $"  {summary.Converted.MeasurableProcedures}/{summary.CountedProcedures} procedures measurable in converted view",
            $"  {summary.Source.MeasurableProcedures}/{summary.CountedProcedures} procedures measurable in source view"
        };

        var sourcePartial = summary.Source.PartialNodes;
        if (sourcePartial != 0)
        {
            // A nonzero partial count is shown because a split source statement lowers source
            // coverage without being uncovered.
            lines.Add("  " + sourcePartial + " source statement(s) partial: split into several converted statements, " +
                      "not all required targets were observed or attributable");
        }

        // Excess legacy hits are a count difference (un-attributed legacy execution), never an
        // unmatched relationship — the message must not imply an "unmatched source→converted match".
        var excess = summary.Reconciliation.ConvertedOnlyCredited;
        if (excess != 0)
        {
            // The converted and source excess are listed separately, and each line appears only
            // when its count is nonzero.
            lines.Add($"  {excess} excess converted legacy hits (count difference, not unmatched relationships)");
        }

        var sourceExcess = summary.Reconciliation.SourceOnlyCredited;
        if (sourceExcess != 0)
        {
            lines.Add($"  {sourceExcess} excess source legacy hits (count difference, not unmatched relationships)");
        }

        if (!report.Complete)
        {
            // An incomplete report with no recorded reasons still gets a warning and reads
            // "unknown", so the warning is never dropped.
            var reasons = report.IncompleteReasons.Count > 0 ? string.Join(", ", report.IncompleteReasons) : "unknown";
            lines.Add("  WARNING: report incomplete (" + reasons + ")");
        }

        // A procedure that calls another forwards rows executed by the callee to the callee's own
        // span — without the call tree those appear as wrapper hits and mask a dormant callee. The
        // nested_call_targets are named so the caveat is self-explanatory, not a dead end.
        var nested = report.Procedures.Count(p => p.NestedCallsPresent);
        // This counts procedures that make nested calls, not the calls themselves.
        if (nested > 0)
        {
            lines.Add($"  {nested} procedure(s) call other procedures (see nested_call_targets); " +
                      "statements their callees executed are excluded using the call tree");
        }

        // Converted and source branches are added together for the headline number, then given
        // separately in parentheses.
        var uncoveredBranches = report.ConvertedUncoveredBranches.Count + report.SourceUncoveredBranches.Count;
        if (uncoveredBranches > 0)
        {
            lines.Add($"  {uncoveredBranches} uncovered branch(es) ({report.ConvertedUncoveredBranches.Count} converted, {report.SourceUncoveredBranches.Count} source)");
        }

        return lines;
    }

    private static string Ratio(CoverageView view) =>
        view.MeasurableNodes != 0
            ? $"{CoverageFormat.Pct(view.CoveragePct)} ({view.CoveredNodes}/{view.MeasurableNodes} statements)"
            : "n/a";

    public static string ScopeLine(string label, CoverageView view) =>
        "  " + label + " " + CoverageFormat.Scope(view.Scope);
}

/// <summary>Shared presentation of a fraction and of the assessable scope denominator.</summary>
public static class CoverageFormat
{
    /// <summary>What a null / zero-denominator coverage value reads as. One spelling, every surface.</summary>
    public const string Unmeasurable = "n/a";

    /// <summary>
    /// Invariant culture keeps the decimal point a dot in every locale; for example 0.4567 renders
    /// as "45.7%".
    /// </summary>
    public static string Pct(double fraction) => (fraction * 100.0).ToString("0.0", CultureInfo.InvariantCulture) + "%";

    /// <summary>
    /// A fraction whose denominator may be zero renders as <see cref="Unmeasurable"/>, never as a
    /// fabricated percentage: 0 covered of 0 measurable must not read as "0.0%".
    /// </summary>
    public static string Pct(double fraction, int measurableNodes) =>
        measurableNodes == 0 ? Unmeasurable : Pct(fraction);

    /// <summary>
    /// A null scope means it was not computed, and that is shown as unverified, not as zero.
    /// </summary>
    public static string Scope(CoverageScope scope) => scope is null
        ? "assessable scope: unverified"
        : $"assessable scope: {scope.AssessableNodes}/{scope.ExecutableNodes} executable statements; " +
          $"coverage within scope: {(scope.CoveragePct is double pct ? Pct(pct) : Unmeasurable)}; " +
          $"{scope.StructuralNodes} structural nodes; " +
          $"gaps: {string.Join(", ", scope.GapCounts.Select(pair => $"{pair.Key}={pair.Value}"))}";
}
