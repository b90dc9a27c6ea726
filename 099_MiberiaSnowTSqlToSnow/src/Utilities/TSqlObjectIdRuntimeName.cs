/*
 * Produces Snowflake SQL text that picks the schema and object out of a name known only at run
 * time. Clean removes bracket delimiters, SingleQuoted detects a name that is one bracketed part,
 * and the parts are then taken from the end with SPLIT_PART. AnswerableGuard limits the check to
 * names these splits can resolve.
 */
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Builds Snowflake expressions that split an OBJECT_ID name evaluated at run
/// time into schema and object, resolving bracket-delimited parts.
/// </summary>
public static class TSqlObjectIdRuntimeName
{
    private static readonly Regex IdentifierChain = new("^[A-Za-z_@#$\"][A-Za-z0-9_@#$\".]*$", RegexOptions.Compiled);
    /// <summary>
    /// RTRIM, then "]]" becomes CHR(1), '[' and ']' are removed, and CHR(1) becomes ']' again. For
    /// example, "[a]]b].[c]" becomes "a]b.c".
    /// </summary>
    private const string CleanTemplate = "REGEXP_REPLACE(REGEXP_REPLACE(REGEXP_REPLACE(REGEXP_REPLACE(RTRIM({0}), ']]', CHR(1)), '[[]', ''), ']', ''), CHR(1), ']')";
    private const string SingleQuotedTemplate = "REGEXP_LIKE(RTRIM({0}), '^[[]([^][]|[]][]])*[]]$')";
    private const string WellFormedTemplate = "REGEXP_LIKE(RTRIM({0}), '^([[]([^][]|[]][]])*[]]|[^][.]*)([.]([[]([^][]|[]][]])*[]]|[^][.]*))*$')";
    private const string BlanksAfterQuoteTemplate = "REGEXP_INSTR({0}, '[]][[:space:]]+([.]|$)') > 0";

    public static bool IsConvertibleNameExpression(string nameText)
        => !string.IsNullOrWhiteSpace(nameText) && IdentifierChain.IsMatch(nameText.Trim());

    public static string SchemaExpression(string nameText)
        => SchemaExpression(nameText, TSqlObjectIdExistenceSynthesizer.CurrentSchemaExpression);

    public static string SchemaExpression(string nameText, string sessionSchemaExpression)
    {
        var cleaned = Clean(nameText);
        // A single bracketed part, a one-part name, or a blank schema part as in "db..obj" falls
        // back to the session schema. Otherwise the second-to-last part is used.
        return $"CASE WHEN {SingleQuoted(nameText)} THEN {sessionSchemaExpression} "
            + $"WHEN ARRAY_SIZE(SPLIT({cleaned}, '.')) = 1 THEN {sessionSchemaExpression} "
            + $"WHEN RTRIM(SPLIT_PART({cleaned}, '.', -2)) = '' THEN {sessionSchemaExpression} "
            + $"ELSE {"UPPER"}(RTRIM(SPLIT_PART({cleaned}, '.', -2))) END";
    }

    public static string ObjectNameExpression(string nameText)
    {
        var cleaned = Clean(nameText);
        return $"CASE WHEN {SingleQuoted(nameText)} THEN {"UPPER"}(RTRIM({cleaned})) "
            + $"ELSE {"UPPER"}(RTRIM(SPLIT_PART({cleaned}, '.', -1))) END";
    }

    /// <summary>
    /// Holds when the runtime name has no blanks between a closing bracket and
    /// a dot or the end, is well formed, has at most three parts, and any
    /// database part names the current database.
    /// </summary>
    public static string AnswerableGuard(string nameText)
    {
        var cleaned = Clean(nameText);
        var singleQuoted = SingleQuoted(nameText);
        var databaseAnswerable = $"CASE WHEN {singleQuoted} THEN TRUE "
            + $"WHEN ARRAY_SIZE(SPLIT({cleaned}, '.')) < 3 THEN TRUE "
            + $"WHEN RTRIM(SPLIT_PART({cleaned}, '.', 1)) = '' THEN TRUE "
            + $"ELSE {"UPPER"}(RTRIM(SPLIT_PART({cleaned}, '.', 1))) "
            + $"= {"UPPER"}({"CURRENT_DATABASE"}()) END";
        var parts = $"CASE WHEN {singleQuoted} THEN 1 "
            + $"ELSE ARRAY_SIZE(SPLIT({cleaned}, '.')) END";
        // The name must have no blanks after a closing bracket, must be well formed and have at
        // most three parts, and any database part must equal CURRENT_DATABASE().
        return $"NOT ({string.Format(BlanksAfterQuoteTemplate, nameText)})"
            + $" AND {string.Format(WellFormedTemplate, nameText)} AND ({parts}) <= 3"
            + $" AND ({databaseAnswerable})";
    }

    private static string Clean(string nameText) => string.Format(CleanTemplate, nameText);

    private static string SingleQuoted(string nameText) => string.Format(SingleQuotedTemplate, nameText);
}
