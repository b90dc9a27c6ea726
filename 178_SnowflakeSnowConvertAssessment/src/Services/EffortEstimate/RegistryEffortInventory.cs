using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Text;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// The normalized inventory the effort estimation model measures: the top-level code unit
/// rows and the issue occurrences the registry holds, in the same two shapes the legacy
/// report produced (<c>TopLevelCodeUnitsInventory.json</c> and <c>IssuesInventory.json</c>).
/// </summary>
/// <remarks>
/// This is projection only - it reads the registry and reshapes it for the model.
/// <para>
/// A registry unit is a top-level code unit exactly when it is an in-scope unit that is not
/// missing. The category mapping reproduces the legacy extraction: the object type upper-cased,
/// the Informatica mapping case, and the BTEQ script case (a registry <c>BteqScript</c> unit is
/// one whose source format is plain <c>sql</c>). An Informatica workflow is a top-level code
/// unit the legacy order did not count either, and is dropped.
/// </para></remarks>
internal static class RegistryEffortInventory
{
    /// <summary>The category the effort model prices as an SSIS package.</summary>
    internal const string SsisCategory = "SSIS PACKAGE";
    /// <summary>The category the effort model prices as an Informatica mapping.</summary>
    internal const string InformaticaMappingCategory = "INFORMATICA MAPPING";
    /// <summary>The category the effort model prices as a BTEQ script.</summary>
    internal const string BteqScriptCategory = "BTEQ SCRIPT";
    internal const string TableCategory = "TABLE";
    internal const string ExternalTableCategory = "EXTERNAL TABLE";
    internal const string ViewCategory = "VIEW";
    internal const string MaterializedViewCategory = "MATERIALIZED VIEW";
    internal const string ProcedureCategory = "PROCEDURE";
    internal const string FunctionCategory = "FUNCTION";
    internal const string SchemaCategory = "SCHEMA";
    internal const string DatabaseCategory = "DATABASE";
    internal const string SynonymCategory = "SYNONYM";
    internal const string TypeCategory = "TYPE";
    internal const string IndexCategory = "INDEX";
    internal const string PendingConversionStatus = "Pending";

    /// <summary>
    /// Splits the registry's top-level code units into the two report-shaped collections.
    /// </summary>
    public static (IReadOnlyList<TopLevelCodeUnitRecord> TopLevelCodeUnits, IReadOnlyList<IssueRecord> Issues) Project(
        IReadOnlyList<CodeUnit> registryEntries)
    {
        ArgumentNullException.ThrowIfNull(registryEntries);

        var topLevelCodeUnits = new List<TopLevelCodeUnitRecord>();
        var issues = new List<IssueRecord>();
        var scopedIds = new HashSet<string>(StringComparer.Ordinal);

        foreach (var unit in registryEntries)
        {
            // Both flags are nullable: a unit with no InScope value is treated as out of scope,
            // and one with no IsMissing value is treated as present.
            if (unit.InScope != true || unit.IsMissing == true)
            {
                continue;
            }
            var id = unit.Id?.Trim();
            // Duplicate ids are skipped, so the first in-scope occurrence of an id wins and later
            // entries with the same trimmed id add no row and no issues.
            if (string.IsNullOrEmpty(id) || scopedIds.Add(id) is false)
            {
                continue;
            }
            var category = CategoryFor(unit);
            if (category is null)
            {
                continue;
            }
            var conversionStatus = ConversionStatus(unit);
            topLevelCodeUnits.Add(new TopLevelCodeUnitRecord
            {
                CodeUnitId = id,
                CodeUnitName = NameFor(unit, id),
                Category = category,
                FileName = unit.Files?.Source?.Path ?? string.Empty,
                LinesOfCode = 0,
                ConversionStatus = conversionStatus,
            });

            // The legacy order appends to a code unit's issue list while converting it, so a
            // pending unit never reached the inventory's issue List - only the top-level row.
            if (conversionStatus == PendingConversionStatus)
            {
                continue;
            }
            foreach (var issue in UnitIssues(unit))
            {
                var code = issue.Code?.Trim() ?? string.Empty;
                // An issue with no count stands for one occurrence; a zero or negative count drops
                // the issue instead of emitting nothing silently.
                var count = issue.Count ?? 1;
                if (code.Length == 0 || count <= 0)
                {
                    continue;
                }
                // The legacy emitted empty ParentFile, line 0 and the raw severity text; the
                // registry keeps none of those, and the model reads only the code, the parent
                // unit and the severity.
                var severity = issue.Severity?.ToString() ?? string.Empty;
                // Each occurrence becomes its own record, so an issue with count 3 yields three
                // identical rows the model can count.
                for (var i = 0; i < count; i++)
                {
                    issues.Add(new IssueRecord
                    {
                        Code = code,
                        ParentFile = string.Empty,
                        CodeUnitId = id,
                        Line = "0",
                        Severity = severity,
                    });
                }
            }
        }

        return (topLevelCodeUnits, issues);
    }

    private static string? CategoryFor(CodeUnit unit)
    {
        // Order matters: SSIS and Informatica checks come before the BTEQ check, so a script unit
        // matching several tests takes the first category, and a workflow returns null before the
        // BTEQ check can claim it.
        if (IsSsisPackage(unit))
        {
            return SsisCategory;
        }
        if (IsInformaticaMapping(unit))
        {
            return InformaticaMappingCategory;
        }
        if (IsInformaticaWorkflow(unit))
        {
            return null;
        }
        if (IsBteqScript(unit))
        {
            return BteqScriptCategory;
        }
        // The target object type is preferred; the source type is only a fallback when the target
        // has none.
        var objectType = unit.Target?.ObjectType ?? unit.Source?.ObjectType;
        if (objectType is null)
        {
            return null;
        }
        return objectType.Value switch
        {
            ObjectType.Database => DatabaseCategory,
            ObjectType.Schema => SchemaCategory,
            ObjectType.Table => TableCategory,
            ObjectType.ExternalTable => ExternalTableCategory,
            ObjectType.View => ViewCategory,
            ObjectType.MaterializedView => MaterializedViewCategory,
            ObjectType.SecureView => ViewCategory,
            ObjectType.Procedure => ProcedureCategory,
            ObjectType.Function => FunctionCategory,
            ObjectType.Synonym => SynonymCategory,
            ObjectType.Type => TypeCategory,
            ObjectType.Collection => TableCategory,
            ObjectType.UserDefinedType => TypeCategory,
            ObjectType.TypeBody => TypeCategory,
            ObjectType.Index => IndexCategory,
            ObjectType.JoinIndex => IndexCategory,
            // Anything else is the spaced, upper-cased object type name.
            _ => SpacedUpper(objectType.Value.ToString()),
        };
    }

    private static bool IsSsisPackage(CodeUnit unit) =>
        unit.Kind == CodeUnitKind.Script && unit.Source?.Platform == SourcePlatform.Ssis;

    private static bool IsInformaticaMapping(CodeUnit unit) =>
        unit.Kind == CodeUnitKind.Script
        && unit.Source?.Platform == SourcePlatform.Informatica
        && unit.Source.ObjectType == ObjectType.Mapping;

    private static bool IsInformaticaWorkflow(CodeUnit unit) =>
        unit.Kind == CodeUnitKind.Script
        && unit.Source?.Platform == SourcePlatform.Informatica
        && unit.Source.ObjectType == ObjectType.Workflow;

    /// <summary>
    /// Teradata BTEQ is one source platform whose shells the registry models as plain
    /// <c>sql</c> script units; these are the <c>.bteq</c> scripts the legacy marked
    /// <c>FileType.Script</c>.
    /// </summary>
    private static bool IsBteqScript(CodeUnit unit) =>
        unit.Kind == CodeUnitKind.Script && unit.Source?.Format == SourceFormat.Sql;

    private static string NameFor(CodeUnit unit, string id)
    {
        var name = unit.Source?.Name;
        if (string.IsNullOrWhiteSpace(name))
        {
            name = unit.Target?.Name;
        }
        // Falls back to the id when both names are blank, so every row has a non-empty name.
        return string.IsNullOrWhiteSpace(name) ? id : name!;
    }

    /// <summary>
    /// A unit's own issues plus the issue occurrences its parts carry.
    /// </summary>
    private static IEnumerable<Issue> UnitIssues(CodeUnit unit)
    {
        // Null issue or part lists are treated as empty rather than failing.
        foreach (var issue in unit.Issues ?? new List<Issue>())
        {
            yield return issue;
        }
        foreach (var parts in unit.Parts ?? new List<Parts>())
        {
            foreach (var issue in parts.Issues ?? new List<Issue>())
            {
                yield return issue;
            }
        }
    }

    /// <summary>
    /// The registry's unit status as the report's string vocabulary: no status or a pending
    /// one is <c>Pending</c>; <c>Ok</c> is <c>Success</c>; <c>Failed</c> is <c>Failure</c>;
    /// any other recorded status is <c>Partial</c>.
    /// </summary>
    private static string ConversionStatus(CodeUnit unit) =>
        unit.CodeStatus?.Conversion?.Status switch
        {
            null or OperationStatus.Pending => PendingConversionStatus,
            OperationStatus.Ok => "Success",
            OperationStatus.Failed => "Failure",
            _ => "Partial",
        };

    /// <summary>Splits a PascalCase name on its capital letters and upper-cases it.</summary>
    private static string SpacedUpper(string name)
    {
        var builder = new StringBuilder(name.Length + 4);
        for (var index = 0; index < name.Length; index++)
        {
            var character = name[index];
            // A capital starts a new word only after a non-capital, so a run of capitals stays
            // together: "XMLIndex" becomes "XMLINDEX" and "JoinIndex" becomes "JOIN INDEX".
            if (index > 0 && char.IsUpper(character) && (char.IsUpper(name[index - 1]) is false))
            {
                builder.Append(' ');
            }
            builder.Append(char.ToUpperInvariant(character));
        }
        return builder.ToString();
    }
}
