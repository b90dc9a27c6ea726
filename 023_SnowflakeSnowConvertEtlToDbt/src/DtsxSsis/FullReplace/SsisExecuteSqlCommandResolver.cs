/*
 * Classifies where an Execute SQL task's command comes from, taking the first match in this order:
 * a property expression, absent task data, a variable, a file connection, or direct input. Literal
 * text is returned only for direct input and for a variable with a non-blank string value and no
 * expression. Fingerprint gives a whitespace- and case-normalized form for comparing command
 * texts.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Resolves where an Execute SQL task takes its command text from.
/// </summary>
public static class SsisExecuteSqlCommandResolver
{
    private const string FileConnectionSourceType = "FileConnection";

    public static SsisExecuteSqlCommandResolution Resolve(
        DtsxControlFlowExecutable executable,
        IReadOnlyList<EtlVariableDefinition> definitions)
    {
        ArgumentNullException.ThrowIfNull(executable);
        ArgumentNullException.ThrowIfNull(definitions);

        // An expression on SqlStatementSource wins over the stored source, so no literal or
        // variable is reported even when task data exists.
        if (SsisExecutableExtensions.ToPropertyExpressionDictionary(executable.PropertyExpressions)
                .ContainsKey("SqlStatementSource"))
        {
            return new SsisExecuteSqlCommandResolution(
                SsisExecuteSqlSourceKind.PropertyExpression, null, null, false);
        }

        var sqlTaskData = executable.GetSqlTaskData();
        if (sqlTaskData == null)
        {
            return new SsisExecuteSqlCommandResolution(
                SsisExecuteSqlSourceKind.Missing, null, null, false);
        }

        // A missing source type becomes empty. It matches neither ordinal comparison below, so the
        // task falls through to DirectInput.
        var sqlStmtSourceType = sqlTaskData.SqlStmtSourceType.Value?.Value.AsString() ?? string.Empty;
        var sqlStatementSource = sqlTaskData.SqlStatementSource.Value?.Value.AsString();
        if (sqlStmtSourceType == "Variable")
        {
            // The stored statement source is taken as the variable's name. An unknown name still
            // reports Variable, with no text and no definition.
            var variable = SsisVariableLookup.Find(definitions, sqlStatementSource);
            if (variable == null)
            {
                return new SsisExecuteSqlCommandResolution(
                    SsisExecuteSqlSourceKind.Variable, null, null, false);
            }
            // An expression-backed variable is returned with its definition and the flag set, but
            // with no text.
            if (variable.HasExpression)
            {
                return new SsisExecuteSqlCommandResolution(
                    SsisExecuteSqlSourceKind.Variable, null, variable, true);
            }

            string? variableText = null;
            // Whitespace-only or non-string values leave the text null while the definition is
            // still returned.
            if (variable.Value is string text && !string.IsNullOrWhiteSpace(text))
            {
                variableText = text;
            }

            return new SsisExecuteSqlCommandResolution(
                SsisExecuteSqlSourceKind.Variable, variableText, variable, false);
        }

        if (sqlStmtSourceType == FileConnectionSourceType)
        {
            return new SsisExecuteSqlCommandResolution(
                SsisExecuteSqlSourceKind.FileConnection, null, null, false);
        }

        // Any other source type falls back to the stored statement text, which may be null.
        return new SsisExecuteSqlCommandResolution(
            SsisExecuteSqlSourceKind.DirectInput, sqlStatementSource, null, false);
    }

    /// <summary>
    /// Compiled once and shared by every Fingerprint call.
    /// </summary>
    private static readonly Regex WhitespaceRuns = new(@"\s+", RegexOptions.Compiled);

    /// <summary>
    /// Normalizes whitespace runs and case of a command text.
    /// </summary>
    public static string Fingerprint(string commandText)
    {
        ArgumentNullException.ThrowIfNull(commandText);
        // "  delete from\n\tdbo.T " trims to "delete from\n\tdbo.T", collapses to "delete from
        // dbo.T", and upper-cases invariantly to "DELETE FROM DBO.T".
        return WhitespaceRuns.Replace(commandText.Trim(), " ").ToUpperInvariant();
    }
}
