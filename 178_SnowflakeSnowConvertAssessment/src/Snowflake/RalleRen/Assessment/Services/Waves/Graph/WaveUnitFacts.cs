using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.PowerBi;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

/// <summary>
/// Pure, total derivations from a <see cref="CodeUnit"/> to the wave graph's display vocabulary.
/// </summary>
internal static partial class WaveUnitFacts
{
    public const string Success = "Success";
    public const string RequireAttention = "Require Attention";
    public const string PendingConversion = "Pending Conversion";

    // A trailing parameter signature, allowing one level of nested parentheses.
    [GeneratedRegex(@"\s*\((?:[^()]|\([^()]*\))*\)\s*$")]
    private static partial Regex TrailingParameterSignature();

    /// <summary>The display category the graph's filter vocabulary is built on.</summary>
    public static string Category(CodeUnit unit)
    {
        // BI is tested before Kind, so a Power BI report unit counts as "bi" whatever its kind.
        if (IsBi(unit))
        {
            return "bi";
        }
        // A database unit with no object type, or of query or workflow type, is not "sql" and
        // lands in "other".
        return unit.Kind switch
        {
            CodeUnitKind.Script => "script",
            CodeUnitKind.Etl => "etl",
            CodeUnitKind.DatabaseObject when ObjectTypeOf(unit) is not (null or ObjectType.Query or ObjectType.Workflow) => "sql",
            _ => "other",
        };
    }

    /// <summary>
    /// The source's object type wins, and the target's is used only when the source has none.
    /// </summary>
    public static ObjectType? ObjectTypeOf(CodeUnit unit) => unit.Source?.ObjectType ?? unit.Target?.ObjectType;

    public static bool IsBi(CodeUnit unit) => unit.Kind == CodeUnitKind.Bi || PowerBiIdentity.IsReportUnit(unit);

    public static bool IsMacro(CodeUnit unit) => ObjectTypeOf(unit) == ObjectType.Macro;

    /// <summary>A Teradata BTEQ script: a script whose file carries the BTEQ extension.</summary>
    public static bool IsBteq(CodeUnit unit)
        => unit.Kind == CodeUnitKind.Script
            && (HasBteqExtension(unit.Files?.Source?.Path) || HasBteqExtension(unit.Source?.Name));

    /// <summary>
    /// The match is case-insensitive, so ".BTQ" counts as well as ".btq".
    /// </summary>
    private static bool HasBteqExtension(string path) =>
        path is not null && (path.EndsWith(".bteq", StringComparison.OrdinalIgnoreCase) || path.EndsWith(".btq", StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// A null flag counts as not missing.
    /// </summary>
    public static bool IsMissing(CodeUnit unit) => unit.IsMissing == true;

    /// <summary>
    /// Whether this object is conversion scope: not missing, not explicitly out of scope, and not a BI report.
    /// </summary>
    public static bool IsDeployable(CodeUnit unit) => !IsMissing(unit) && unit.InScope != false && !IsBi(unit);

    /// <summary>
    /// Whether the unit is a container: a database unit of a query or workflow type.
    /// </summary>
    public static bool IsContainer(CodeUnit unit) =>
        unit.Kind == CodeUnitKind.DatabaseObject && (ObjectTypeOf(unit) is ObjectType.Query or ObjectType.Workflow);

    /// <summary>
    /// Whether the unit is loadable data: a database unit of plain or documentation text.
    /// </summary>
    public static bool IsLoadableData(CodeUnit unit) =>
        unit.Kind == CodeUnitKind.DatabaseObject && ObjectTypeOf(unit) is ObjectType.PlainText or ObjectType.DocumentationText;

    /// <summary>The label shown in the detail panel for the unit's type.</summary>
    public static string TypeLabel(CodeUnit unit)
    {
        // This mirrors Category, so report units are labelled REPORT whatever their kind.
        if (IsBi(unit))
        {
            return "REPORT";
        }
        return unit.Kind switch
        {
            CodeUnitKind.Script => "SCRIPT",
            CodeUnitKind.Etl => "ETL",
            _ when ObjectTypeOf(unit) is { } type => SplitPascal(type.ToString()),
            _ => "UNKNOWN",
        };
    }

    public static string DisplayName(CodeUnit unit)
    {
        // A script or ETL unit is named by its pipeline when one can be derived.
        if (unit.Kind is CodeUnitKind.Script or CodeUnitKind.Etl)
        {
            if (PipelineName(unit) is { } pipeline)
            {
                return pipeline;
            }
        }

        var canonical = FirstNonBlank(unit.Source?.CanonicalName, unit.Target?.CanonicalName);
        if (canonical is not null)
        {
            // A canonical name is used as it stands, without the N/A filtering applied to composed
            // parts.
            return WithoutParameterSignature(BindableDatabaseToken.UnwrapInDisplay(canonical));
        }

        // Token-wrapped parts unwrap for display; an explicitly N/A part collapses the composed name.
        var nameParts = new[]
            {
                FirstNonBlank(unit.Source?.Database, unit.Target?.Database),
                FirstNonBlank(unit.Source?.Schema, unit.Target?.Schema),
                FirstNonBlank(unit.Source?.Name, unit.Target?.Name),
            }
            .Select(BindableDatabaseToken.UnwrapOrTrim)
            .Where(part => part.Length > 0 && !BindableDatabaseToken.IsNotApplicableSegment(part))
            .ToList();
        // With no usable parts the id is shown, or an empty string when the id is null too.
        return nameParts.Count > 0 ? WithoutParameterSignature(string.Join('.', nameParts)) : unit.Id ?? string.Empty;
    }

    /// <summary>
    /// This yields null when both values are blank. A preferred value is returned untrimmed.
    /// </summary>
    private static string FirstNonBlank(string preferred, string fallback) =>
        string.IsNullOrWhiteSpace(preferred) ? (string.IsNullOrWhiteSpace(fallback) ? null : fallback) : preferred;

    /// <summary>The pipeline's name — the file that owns it (<c>M/Pipeline/Query/Query1.pq</c> is <c>Query1</c>).</summary>
    private static string PipelineName(CodeUnit unit)
    {
        // The owner is null when the unit has no source file path.
        var owner = string.IsNullOrWhiteSpace(unit.Files?.Source?.Path)
            ? null
            : Path.GetFileNameWithoutExtension(unit.Files.Source.Path);

        // An SSIS task is named by what it is ("Execute SQL Task"), and several can share a package:
        // the package, identified by its file, is the unit an assessment acts on.
        if (unit.Source?.Platform == SourcePlatform.Ssis)
        {
            // This may be null when the package has no file path. DisplayName then falls through
            // to the canonical or composed name.
            return owner;
        }

        var name = unit.Source?.Name?.Trim();
        if (string.IsNullOrEmpty(name))
        {
            return owner;
        }

        // A Power BI identity is "component:pipeline:object": the pipeline is the middle term, and the
        // object name last — the component name they sit beside collapses out in the hierarchy.
        if (unit.Source?.Platform == SourcePlatform.Fabric)
        {
            // LastIndexOf returns -1 when the name has no colon, so the whole name is taken. A
            // trailing colon leaves an empty term, which falls back to the owning file's name.
            var pipeline = name[(name.LastIndexOf(':') + 1)..];
            return pipeline.Length > 0 ? pipeline : owner;
        }

        // A Power Query advanced editor shows the bare query name; the file path still identifies the
        // owning workbook or semantic model.
        if (unit.Source?.Platform == SourcePlatform.PowerQuery && owner is not null)
        {
            return owner;
        }

        var isPath = name.IndexOfAny(['/', '\\']) >= 0;
        // A name that looks like a path defers to the owning file's name. It is kept only when
        // there is no file path.
        return isPath ? owner ?? name : name;
    }

    /// <summary>The name a unit's title is shown with: what it is called, before the signature that qualifies it.</summary>
    public static string WithoutParameterSignature(string name)
    {
        // This strips only a signature at the very end, with at most one level of nesting. For
        // example, "proc(a, b(1))" becomes "proc", while "f(g(h()))" is left unchanged because it
        // nests two levels.
        var bare = TrailingParameterSignature().Replace(name, string.Empty);
        // If the whole name was a signature, such as "(x)", stripping it would leave an empty
        // title, so the original is kept instead.
        return bare.Length > 0 ? bare : name;
    }

    /// <summary>The database the unit lives in: the source's database, falling back to the target's.</summary>
    public static string Database(CodeUnit unit) =>
        IdentitySegment(unit.Source?.Database) ?? IdentitySegment(unit.Target?.Database);

    /// <summary>The schema the unit lives in, under the same fallback as <see cref="Database"/>.</summary>
    public static string Schema(CodeUnit unit) =>
        IdentitySegment(unit.Source?.Schema) ?? IdentitySegment(unit.Target?.Schema);

    /// <summary>
    /// A unit's segment of its qualified name: trimmed, unquoted, and absent when it carries the
    /// assessment's "N/A" sentinel (or nothing).
    /// </summary>
    private static string IdentitySegment(string value)
    {
        // Quotes and brackets are removed only at the ends, after unwrapping. For example, "[dbo]"
        // becomes "dbo".
        var segment = BindableDatabaseToken.UnwrapOrTrim(value).Trim('"', '[', ']');
        return segment.Length == 0 || BindableDatabaseToken.IsNotApplicableSegment(segment) ? null : segment;
    }

    /// <summary>The pipeline's computed verdict, or null when the unit is missing or a BI report.</summary>
    public static string ConversionStatus(CodeUnit unit)
    {
        if (IsMissing(unit) || IsBi(unit))
        {
            return null;
        }
        // A unit without a code status, or whose conversion is not Done, stays pending whatever
        // issues it carries.
        if (unit.CodeStatus is not { } status || status.Conversion?.Status != OperationStatus.Done)
        {
            return PendingConversion;
        }
        // Only EWI or OOS issues, on the unit or any of its parts, turn a finished conversion into
        // Require Attention.
        return ActionableIssueCount(unit) > 0 ? RequireAttention : Success;
    }

    /// <summary>The number of issues, on the unit and its parts, whose code contains EWI or OOS.</summary>
    public static int ActionableIssueCount(CodeUnit unit) =>
        (unit.Issues ?? []).Concat((unit.Parts ?? []).SelectMany(part => part.Issues ?? []))
            .Count(issue => issue.Code is { } code && (code.Contains("EWI", StringComparison.Ordinal) || code.Contains("OOS", StringComparison.Ordinal)));

    /// <summary>
    /// Platform falls back to the source's custom kind when no known platform is set.
    /// </summary>
    public static WaveObjectSummary Summarize(CodeUnit unit) => new()
    {
        Id = unit.Id ?? string.Empty,
        Name = DisplayName(unit),
        Type = TypeLabel(unit),
        Category = Category(unit),
        Platform = unit.Source?.Platform?.ToString() ?? unit.Source?.CustomKind,
        Database = Database(unit),
        Schema = Schema(unit),
        IsMissing = IsMissing(unit),
        ConversionStatus = ConversionStatus(unit),
        SourcePath = unit.Files?.Source?.Path,
    };

    /// <summary>A placeholder for an id the registry does not know.</summary>
    public static WaveObjectSummary SummarizeUnknown(string id) => new()
    {
        Id = id,
        Name = id,
        Type = "UNKNOWN",
        Category = "other",
        IsMissing = true,
    };

    // "ObjectsWithTablesUpload" → "OBJECTS WITH TABLES UPLOAD" — the registry's naming, spaced out.
    private static string SplitPascal(string value)
    {
        // The extra 4 only sizes the initial buffer. The builder still grows if more spaces are
        // inserted.
        var builder = new StringBuilder(value.Length + 4);
        for (var index = 0; index < value.Length; index++)
        {
            // A space goes in only where an upper-case letter follows a non-upper one, so capital
            // runs stay joined. "ObjectsWithTablesUpload" becomes "OBJECTS WITH TABLES UPLOAD",
            // but "SQLTable" becomes "SQLTABLE".
            if (index > 0 && char.IsUpper(value[index]) && !char.IsUpper(value[index - 1]))
            {
                builder.Append(' ');
            }
            builder.Append(char.ToUpperInvariant(value[index]));
        }
        return builder.ToString();
    }
}
