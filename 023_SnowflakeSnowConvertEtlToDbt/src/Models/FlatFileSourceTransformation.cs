using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Flat-file source. The delimiter and qualifier defaults are kept in SSIS escaped-character form,
/// such as _x002C_, and are not decoded here.
/// </summary>
public class FlatFileSourceTransformation : Transformation
{
    /// <summary>
    /// Output group holding rows routed by the column's <see cref="ColumnConversion.Disposition"/>.
    /// Always present in the source's output set so downstream components can wire
    /// their ErrorOutput to it; left unused (and therefore omitted) when every column
    /// has <see cref="Disposition.Fail"/>.
    /// </summary>
    public const string ErrorOutputGroup = "Flat File Source Error Output";

    /// <summary>
    /// Name of the single Int32 column that <see cref="ErrorOutputGroup"/> carries.
    /// </summary>
    public const string ErrorOutputColumn = "Flat File Source Error Output Column";

    /// <summary>
    /// Each connection manager field defaults to empty text, never null.
    /// IsConnectionManagerResolved defaults to true.
    /// </summary>
    public string ConnectionManagerName { get; set; } = string.Empty;
    public string ConnectionManagerCreationName { get; set; } = "FLATFILE";
    public string ConnectionManagerDtsId { get; set; } = string.Empty;
    public bool IsConnectionManagerResolved { get; set; } = true;
    public string ProjectScope { get; set; } = string.Empty;
    public string PackageName { get; set; } = string.Empty;
    public string PackagePath { get; set; } = string.Empty;
    /// <summary>
    /// ScopedPackageName is null when no scope applies.
    /// </summary>
    public string ScopedPackageName { get; set; }
    /// <summary>
    /// When it is null, LandPackageName falls back to PackageName. For example, PackageName "A"
    /// with no scoped name gives "A".
    /// </summary>
    public string LandPackageName => ScopedPackageName ?? PackageName;
    public bool IsProjectLevelConnection { get; set; }
    public string ConnectionString { get; set; } = string.Empty;
    public string Format { get; set; } = "Delimited";
    public string ColumnDelimiter { get; set; } = "_x002C_";
    public string RowDelimiter { get; set; } = "_x000D__x000A_";
    public string TextQualifier { get; set; } = "_x003C_none_x003E_";
    /// <summary>
    /// FileNameColumnName is null when the file name is not exposed as a column. Without it,
    /// FileNameExpression is not promoted to a var().
    /// </summary>
    public string? FileNameColumnName { get; set; }

    /// <summary>
    /// Raw SSIS <c>PropertyExpression</c> for the runtime file name (typically targeting
    /// <c>Files</c> or <c>ConnectionString</c>). Captured from DTSX <c>ConnectionManager.PropertyExpression</c>
    /// or the DSX <c>Connector.ConnectionPropertiesMap.DataFilePath/FileNameBuilder</c>. When set
    /// along with <see cref="FileNameColumnName"/>, the adopter promotes the foreach metadata column
    /// to a dbt <c>var()</c> driven by an orchestration <c>dbt_project.yml</c>.
    /// </summary>
    public SsisFileNameExpression? FileNameExpression { get; set; }

    public int LocaleId { get; set; }
    /// <summary>
    /// Defaults to code page 1252 with Unicode off.
    /// </summary>
    public int CodePage { get; set; } = 1252;
    public bool Unicode { get; set; } = false;
    /// <summary>
    /// Defaults to treating the first data row as column names, with no header or data rows
    /// skipped.
    /// </summary>
    public bool ColumnNamesInFirstDataRow { get; set; } = true;
    public int HeaderRowsToSkip { get; set; } = 0;
    /// <summary>
    /// Uses the same escaped CRLF form as RowDelimiter.
    /// </summary>
    public string HeaderRowDelimiter { get; set; } = "_x000D__x000A_";
    public int DataRowsToSkip { get; set; } = 0;

    /// <summary>
    /// Defaults to keeping nulls.
    /// </summary>
    public bool RetainNulls { get; set; } = true;

    public Dictionary<string, string> PropertyExpressions { get; set; } = new();

    public List<FlatFileColumnDefinition> FlatFileColumns { get; set; } = new();

    /// <summary>
    /// This list has a getter only, so callers add to it in place and cannot replace it.
    /// </summary>
    public List<ColumnConversion> ColumnConversions { get; } = new();

    /// <summary>
    /// True if any column has a non-Fail disposition (Ignore/Redirect on Error/Truncation)
    /// and can therefore drive a row to the error output.
    /// </summary>
    public bool RedirectsRows =>
        Utils.DataConvertDispositionRules.ShouldSplit(ColumnConversions);

    /// <summary>
    /// Non-null when an edge is attached to this source's <see cref="ErrorOutputRefId"/> and
    /// <see cref="RedirectsRows"/> — the generator then materializes a dedicated empty
    /// <c>{Name}_error_output</c> model for the edge to resolve against.
    /// </summary>
    public string ErrorOutputRefId { get; set; }

    /// <summary>
    /// True when both a downstream edge exists and the source has the capability to use it.
    /// </summary>
    public bool HasSplitErrorOutput => ErrorOutputRefId != null && RedirectsRows;

    /// <summary>
    /// An edge resolves to the error model only when the split is active and the edge's
    /// SSIS_PATH_START matches ErrorOutputRefId. An edge with no such metadata falls through to the
    /// default.
    /// </summary>
    public override string ResolveReference(DagEdge<Transformation> edge)
    {
        // For a source, only the edge starting at the error output resolves to the
        // dedicated error-output model; every other edge uses the default resolution.
        if (HasSplitErrorOutput &&
            edge.TryGetMetadata("SSIS_PATH_START", out string pathStart) &&
            pathStart == ErrorOutputRefId)
        {
            // For example, a source named "src" gives "src_error_output". This must match the
            // model name the generator writes.
            return Name + "_error_output";
        }
        // Every other edge, including one on the normal output, uses default resolution.
        return base.ResolveReference(edge);
    }
}
