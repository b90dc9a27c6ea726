/*
 * Extends the IR context with what translation to Snowflake needs. It maps transformation ids to
 * CTE names and derives upstream CTE, source table and target table names. It translates
 * expressions against known columns and variable references. It also collects the file format
 * scripts and synthetic variables that component translators add.
 */
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

/// <summary>
/// Context for IR to Snowflake translation
/// </summary>
public interface IEtlIrToSnowflakeContext : IEtlIrContext
{
    /// <summary>
    /// Registering a name pairs with GetCteName, which looks the name up by the same transformation
    /// id.
    /// </summary>
    void RegisterCteName(string transformationId, string cteName);

    string GetCteName(string transformationId);

    string GetUpstreamCteName(Transformation transformation);

    string GetSourceTableName(Transformation transformation);

    string GetTargetTableName(Transformation transformation);

    string GenerateCteName(Transformation transformation);

    /// <summary>
    /// The issueReporter parameter is optional and defaults to null.
    /// </summary>
    Miberia.AnsiSql.AST.SqlExpr TranslateExpression(
        string expression,
        System.Collections.Generic.IEnumerable<Column> columns,
        System.Collections.Generic.IEnumerable<EtlVariableReference> variableReferences,
        EtlIssueReporter issueReporter = null);

    /// <summary>File format scripts registered during translation.</summary>
    IReadOnlyList<string> FileFormatScripts { get; }

    /// <summary>
    /// Synthetic <see cref="EtlVariableDefinition"/>s registered by component translators.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> SyntheticVariables { get; }

    /// <summary>
    /// Scripts appended here are read back through FileFormatScripts.
    /// </summary>
    void AddFileFormatScript(string script);

    void AddSyntheticVariable(EtlVariableDefinition variable);
}
