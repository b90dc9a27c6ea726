/*
 * Rewrites a NUMTODSINTERVAL call that carries a nonzero date-shift sign decoration into a numeric
 * expression that counts the whole seconds of the shift. IsApplicable reads the amount, unit and
 * sign into a local context. AfterChildren refreshes the amount once the child nodes have been
 * handled. NewNode then builds Snowflake arithmetic that splits the seconds into a truncated part
 * and a nanosecond remainder, rounds or carries that remainder, and floors the signed total.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Carries the values IsApplicable extracts to NewNode: the amount expression, the seconds in one
/// unit, and +1 or -1 for the direction of the shift.
/// </summary>
public struct OraNumToDsIntervalDateShiftLocalContext(SqlExpr amount, int secondsPerUnit, int sign)
{
    public SqlExpr Amount { get; set; } = amount;
    public int SecondsPerUnit { get; set; } = secondsPerUnit;
    public int Sign { get; set; } = sign;
}

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraNumToDsIntervalDateShiftSecondsReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext, OraNumToDsIntervalDateShiftLocalContext>
{
    private static readonly object[] SelectionKeys =
    {
        OraKeywords.OraNumToDsIntervalFunctionName
    };

    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override object[] GetSelectionKeys()
    {
        return SelectionKeys;
    }

    private const string NanosecondsPerSecond = "1000000000";
    private const string SecondsPerNanosecond = "0.000000001";
    private const string PositiveCarryThreshold = "0.01";
    private const string NegativeCarryThreshold = "0.5";

    /// <summary>
    /// Declines when the sign decoration is zero or when the call's shape or amount cannot be read.
    /// Any negative sign becomes -1 and any positive sign becomes 1.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context,
        out OraNumToDsIntervalDateShiftLocalContext localCtx)
    {
        localCtx = default;
        var decorationDateShiftIntervalSign = OraDecorations.GetDecorationDateShiftIntervalSign(node, context.ItemInstance);

        if (decorationDateShiftIntervalSign == 0)
        {
            return false;
        }

        if (!OraNumToDsIntervalShape.TryRead(node, out _, out _, out var unitNormalized))
        {
            return false;
        }

        if (!OraNumToDsIntervalShape.TryGetAmount(node, out var shiftAmount))
        {
            return false;
        }

        // Only the unit DAY is scaled, by 86400 seconds; every other unit keeps a factor of 1.
        var secondsPerUnit = 1;
        if (unitNormalized == "DAY")
        {
            secondsPerUnit = 86400;
        }

        var sign = 1;
        if (decorationDateShiftIntervalSign < 0)
        {
            sign = -1;
        }

        localCtx = new OraNumToDsIntervalDateShiftLocalContext(shiftAmount, secondsPerUnit, sign)
        {
        };
        return true;
    }

    /// <summary>
    /// Re-reads the amount after the children were visited, so NewNode works on the node's current
    /// argument; if the read fails, the value taken in IsApplicable stays.
    /// </summary>
    protected override void AfterChildren(SqlFunctionExpr node, OraToSnowContext ctx,
        ref OraNumToDsIntervalDateShiftLocalContext localCtx)
    {
        if (OraNumToDsIntervalShape.TryGetAmount(node, out var shiftAmount))
        {
            localCtx.Amount = shiftAmount;
        }
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx,
        ref OraNumToDsIntervalDateShiftLocalContext localCtx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
        {
            originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        var secondsMult = Sql.Mult(localCtx.Amount,
            Sql.LiteralExpr(localCtx.SecondsPerUnit));

        var shiftSeconds = OraFunctionCallBuilder.Call("TRUNC", secondsMult);

        // This is the part of the seconds past their truncated value, scaled to nanoseconds; for
        // 2.5 seconds it is 0.5 * 1000000000 = 500000000.
        var fraction = Sql.Mult(
            Parenthesized(Sql.Minus(Parenthesized(secondsMult), shiftSeconds)),
            Number(NanosecondsPerSecond));

        // For a remainder below one nanosecond, this yields 1 when the remainder is at least 0.01
        // or at most -0.5, and 0 otherwise.
        var normalizedFraction = OraFunctionCallBuilder.Call("IFF",
            Sql.Or(
                Sql.GtEq(fraction, Number(PositiveCarryThreshold)),
                Sql.LtEq(
                    fraction,
                    Sql.Negate(Number(NegativeCarryThreshold)))),
            Sql.LiteralExpr(1),
            Sql.LiteralExpr(0));

        // Remainders of at least one whole nanosecond are rounded; smaller ones use the carry
        // above, so a remainder of 0.0123 ns becomes 1 ns.
        var preciseShiftSeconds = OraFunctionCallBuilder.Call("IFF",
            Sql.GtEq(OraFunctionCallBuilder.Call("ABS", fraction),
                Sql.LiteralExpr(1)),
            OraFunctionCallBuilder.Call("ROUND", fraction),
            normalizedFraction);

        var totalSeconds = Sql.Plus(shiftSeconds,
            Sql.Mult(preciseShiftSeconds, Number(SecondsPerNanosecond)));

        // Flooring after the sign is applied moves fractions toward negative infinity: 2.5 seconds
        // gives 2 forward but -3 backward, and the 1 ns carried from 0.0123 gives 0 forward and -1
        // backward.
        var dateIntervalShift = OraFunctionCallBuilder.Call("FLOOR",
            Sql.Mult(Parenthesized(totalSeconds),
                Sql.LiteralExpr(localCtx.Sign)));
        return dateIntervalShift;
    }

    private static SqlParenthesizedExpr Parenthesized(SqlExpr expr)
    {
        var items = new List<SqlExpr> { expr };
        return Sql.ParenthesizedExpr(items);
    }

    /// <summary>
    /// Builds a numeric literal from the exact text, so each constant appears in the output as
    /// written.
    /// </summary>
    private static SqlLiteralExpr Number(string text)
    {
        return Sql.LiteralExpr(Sql.Literal(text, LiteralKind.NumericLiteral));
    }
}
