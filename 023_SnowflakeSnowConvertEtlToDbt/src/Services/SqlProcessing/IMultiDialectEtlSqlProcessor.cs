using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// SQL processor that handles multiple source SQL dialects and converts them to AnsiSql
/// </summary>
public interface IMultiDialectEtlSqlProcessor
{
    /// <summary>
    /// Transforms a SQL query from the specified dialect and converts it to AnsiSql
    /// </summary>
    /// <param name="code">The SQL code to transform</param>
    /// <param name="currentFileName">The current file name for error reporting</param>
    /// <param name="dialect">The source SQL dialect</param>
    /// <param name="implicitScope">Optional implicit scope for column lineage tracking</param>
    /// <param name="etlVariablePlaceholderMapping">Optional mapping from ||Param|| placeholder to et_param_&lt;sanitized_param&gt;</param>
    /// <returns>A tuple containing the transformed AST and any issues found</returns>
    (AstSourceBuilder Source, IEnumerable<(IssueName Name, object?[] Args)> Ewis) TransformSqlQuery(
        string code,
        string currentFileName,
        SourceLanguage dialect,
        string? implicitScope = null,
        string? implicitLineageContext = null,
        Dictionary<string, string>? etlVariablePlaceholderMapping = null,
        bool outerJoinsToOnlyAnsiSyntax = false);

    /// <summary>
    /// Transforms a SQL query from the specified dialect and converts it to AnsiSql, using
    /// a catalog of known LOB column types.
    /// </summary>
    (AstSourceBuilder Source, IEnumerable<(IssueName Name, object?[] Args)> Ewis) TransformSqlQuery(
        string code,
        string currentFileName,
        SourceLanguage dialect,
        string? implicitScope,
        string? implicitLineageContext,
        Dictionary<string, string>? etlVariablePlaceholderMapping,
        bool outerJoinsToOnlyAnsiSyntax,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes);

    /// <summary>
    /// Parses SQL without transformation - used for first pass parsing to get the basic AST
    /// </summary>
    /// <param name="code">The SQL code to parse</param>
    /// <param name="currentFileName">The current file name for error reporting</param>
    /// <param name="dialect">The source SQL dialect</param>
    /// <returns>The parsed AST</returns>
    AstSource ParseSqlQuery(
        string code,
        string currentFileName,
        SourceLanguage dialect);

    /// <summary>
    /// Performs lineage-oriented SQL transformation that always produces AST output,
    /// even when translation errors occur. This method is designed for lineage analysis
    /// where we need to capture expressions regardless of whether they fully translate.
    /// </summary>
    /// <param name="code">The SQL code to transform</param>
    /// <param name="currentFileName">The current file name for error reporting</param>
    /// <param name="dialect">The source SQL dialect (e.g., MsSql, Oracle, AnsiSql)</param>
    /// <param name="implicitLineageContext">The name of the node that provides the implicit FROM scope, or null for no implicit scope</param>
    /// <param name="implicitScope">Optional implicit scope</param>
    /// <returns>The transformed source with AST built regardless of errors</returns>
    AstSource TransformSqlQueryForLineageOnly(
        string code,
        string currentFileName,
        SourceLanguage dialect,
        string? implicitLineageContext,
        string? implicitScope = null);
}
