using System.IO;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;

/// <summary>
/// Decides which context group an anchor sits in, from evidence inside the sample rather
/// than from how the documents were fetched.
/// </summary>
/// <remarks>
/// Ownership comes only from things the sample itself says about a unit.
/// </remarks>
internal static class AnchorGroupKeys
{
    /// <summary>The honest fallback: nothing named the sample around the unit.</summary>
    public const string Unplaced = "unplaced";

    /// <summary>
    /// Computes the context group key a unit sits in: for a write-only target, the
    /// ordinally first own key among its writers; otherwise, or when no writer has one,
    /// the unit's own key (report:, etl:, folder: or schema:), else <see cref="Unplaced"/>.
    /// </summary>
    public static string For(CurGraph graph, string id, CodeUnit unit, string shape)
    {
        // A write-only target is read back from the units that write it, ahead of
        // anything it says about itself.
        if (shape == AnchorShapes.WriteOnlyTarget)
        {
            // Writers with no unit or no own key drop out; ordering what remains makes the
            // inherited key the same whatever order the writers come back in.
            var written = graph.WritersOf(id)
                .Select(writer => graph.TryGetUnit(writer, out var writerUnit) ? OwnKey(writerUnit) : null)
                .OfType<string>()
                .Order(StringComparer.Ordinal)
                .ToList();
            // With no keyed writer the list is empty, and the target falls through to its own key
            // as if it were any other shape.
            if (written.FirstOrDefault() is { } inherited)
                return inherited;
        }

        return OwnKey(unit) ?? Unplaced;
    }

    /// <summary>
    /// The report a BI asset is, else an owner asserted about the unit and nothing else;
    /// <c>null</c> otherwise.
    /// </summary>
    private static string? OwnKey(CodeUnit unit)
    {
        // A BI asset is a report before anything else, so its path or schema never places it.
        if (WaveUnitFacts.IsBi(unit))
            return "report:" + WaveUnitFacts.DisplayName(unit);

        // A package belongs to its ETL project: its name up to the last dot.
        if (unit.Source is { Platform: SourcePlatform.Ssis }
            && unit.Source.Name is { } packageName
            && packageName.LastIndexOf('.') is > 0 and var cut)
        {
            // Everything before the last dot: "Sales.Load.dtsx" gives "etl:Sales.Load". A name
            // with no dot, or starting with its only dot, has no project and falls through.
            return "etl:" + packageName[..cut];
        }

        // A file with no directory part gives an empty or null directory name and falls through to
        // schema.
        if (unit.Kind is CodeUnitKind.Statement or CodeUnitKind.Executable
            && SourceText.PathOf(unit) is { } sourcePath
            && Path.GetDirectoryName(sourcePath) is { Length: > 0 } directory)
        {
            // Backslashes become forward slashes so the same folder keys alike whichever separator
            // the source path used.
            return "folder:" + directory.Replace('\\', '/');
        }

        if (WaveUnitFacts.Schema(unit) is { } schema)
        {
            // Upper-cased invariantly so schemas differing only in case share one group;
            // "sales"."dbo" becomes "schema:SALES.DBO".
            return "schema:" + (WaveUnitFacts.Database(unit) is { } database ? $"{database}.{schema}" : schema).ToUpperInvariant();
        }

        // The caller turns this null into Unplaced.
        return null;
    }
}
