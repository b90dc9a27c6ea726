/*
 * Folds ASCII uppercase letters to lowercase in SQL expressions. A general value is wrapped in
 * TRANSLATE(value, 'A…Z', 'a…z'). A pattern that is a plain single-quoted string literal is
 * instead lowercased when the SQL is translated, and any other pattern falls back to the TRANSLATE
 * wrap. KeepsEscapeMeaning tells whether an escape character survives that folding unchanged.
 */
using System.Runtime.InteropServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.RSToSnow;

public static class RSAsciiCaseFolder
{
    private const string AsciiUppercaseLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private const string AsciiLowercaseLetters = "abcdefghijklmnopqrstuvwxyz";
    private const char Quote = '\'';

    public static bool KeepsEscapeMeaning(SqlEscapeSpecifier? escapeSpecifier)
    {
        if (escapeSpecifier is null)
        {
            return true;
        }

        var escapeCharacter = escapeSpecifier.GetEscapeCharacter();
        // An escape made of an ASCII letter would itself be folded, so it is reported as not
        // keeping its meaning; a null escape character is also rejected, while having no escape
        // clause at all passes.
        return escapeCharacter != null && !escapeCharacter.Any(char.IsAsciiLetter);
    }

    public static SqlExpr FoldValue(SqlExpr value)
    {
        var arguments = CreateTranslateArguments(value);
        return Sql.FunctionExpr(Sql.SingleNameExpr("TRANSLATE"), Sql.ArgumentList(arguments));
    }

    public static SqlExpr FoldPattern(SqlExpr pattern)
    {
        if (pattern is not SqlLiteralExpr literalExpr ||
            literalExpr.Literal is not
            {
                Kind: LiteralKind.String or
                LiteralKind.String or
                LiteralKind.NLiteral
            } ||
            !IsPlainQuotedText(literalExpr.Literal.Text))
        {
            return FoldValue(pattern);
        }

        var original = literalExpr.Literal.Text;
        // Only A to Z are changed, so "'AbC%'" becomes "'abc%'", and the quotes, wildcards and
        // non-ASCII letters stay as they are.
        var folded = string.Concat(original.Select(FoldAsciiLetter));
        if (folded == original)
        {
            // The original node is reused when the text contains no uppercase ASCII letter.
            return literalExpr;
        }

        return Sql.LiteralExpr(Sql.Literal(folded, literalExpr.Literal.Kind));
    }

    private static char FoldAsciiLetter(char character)
    {
        return char.IsAsciiLetterUpper(character)
            ? char.ToLowerInvariant(character)
            : character;
    }

    private static bool IsPlainQuotedText(string text)
    {
        // Text that contains backslashes or line breaks is not treated as plain, so FoldPattern
        // sends it through TRANSLATE instead of rewriting it.
        return text.Length >= 2 &&
            text[0] == Quote &&
            text[^1] == Quote &&
            text.IndexOfAny(['\\', '\n', '\r']) < 0;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static List<SqlArgumentBase> CreateTranslateArguments(SqlExpr value)
    {
        List<SqlArgumentBase> arguments = [];
        // SetCount fills the list with three null slots that the span then overwrites; the order
        // is value, source letters, target letters, and TRANSLATE maps each uppercase letter to
        // the lowercase one at the same position.
        CollectionsMarshal.SetCount(arguments, 3);
        Span<SqlArgumentBase> span = CollectionsMarshal.AsSpan(arguments);
        span[0] = Sql.Argument(value);
        span[1] = Sql.Argument(
            Sql.LiteralExpr(AsciiUppercaseLetters));
        span[2] = Sql.Argument(
            Sql.LiteralExpr(AsciiLowercaseLetters));
        return arguments;
    }
}
