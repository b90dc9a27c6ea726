using System.Text.RegularExpressions;
using static Zenletia.Common.AST.Sequence;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Helper class for translating Informatica PowerCenter expressions to DBT/Snowflake SQL.
/// Provides methods for translating standalone expressions (like UDF bodies) that aren't
/// tied to a specific transformation context.
/// </summary>
public static class InformaticaPowerCenterExpressionHelper
{
    /// <summary>
    /// Matches one or more leading "--" or "//" markers, each optionally followed by whitespace, at
    /// the very start of the whole string.
    /// </summary>
    private static readonly Regex CommentPrefixPattern = new(
        @"^\s*(?:--\s*|//\s*)+",
        RegexOptions.Compiled);

    /// <summary>
    /// Multiline makes "^" match every line start, so this hits any line whose first non-blank text
    /// is not a comment marker, i.e. active code.
    /// </summary>
    private static readonly Regex NonCommentCodePattern = new(
        @"^\s*(?!--|//)\S",
        RegexOptions.Multiline | RegexOptions.Compiled);

    /// <summary>
    /// Translates an Informatica expression string to a SQL expression.
    /// This is a simplified entry point for translating expressions outside of a transformation context,
    /// such as UDF bodies or standalone expression fragments.
    /// </summary>
    /// <param name="expression">The Informatica expression string to translate.</param>
    /// <param name="idsToQualify">Optional dictionary of IDs to qualify (e.g., column names mapped to table aliases).</param>
    /// <param name="issueReporter">Optional issue reporter for tracking translation issues.</param>
    /// <param name="variableReferences">Optional list of variable references used in the expression.</param>
    /// <param name="udfManager">Optional UDF manager for resolving user-defined functions.</param>
    /// <param name="udfProcessorContext">Optional UDF processor context.</param>
    /// <param name="mappingName">Optional name of the containing mapping.</param>
    /// <param name="idResolutions">Optional dictionary for resolving custom identifier mappings.</param>
    /// <param name="currentColumns">Optional columns of the current transformation.</param>
    /// <param name="instanceTableNames">Optional mapping of transformation instance names to their Snowflake table names.</param>
    /// <param name="macroPackagePrefix">Optional prefix for macro package names (e.g., project-specific namespace).</param>
    /// <param name="lookupPackagePrefixes">Optional mapping from lookup source name to project-specific macro package prefix.</param>
    /// <param name="receivingColumn">The native column receiving the expression result, after metadata resolution and before EXP output alias matching.</param>
    /// <returns>A SqlExpr representing the translated expression.</returns>
    public static SqlExpr TranslateExpressionFromString(
        string expression,
        Dictionary<string, string>? idsToQualify = null,
        EtlIssueReporter? issueReporter = null,
        IEnumerable<EtlVariableReference>? variableReferences = null,
        UdfManager? udfManager = null,
        IUdfProcessorContext? udfProcessorContext = null,
        string? mappingName = null,
        Dictionary<string, string>? idResolutions = null,
        IEnumerable<Column>? currentColumns = null,
        IReadOnlyDictionary<string, string>? instanceTableNames = null,
        string? macroPackagePrefix = null,
        IReadOnlyDictionary<string, string>? lookupPackagePrefixes = null,
        Column? receivingColumn = null)
    {
        // Comment-only input is handled before the translator runs, so it comes back as NULL
        // carrying the original text instead of passing through the parser.
        var commentedOut = TryTranslateCommentedOutExpression(expression);
        if (commentedOut is not null)
        {
            return commentedOut;
        }

        // A new translator is built per call, so no translator state is shared between
        // expressions.
        var translator = new InformaticaExpressionTranslator();
        // The context is passed as a factory, so it is only built if the gateway asks for it; the
        // positional false and null values fill context slots this entry point leaves unset.
        return InfPcExpressionTranslationGateway.Translate(
            expression,
            translator,
            () => new InformaticaExpressionTranslator.TranslationContext(
                idsToQualify,
                InformaticaFunctionMappings.FunctionMappings,
                currentColumns,
                issueReporter,
                variableReferences,
                udfManager,
                udfProcessorContext,
                false,
                null,
                mappingName,
                idResolutions,
                null,
                null,
                false,
                instanceTableNames,
                macroPackagePrefix,
                lookupPackagePrefixes,
                receivingColumn,
                null),
            true);
    }

    /// <summary>
    /// Attempts to translate an expression that is entirely composed of comments.
    /// Returns a SQL expression containing only the commented-out code if the expression
    /// has no active (non-comment) code, or null if the expression has active code or is empty.
    /// </summary>
    /// <param name="expression">The expression string to check.</param>
    /// <returns>A translated SQL expression for the commented-only code, or null.</returns>
    public static SqlExpr? TryTranslateCommentedOutExpression(string expression)
    {
        if (IsEntirelyCommentedOut(expression))
        {
            // The whole original text becomes a block comment attached to a NULL literal, so the
            // emitted SQL still evaluates to NULL while keeping the disabled code visible.
            return SqlEmit.Instance.LiteralExpr(SqlLiteral.Null).ApplyToComments(
                null,
                null,
                comments => comments.Add(SqlEmit.Instance.BlockComment(expression)));
        }

        // Null tells the caller to continue with normal translation.
        return null;
    }

    /// <summary>
    /// Determines whether a string contains only comments (SQL line comments starting with --
    /// or C-style line comments starting with //) with no active code.
    /// </summary>
    /// <param name="expression">The expression string to check.</param>
    /// <returns>True if every non-empty, non-whitespace line is a comment; false if there is any active code.</returns>
    public static bool IsEntirelyCommentedOut(string expression)
    {
        // Empty or whitespace-only input counts as having no comments, so it goes to normal
        // translation instead of becoming a commented NULL.
        if (string.IsNullOrWhiteSpace(expression))
        {
            return false;
        }

        // Both checks are needed: the first requires the text to open with a comment, the second
        // rejects any later line that holds code. For example "-- a\n// b" matches, while "-- a\nX
        // + 1" does not.
        return CommentPrefixPattern.IsMatch(expression)
               && !NonCommentCodePattern.IsMatch(expression);
    }
}
