using Zenletia.Common.AST;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// Dialect-agnostic result of SQL source identification and variable counting.
/// </summary>
public sealed record SourceIdentificationResult
{
    /// <summary>The SQL body with variable tokens replaced by placeholders.</summary>
    public string? BodyWithVariablePlaceholders { get; init; }

    /// <summary>Raw AST compound node for the SQL body (for AST visitors).</summary>
    public ICompound? BodyAst { get; init; }

    /// <summary>All identified source table names (deduplicated).</summary>
    public IReadOnlySet<string> IdentifiedSources { get; init; } = new HashSet<string>();

    /// <summary>Variable tokens found, as (Placeholder, Expression) tuples.</summary>
    public IReadOnlyList<(string Placeholder, string Expression)> VariableTokens { get; init; } = [];

    /// <summary>Unique variable source names extracted from expressions (for dependency resolution).</summary>
    public IReadOnlyList<string> VariableSourceNames { get; init; } = [];

    /// <summary>Conversion EWIs collected during parsing.</summary>
    public IReadOnlyList<(IssueName Name, object?[] Args)> Ewis { get; init; } = [];

    /// <summary>
    /// When exactly one variable was decomposed, this holds its reconstructed name
    /// (prefix + expression, excluding the trailing underscore) for symbol-table matching.
    /// Null when zero or multiple variables were found.
    /// </summary>
    public string? SingleVariableName { get; init; }

    /// <summary>
    /// Prefix extracted from the token placeholder for single-variable cases.
    /// Null when zero or multiple variables were found.
    /// </summary>
    public string? SingleVariablePrefix { get; init; }

    /// <summary>
    /// NORVEVEX review comments attached to the single variable node, if any.
    /// </summary>
    public IReadOnlyList<string>? SingleVariableNorvevexComments { get; init; }

    /// <summary>
    /// True when this is a multi-statement SQL task.
    /// </summary>
    public bool IsMultiStatement { get; init; }

    /// <summary>
    /// Whether the SQL task is expected to return a result set.
    /// </summary>
    public bool? ReturnsResultSet { get; init; }
}
