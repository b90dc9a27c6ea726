/*
 * Path and name helpers for ETL testbed keys. Mapping keys are paths relative to the mining root,
 * and source tables are nested under a folder named after their parent file. The remaining helpers
 * shorten dotted names and turn blank or empty values into null.
 */
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

internal static class EtlTestbedPaths
{
    internal const string SourceTablesSegment = "tables";

    /// <summary>The root mapping keys are resolved against: the
    /// <see cref="IMigrationDataService.EtlInputPath"/> when set, otherwise the
    /// <see cref="IMigrationDataService.InputPath"/>.</summary>
    internal static string ResolveMiningRoot(IMigrationDataService migrationDataService)
        => migrationDataService.EtlInputPath ?? migrationDataService.InputPath;

    /// <summary>
    /// For example, root "in" and parent "in/pkgs/Load.dtsx" give the key "pkgs/Load.dtsx", using
    /// the platform separator.
    /// </summary>
    internal static string GetMappingKey(IMigrationDataService migrationDataService, string parentFilePath)
        => Path.GetRelativePath(ResolveMiningRoot(migrationDataService), parentFilePath);

    internal static string BuildSourceRelativePath(
        IMigrationDataService migrationDataService,
        EtlPreConversionAssessmentContext ctx,
        string sourceName)
    {
        string parentRelative = GetMappingKey(migrationDataService, ctx.ParentFilePath);
        string parentDir = Path.GetDirectoryName(parentRelative) ?? string.Empty;
        string parentBase = Path.GetFileNameWithoutExtension(parentRelative);
        string ext = Path.GetExtension(parentRelative);

        // For parent key "pkgs/Load.dtsx" and source "dbo/Orders", this gives
        // "pkgs/Load/tables/dbo_Orders.dtsx". The source file takes the parent's extension.
        return Path.Combine(parentDir, parentBase, SourceTablesSegment, SanitizeSegment(sourceName) + ext);
    }

    private static string SanitizeSegment(string name)
    {
        // Separators and characters invalid in Windows file names become "_", as does "..", so the
        // name stays one segment under the tables folder.
        string sanitized = name
            .Replace('/', '_').Replace('\\', '_').Replace(':', '_')
            .Replace('*', '_').Replace('?', '_').Replace('"', '_')
            .Replace('<', '_').Replace('>', '_').Replace('|', '_')
            .Replace("..", "_")
            .Trim();
        // A name that is empty or only whitespace still yields a usable segment.
        return sanitized.Length == 0 ? "_" : sanitized;
    }

    internal static int? ParseInt(string value)
        => int.TryParse(value, out int parsed) ? parsed : null;

    /// <summary>
    /// With no dot, LastIndexOf returns -1, so the whole name is kept; "db.dbo.Orders" gives
    /// "Orders".
    /// </summary>
    internal static string BareName(string name)
        => name.Substring(name.LastIndexOf('.') + 1);

    /// <summary>
    /// Falls back to the bare name when Unbracketed returns null.
    /// </summary>
    internal static string BareTableName(string name)
        => OperandNames.Unbracketed(BareName(name)) ?? BareName(name);

    internal static string Absent(string value)
        => string.IsNullOrWhiteSpace(value) ? null : value;

    internal static IReadOnlyList<T> AbsentWhenEmpty<T>(IReadOnlyList<T> values)
        => values.Count == 0 ? null : values;
}
