using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Expressions;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlBackslashLiteralSpelling
{
    private const char Quote = '\'';
    private const string Backslash = @"\";
    private const string EscapedBackslash = @"\\";
    private const char BackslashCharacter = '\\';
    private const string CarriageReturnLineFeed = "\r\n";
    private const string LineFeed = "\n";
    // FORMAT value is argument 0, picture is 1; only the picture is exempt.
    private const int FormatPictureArgumentIndex = 1;
    private const string MarkerEnd = "*/";

    public static string? SourceSpelledBodyWithBackslash(
        Atom? atom, int prefixLength, ToSnowContext context)
    {
        // prefixLength counts the characters before the opening quote, so N'a\b' with prefix 1
        // yields body a\b. Text too short to hold the prefix and two quotes yields null.
        if (atom?.Text is not { Length: var length } spelling
            || length < prefixLength + 2
            || spelling[prefixLength] != Quote
            || spelling[length - 1] != Quote)
            return null;

        FullLocation location = default;
        return atom.GetLocation(context.CurrentFileLocator, ref location)
            && location.IsValid
            && location.Offset2 - location.Offset1 == spelling.Length
                ? spelling[(prefixLength + 1)..^1] is var body
                    && body.Contains(Backslash)
                    ? body
                    : null
                : null;
    }

    // Dynamic-SQL literal bodies are conceptual (parser redelivery, no source
    // offsets); the emitted branch remains target-bound. Marker comments are
    // already-emitted target text and must not be re-encoded by a later pass.
    public static string? DynamicSqlBranchBodyWithBackslash(
        Atom? atom, int prefixLength, ToSnowContext context)
    {
        if (atom?.Text is not { Length: var length } spelling
            || length < prefixLength + 2
            || spelling[prefixLength] != Quote
            || spelling[length - 1] != Quote
            || !spelling.Contains(Backslash))
            return null;

        FullLocation location = default;
        // This path is the reverse of the source path: an atom with a valid location yields null.
        if (atom.GetLocation(context.CurrentFileLocator, ref location) && location.IsValid)
            return null;

        string body = spelling[(prefixLength + 1)..^1];
        string? encoded = EncodeBackslashesOutsideMarkers(body);
        // The raw, unencoded body is returned only under three conditions: encoding outside
        // markers succeeds, it changes something, and the literal sits inside a dynamic SQL block.
        return encoded is not null && encoded != body
            && context.GetParents().HasOfType<SqlDynamicSqlBlockExpr>(context)
            ? body
            : null;
    }

    public static string? EncodedBody(
        Atom? atom, int prefixLength, ToSnowContext context)
    {
        string? source = SourceSpelledBodyWithBackslash(atom, prefixLength, context);
        // Source bodies are encoded in full, while dynamic bodies keep their marker text as is.
        if (source is not null)
            return EncodeBackslashes(source);
        string? dynamic = DynamicSqlBranchBodyWithBackslash(atom, prefixLength, context);
        return dynamic is null ? null : EncodeBackslashesOutsideMarkers(dynamic);
    }

    /// <summary>
    /// Returns the unencoded body from whichever path accepts it, trying the source path first.
    /// </summary>
    public static string? BodyWithBackslash(
        Atom? atom, int prefixLength, ToSnowContext context) =>
        SourceSpelledBodyWithBackslash(atom, prefixLength, context)
        ?? DynamicSqlBranchBodyWithBackslash(atom, prefixLength, context);

    public static bool IsSpellingOwned(
        SqlExpr literal, string body, ToSnowContext context, ISystemCatalogMapper mapper)
    {
        var parents = context.GetParents();
        // BULK INSERT or any enclosing HASHBYTES call counts as owning the spelling, whatever the
        // context type.
        if (parents.HasOfType<TSqlBulkInsert>(context)
            || parents.Any(context, (_, parent) => parent is SqlFunctionExpr f
                && FunctionArgumentUtils.CompareFunctionName(f, "HASHBYTES", StringComparison.OrdinalIgnoreCase)))
            return true;

        if (context is not TSqlToSnowContext tsql)
            return false;
        // When the literal is the right side of the nearest LIKE, it is owned only if one of the
        // two regex rewrites applies, and function arguments are not checked.
        if (parents.FirstOfType<SqlLikeExpression>(context) is { } like && like.Right == literal)
            return TSqlLikeCharacterClassReplacer.RewritesToRegex(like, tsql, mapper)
                || TSqlLikeDigitClassToRegexpLikeReplacer.RewritesToRegex(like, tsql, mapper);
        return IsOwnedFunctionArgument(literal, body, parents, context);
    }

    public static string EncodeBackslashes(string body)
    {
        var encoded = new System.Text.StringBuilder(body.Length + EscapedBackslash.Length);
        for (int i = 0; i < body.Length; i++)
        {
            if (body[i] != BackslashCharacter)
            {
                encoded.Append(body[i]);
                continue;
            }

            // A backslash followed by CRLF or LF is dropped together with the break, so a\<LF>b
            // becomes ab. Any other backslash becomes two.
            var remaining = body.AsSpan(i + 1);
            if (remaining.StartsWith(CarriageReturnLineFeed, StringComparison.Ordinal))
            {
                i += CarriageReturnLineFeed.Length;
                continue;
            }
            if (remaining.StartsWith(LineFeed, StringComparison.Ordinal))
            {
                i += LineFeed.Length;
                continue;
            }
            encoded.Append(EscapedBackslash);
        }
        return encoded.ToString();
    }

    // Skip text already in the target grammar and encode only raw T-SQL text.
    public static string? EncodeBackslashesOutsideMarkers(string body)
    {
        var encoded = new System.Text.StringBuilder(body.Length + EscapedBackslash.Length);
        var pending = new System.Text.StringBuilder();
        int markerDepth = 0;
        for (int i = 0; i < body.Length;)
        {
            bool hasStart = string.CompareOrdinal(body, i, "/*<<", 0, "/*<<".Length) == 0;
            bool hasEnd = string.CompareOrdinal(body, i, "/*>>", 0, "/*>>".Length) == 0;
            if (!hasStart && !hasEnd)
            {
                if (markerDepth == 0)
                    pending.Append(body[i]);
                else
                    encoded.Append(body[i]);
                ++i;
                continue;
            }

            int end = body.IndexOf(MarkerEnd, i + "/*<<".Length, StringComparison.Ordinal);
            if (hasStart)
                ++markerDepth;
            else
                --markerDepth;
            // An unclosed marker comment, or an end marker with no open start, makes the whole
            // body unencodable and returns null.
            if (end < 0 || markerDepth < 0)
                return null;

            encoded.Append(EncodeBackslashes(pending.ToString()));
            pending.Clear();
            encoded.Append(body, i, end + MarkerEnd.Length - i);
            i = end + MarkerEnd.Length;
        }

        // Markers still unbalanced at the end also yield null.
        if (markerDepth != 0)
            return null;
        encoded.Append(EncodeBackslashes(pending.ToString()));
        return encoded.ToString();
    }

    private static bool IsOwnedFunctionArgument(SqlExpr literal, string body,
        Miberia.Common.Collections.ArrayList<Compound>.Array parents, ToSnowContext context)
    {
        // The literal must be the expression of the nearest enclosing argument, and a nearest
        // enclosing function must exist.
        if (parents.FirstOfType<SqlArgument>(context) is not { Expr: var expression } argument
            || expression != literal
            || parents.FirstOfType<SqlFunctionExpr>(context) is not { } function)
            return false;
        // The literal is owned when its argument is FORMAT's picture at index 1, or when either
        // pattern replacer reports inlining it. The anchored check also needs a T-SQL context.
        return FunctionArgumentUtils.CompareFunctionName(function, "FORMAT", StringComparison.OrdinalIgnoreCase)
                && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, FormatPictureArgumentIndex) == argument
            || TSqlPatIndexReplacer.InlinesLiteralPattern(function, argument, body)
            || context is TSqlToSnowContext patIndexContext
                && TSqlPatIndexAnchoredPatternInSnowScriptUdfReplacer.InlinesLiteralPattern(function, argument, patIndexContext);
    }
}
