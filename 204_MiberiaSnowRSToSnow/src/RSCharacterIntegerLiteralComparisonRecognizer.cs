/*
 * Recognizes comparisons between a character-typed operand and integer literals.
 * IsCharacterOperand accepts a non-literal operand only when RSDecorations reports that the
 * comparison reads no nested query, and only when the type solver resolves the operand to one of
 * the character types. TryGetIntegerLiteralText normalizes an integer literal, with unary minus,
 * unary plus or its own sign, into canonical invariant decimal text; the plural form requires
 * every expression to succeed. The context struct carries those texts and which side of the
 * comparison holds the character operand.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

public struct RSCharacterIntegerLiteralComparisonLocalContext
{
    public IReadOnlyList<string> LiteralTexts { get; set; }
    public bool CharacterOperandIsRight { get; set; }
}

public static class RSCharacterIntegerLiteralComparisonRecognizer
{
    /// <summary>
    /// Json counts as a character type here, alongside the fixed and varying character kinds.
    /// </summary>
    private static readonly HashSet<SqlType> CharacterTypes = new HashSet<SqlType>
    {
        SqlType.Character,
        SqlType.CharacterVarying,
        SqlType.CharacterLargeObject,
        SqlType.NationalCharacter,
        SqlType.NationalCharacterVarying,
        SqlType.Json,
        SqlType.Char,
        SqlType.Varchar,
    };

    public static bool IsCharacterOperand(
        SqlExpr? expr,
        SqlExpr comparison,
        RSToSnowContext ctx)
    {
        var operand = expr.GetSingleInnerExpr();
        if (operand is SqlLiteralExpr ||
            !RSDecorations.IsComparisonReadingNoNestedQuery(comparison, ctx.ItemInstance))
        {
            return false;
        }

        var type = ctx.TypeSolver.GetType(
            operand,
            key => ctx.SymbolResolver.GetSymbol(key));
        // An operand whose type the solver cannot resolve is not a character operand.
        return type != null && CharacterTypes.Contains(type.Value);
    }

    public static bool TryGetIntegerLiteralText(SqlExpr? expr, out string text)
    {
        text = string.Empty;

        var operand = expr.GetSingleInnerExpr();
        var isNegative = false;
        // Only one unary level is unwrapped, so a double negation leaves an SqlNegate that fails
        // the literal check below.
        switch (operand)
        {
            case SqlNegate negate:
                isNegative = true;
                operand = negate.Expr.GetSingleInnerExpr();
                break;
            case SqlPositive positive:
                operand = positive.Expr.GetSingleInnerExpr();
                break;
        }

        if (operand is not SqlLiteralExpr
            {
                Literal.Kind: LiteralKind.Integer
            } literal)
        {
            return false;
        }

        if (literal is SqlSignedNumericLiteral signedLiteral &&
            signedLiteral.Sign.HasValue)
        {
            // The literal's own sign is combined with the outer negation by exclusive-or: -(-5)
            // ends up positive, and -(+5) ends up negative.
            isNegative = isNegative != signedLiteral.Sign.Value is SqlMinusOperator;
        }

        var numberText = literal.Literal.Text;
        var sourceIntegerText = numberText;
        if (isNegative)
        {
            sourceIntegerText = "-" + numberText;
        }

        // The digits must start with a digit, so a sign kept inside the literal text is rejected;
        // parsing into a long drops leading zeros and rejects overflow, for example "007" with a
        // negation gives "-7".
        if (numberText.Length == 0 || !char.IsAsciiDigit(numberText[0]) ||
            !long.TryParse(
                sourceIntegerText,
                System.Globalization.NumberStyles.AllowLeadingSign,
                System.Globalization.CultureInfo.InvariantCulture,
                out var integer))
        {
            return false;
        }

        text = integer.ToString(System.Globalization.CultureInfo.InvariantCulture);
        return true;
    }

    public static bool TryGetIntegerLiteralTexts(
        IEnumerable<SqlExpr> exprs,
        out IReadOnlyList<string> texts)
    {
        List<string> collected = [];
        // texts is assigned before the loop, so on an early false it holds the texts collected so
        // far; an empty input also returns false.
        texts = collected;
        foreach (var expr in exprs)
        {
            if (!TryGetIntegerLiteralText(expr, out var text))
            {
                return false;
            }

            collected.Add(text);
        }

        return collected.Count > 0;
    }
}
