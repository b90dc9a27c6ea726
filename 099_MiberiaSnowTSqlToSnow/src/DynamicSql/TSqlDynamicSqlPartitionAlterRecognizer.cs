/*
 * Reduces dynamic SQL, given either as emitted branch text or as a concatenation expression, to an
 * uppercase skeleton with single spaces and no trailing semicolon. It then tests that skeleton
 * against two anchored patterns. The text overload first removes line-comment markers at line
 * starts, so a statement already commented out in the output still matches. The expression
 * overload walks '+' chains and unescapes string literals.
 */
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.DynamicSql.Tree;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

// Recognizes dynamic SQL that only changes a partition function's boundary
// values (SPLIT/MERGE RANGE) or a partition scheme's next-used filegroup,
// which Snowflake maintains internally. Non-literal parts of the text are
// represented by the model slot character '\u0001', which the name alphabet
// admits.
public static class TSqlDynamicSqlPartitionAlterRecognizer
{
    /// <summary>
    /// Admits bracketed, dotted, quoted, temp-style and slot-built names, such as [dbo].[pf] or a
    /// name concatenated from a variable.
    /// </summary>
    const string NameSlot = @"[\p{L}\p{Nd}_.\[\]""#\u0001]+";

    /// <summary>
    /// After normalizing, alter partition function pf() split range (100); becomes ALTER PARTITION
    /// FUNCTION PF() SPLIT RANGE (100) and matches; the boundary must be a single quoted string or
    /// a single run of value characters, so a list does not match.
    /// </summary>
    static readonly Regex PartitionFunctionRangeChange = new(
        @"^ALTER PARTITION FUNCTION " + NameSlot
        + @" ?\( ?\) ?(?:SPLIT|MERGE) RANGE ?\( ?(?:N?'(?:[^']|'')*'|[\p{L}\p{Nd}_.+\-:\u0001]+) ?\)$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Multiline makes ^ match at every line start, so only the leading -- and its indentation are
    /// removed and the rest of each line is kept.
    /// </summary>
    static readonly Regex LineCommentOutPrefix = new(
        "^[ \\t]*--",
        RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    static readonly Regex PartitionSchemeNextUsed = new(
        @"^ALTER PARTITION SCHEME " + NameSlot
        + @" NEXT USED(?: " + NameSlot + @")?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static bool IsRemovedPartitionAlter(string emittedBranchText)
    {
        var normalized = Normalize(LineCommentOutPrefix.Replace(
            DynamicSqlBlockMarker.ExtractStaticSkeleton(emittedBranchText), string.Empty));
        return PartitionFunctionRangeChange.IsMatch(normalized)
            || PartitionSchemeNextUsed.IsMatch(normalized);
    }

    public static bool IsRemovedPartitionAlter(SqlExpr assignedValue)
    {
        var skeleton = new StringBuilder();
        AppendSkeleton(assignedValue, skeleton);
        var normalized = Normalize(skeleton.ToString());
        return PartitionFunctionRangeChange.IsMatch(normalized)
            || PartitionSchemeNextUsed.IsMatch(normalized);
    }

    static void AppendSkeleton(SqlExpr expression, StringBuilder skeleton)
    {
        switch (expression)
        {
            case SqlPlus plus:
                AppendSkeleton(plus.Left, skeleton);
                AppendSkeleton(plus.Right, skeleton);
                return;
            case SqlLiteralExpr literal
                when TryGetStringContent(literal.GetLiteral(LiteralFormat.Raw), out var content):
                skeleton.Append(content);
                return;
            case SqlNLiteralExpr nliteral
                when TryGetStringContent(nliteral.GetLiteral(LiteralFormat.Raw), out var content):
                skeleton.Append(content);
                return;
            default:
                // Any other operand, including a literal that is not a string, becomes the model slot.
                skeleton.Append('\u0001');
                return;
        }
    }

    static bool TryGetStringContent(string raw, out string content)
    {
        content = string.Empty;
        // An N prefix in either case is skipped; for example, N'a''b' yields a'b. Anything not
        // quoted after the prefix returns false and becomes a slot.
        var prefix = raw.StartsWith('N') || raw.StartsWith('n') ? 1 : 0;
        if (raw.Length - prefix < 2 || raw[prefix] != '\'' || raw[^1] != '\'')
        {
            return false;
        }
        content = raw[(prefix + 1)..^1].Replace("''", "'");
        return true;
    }

    static string Normalize(string skeleton)
    {
        var builder = new StringBuilder(skeleton.Length);
        var pendingSeparator = false;
        foreach (var character in skeleton)
        {
            if (char.IsWhiteSpace(character))
            {
                // Leading and trailing whitespace are dropped, and any inner run of whitespace
                // becomes one space, written only when another visible character follows.
                pendingSeparator = builder.Length > 0;
                continue;
            }
            if (pendingSeparator)
            {
                builder.Append(' ');
                pendingSeparator = false;
            }
            builder.Append(char.ToUpperInvariant(character));
        }
        var normalized = builder.ToString();
        // One trailing semicolon and any spaces before it are removed, so X ; becomes X.
        return normalized.EndsWith(';')
            ? normalized[..^1].TrimEnd()
            : normalized;
    }
}
