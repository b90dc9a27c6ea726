/*
 * Rewrites four-argument T-SQL STUFF calls as Snowflake INSERT calls. It wraps them in IFF(guard,
 * NULL, INSERT(...)) when literal arguments cannot rule out the cases where T-SQL returns NULL.
 * NewNode first truncates fractional start and length literals and reads the four arguments. It
 * then builds the INSERT call with a normalized replacement, and lets BuildGuard decide whether
 * the IFF wrapper is needed. Literal inspection is shared by the guard, replacement and truncation
 * helpers, so they agree on what counts as a known integer or string.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlStuffFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const int FourArguments = 4;
    /// <summary>
    /// Zero-based index of the replacement argument. It is also passed to the operand-type lookup
    /// in IsCharacterTyped, so both must keep pointing at the same argument.
    /// </summary>
    private const int ReplacementPosition = 3;
    private const string NullLiteralText = "NULL";
    private const string Quote = "'";
    private const string EscapedQuote = "''";
    public override PriorityLevel SCPriority => PriorityLevel.Override;

    protected override object SelectionKey => "STUFF";

    /// <summary>
    /// A call that has some other argument count, lacks an argument expression, or is marked to
    /// collapse with FOR XML PATH is left to other handling.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        return node.ArgumentList.Arguments.Count == FourArguments &&
               node.ArgumentList.Arguments.All(argument => FunctionArgumentUtils.GetExpression(argument) is not null) &&
               !TSqlDecorations.GetCollapseStuffOverForXmlPath(node, context.ItemInstance);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        Sequence<SqlArgumentBase, SqlComma> arguments = node.ArgumentList.Arguments;
        SqlExpr source = FunctionArgumentUtils.GetExpression(arguments[0]);
        // Truncation runs before the guard is built, so BuildGuard sees 2 rather than 2.7 and can
        // settle the check on literals alone.
        SqlExpr start = TruncateFractionalLiteral(FunctionArgumentUtils.GetExpression(arguments[1]));
        SqlExpr length = TruncateFractionalLiteral(FunctionArgumentUtils.GetExpression(arguments[2]));
        SqlExpr replacement = FunctionArgumentUtils.GetExpression(arguments[ReplacementPosition]);

        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
        {
            AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance,
                Assessment.FunctionMigrationStatus.Transformation);
        }
        // The replacement is normalized here so that a NULL replacement removes characters instead
        // of making INSERT return NULL.
        SqlFunctionExpr insert = CopyCall(node, ctx, "INSERT", source, start, length,
            BuildReplacement(replacement, ctx));
        SqlExpr guard = BuildGuard(source, start, length);
        // For example, STUFF('abc', 2, 1, 'x') gives a null guard and becomes INSERT('abc', 2, 1,
        // 'x') with no IFF.
        return guard is null
            ? insert
            : CopyCall(node, ctx, "IFF", guard,
                Sql.LiteralExpr(Sql.Literal(NullLiteralText, LiteralKind.Null)), insert);
    }

    /// <summary>
    /// Builds a plain call from expressions, wrapping each one as an argument in order.
    /// </summary>
    private static SqlFunctionExpr Call(string name, params SqlExpr[] arguments)
    {
        var parsedArguments = new List<SqlArgumentBase>();
        foreach (SqlExpr argument in arguments)
        {
            parsedArguments.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(parsedArguments));
    }

    /// <summary>
    /// Builds the arguments with Call, then takes the result from node.Copy with the new name, so
    /// the call is derived from the original node rather than built bare.
    /// </summary>
    private static SqlFunctionExpr CopyCall(
        SqlFunctionExpr node, TSqlToSnowContext ctx, string name, params SqlExpr[] arguments)
    {
        SqlFunctionExpr call = Call(name, arguments);
        return node.Copy(
            Sql.SingleNameExpr(name), call.ArgumentList, ctx);
    }

    // T-SQL STUFF returns NULL when start is below 1 or beyond the source length, or
    // when length is negative. Conditions that literals cannot settle are checked at run time.
    private static SqlExpr? BuildGuard(SqlExpr source, SqlExpr start, SqlExpr length)
    {
        // Only digit-only literal text counts as an integer here; for any other start,
        // startInteger stays 0.
        bool startIsInteger = TryGetNonNegativeInteger(start, out long startInteger);
        var conditions = new List<SqlExpr>();
        if (!startIsInteger || startInteger < 1)
        {
            conditions.Add(Sql.Lt(start, Sql.SignedNumericLiteral(1)));
        }

        // If start is not a literal integer, the source length is never read. For example, with
        // source 'abc' and start 2 this check is dropped, but start 5 keeps start > LENGTH('abc').
        if (!startIsInteger || !TryGetStringLength(source, out long sourceLength) || startInteger > sourceLength)
        {
            SqlFunctionExpr sourceLengthCall = Call("LENGTH", source);
            conditions.Add(Sql.Gt(start, sourceLengthCall));
        }

        // A non-negative integer literal for length can never be negative, so that check is
        // dropped.
        if (!TryGetNonNegativeInteger(length, out _))
        {
            conditions.Add(Sql.Lt(length, Sql.SignedNumericLiteral(0)));
        }

        // Conditions are combined with OR from left to right, for example (start < 1 OR start >
        // LENGTH(src)) OR length < 0.
        return conditions.Count == 0
            ? null
            : conditions.Aggregate((left, right) => Sql.Or(left, right));
    }

    // A NULL replacement removes the characters, as in T-SQL. Other non-literal
    // replacements are wrapped in NVL and converted to VARCHAR unless character typed.
    private static SqlExpr BuildReplacement(SqlExpr replacement, TSqlToSnowContext ctx)
    {
        // String literals and non-negative integer literals are passed through unchanged.
        if (TryReadStringLiteral(replacement, out _) ||
            TryGetNonNegativeInteger(replacement, out _))
        {
            return replacement;
        }

        if (replacement.IsNullExpression())
        {
            return Sql.LiteralExpr(string.Empty);
        }

        SqlExpr valueExpression = replacement;
        // TO_VARCHAR is applied unless the replacement is known to be character typed, and NVL
        // then turns a NULL at run time into an empty string.
        if (!IsCharacterTyped(ctx))
        {
            valueExpression = Call("TO_VARCHAR", replacement);
        }

        return Call("NVL", valueExpression, Sql.LiteralExpr(string.Empty));
    }

    private static bool IsCharacterTyped(TSqlToSnowContext ctx)
    {
        // Any failed step falls back to false: no source operand, an operand that is not statement
        // scoped, or a resolved type that is not character.
        if (TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, ReplacementPosition) is not { } operand ||
            !TSqlBitCharacterRendering.IsStatementScopedOperand(operand) ||
            !TSqlBitCharacterRendering.IsCharacter(TSqlBitCharacterRendering.ResolveType(operand, ctx)))
        {
            return false;
        }

        return true;
    }

    // A fractional numeric literal given for start or length is truncated toward zero;
    // any other expression is left as it is.
    private static SqlExpr TruncateFractionalLiteral(SqlExpr expr)
    {
        // Parsing allows a decimal point and an exponent but no sign. So "3.9" becomes "3" and
        // "1e1" becomes "10", while "-2.5" is left unchanged.
        if (!TryGetNonNegativeInteger(expr, out _) &&
            expr.GetSingleInnerExpr() is SqlSignedNumericLiteral literal &&
            decimal.TryParse(literal.Literal.Text,
                NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                CultureInfo.InvariantCulture, out decimal number))
        {
            string truncated = decimal.Truncate(number).ToString(CultureInfo.InvariantCulture);
            return Sql.SignedNumericLiteral(Sql.Literal(truncated, LiteralKind.Integer));
        }

        return expr;
    }

    private static bool TryGetNonNegativeInteger(SqlExpr expr, out long value)
    {
        value = 0L;
        // NumberStyles.None accepts digits only, so "3" passes while "3.0", "-1" and values beyond
        // long.MaxValue fail.
        return expr.GetSingleInnerExpr() is SqlSignedNumericLiteral literal &&
               long.TryParse(literal.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
    }

    private static bool TryReadStringLiteral(SqlExpr expr, out string text)
        => TSqlObjectNameStaticName.TryGetQuotedLiteral(expr.GetSingleInnerExpr(), out text);

    private static bool TryGetStringLength(SqlExpr expr, out long length)
    {
        length = 0L;
        if (!TryReadStringLiteral(expr, out string text))
        {
            return false;
        }

        // Each doubled quote counts once and length is counted in runes, so text a''b gives a'b
        // with length 3, and a surrogate pair counts as one.
        length = text.Replace(EscapedQuote, Quote, System.StringComparison.Ordinal).EnumerateRunes().Count();
        return true;
    }
}
