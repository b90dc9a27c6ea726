namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Builds the Snowflake stored procedure that wraps an Informatica PowerCenter
/// mapping's compositor body. Thin facade over
/// <see cref="EtlPipelineProcedureBuilder"/> — adds the <c>m_</c> prefix used
/// by Informatica PowerCenter workflow conventions.
/// </summary>
public static class InfPcMappingProcedureBuilder
{
    /// <summary>
    /// Shorthand for the shared emitter used to build SQL nodes.
    /// </summary>
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Routes the PowerCenter mapping name through
    /// <see cref="EtlPipelineProcedureBuilder"/> with the Informatica-specific
    /// <c>m_</c> prefix applied by <see cref="FormatProcedureName"/>.
    /// </summary>
    public static ISqlStatement BuildProcedure(
        string mappingName,
        ISqlStatement compositorBody,
        IReadOnlyList<EtlVariableDefinition> variableCatalog,
        ISfCreateProcedureEmitter procedureEmitter,
        ILogger logger)
    {
        // The trailing null is passed as the last argument to the shared builder.
        return EtlPipelineProcedureBuilder.BuildProcedure(
            FormatProcedureName(mappingName),
            compositorBody,
            variableCatalog,
            procedureEmitter,
            logger,
            null);
    }

    /// <summary>
    /// Routes through <see cref="EtlPipelineProcedureBuilder.BuildPlaceholderProcedure"/>
    /// with the PowerCenter-specific empty-body issue.
    /// </summary>
    public static ISqlStatement BuildPlaceholderProcedure(
        string mappingName,
        IIssueCommentGenerator issueCommentGenerator,
        ISfCreateProcedureEmitter procedureEmitter)
    {
        // The placeholder body is an empty query carrying an issue comment naming the mapping, so
        // the generated procedure records why it has no logic.
        SfEmptyQuery emptyBody = issueCommentGenerator.AddIssueCommentToSqlNode(
            Sf.EmptyQuery(),
            (IssueName.InfPcMappingEmptyBody, new object[] { mappingName }));

        return EtlPipelineProcedureBuilder.BuildPlaceholderProcedure(
            FormatProcedureName(mappingName),
            emptyBody,
            procedureEmitter);
    }

    /// <summary>
    /// Formats the PowerCenter mapping name as a procedure name by trimming it,
    /// stripping SQL identifier quotes, prepending <c>m_</c> (PowerCenter
    /// mapping convention) when absent, and sanitizing for Snowflake
    /// identifier rules.
    /// </summary>
    public static string FormatProcedureName(string mappingName)
    {
        // Trimming comes before unquoting so surrounding whitespace does not hide the quote
        // characters.
        string trimmed = EtlNameUtilities.UnwrapSqlIdentifierQuotes(mappingName.Trim());

        // The prefix test ignores case, so "M_Load" is kept as is, while "Load" becomes "m_Load";
        // this avoids doubled prefixes like "m_m_Load".
        string prefixed = trimmed.StartsWith("m_", System.StringComparison.OrdinalIgnoreCase)
            ? trimmed
            : "m_" + trimmed;

        // Sanitizing runs last so the added prefix is subject to the same identifier rules as the
        // name.
        return EtlNameUtilities.SanitizeIdentifier(prefixed, true);
    }
}
