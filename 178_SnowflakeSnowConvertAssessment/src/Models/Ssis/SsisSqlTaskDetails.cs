using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// SSIS-specific details for an EXECUTE SQL task extracted from a .dtsx package.
/// Contains the resolved SQL, parameter bindings, and statement source classification.
/// </summary>
public sealed record SsisSqlTaskDetails
{
    /// <summary>
    /// The classified source of the SQL statement.
    /// Known values: DIRECT_INPUT, VARIABLE, PROPERTY_EXPRESSION, EXTERNAL_FILE.
    /// </summary>
    [JsonPropertyName("sql_statement_source")]
    public string? SqlStatementSource { get; init; }

    /// <summary>
    /// The raw value of SqlStatementSourceType from the package (e.g. "Direct", "Variable", "FileConnection").
    /// </summary>
    [JsonPropertyName("sql_statement_source_type")]
    public string? SqlStatementSourceType { get; init; }

    /// <summary>
    /// When <see cref="SqlStatementSource"/> is VARIABLE, the variable name (without :: prefix).
    /// When EXTERNAL_FILE, the file path.
    /// </summary>
    [JsonPropertyName("variable_reference")]
    public string? VariableReference { get; init; }

    /// <summary>
    /// The SQL text resolved from the package configuration.
    /// Null when the SQL lives in an external file or variable value is not available statically.
    /// </summary>
    [JsonPropertyName("resolved_sql")]
    public string? ResolvedSql { get; init; }

    /// <summary>
    /// Parameter bindings defined on the EXECUTE SQL task (input parameters mapped to SQL ? params).
    /// </summary>
    [JsonPropertyName("parameter_bindings")]
    public IReadOnlyList<SsisParameterBindingInfo>? ParameterBindings { get; init; } = [];

    /// <summary>
    /// Result bindings defined on the EXECUTE SQL task (output columns/results mapped to variables).
    /// </summary>
    [JsonPropertyName("result_bindings")]
    public IReadOnlyList<SsisResultBindingInfo>? ResultBindings { get; init; } = [];
}
