/*
 * Rewrites a T-SQL `+` expression into its Snowflake form by testing the operands in a fixed
 * order, where the first match decides the result. A null-yielding concatenation becomes a CONCAT
 * of COALESCEd operands. Binary or character operands become plain concatenation. An unresolvable
 * call or an obsolete datetime-plus-string case gets an issue marker and stays unchanged. A
 * DATETIME2 plus a string is rebuilt with DATEADD/DATEDIFF. Datetime sums go through a timestamp
 * UDF. Operand types are read first from the untransformed node, resolved through the symbol
 * resolver, and then from the current node.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Two exports register the same replacer for both source dialects, so any change here affects both
/// pipelines.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlPlusReplacer
(
) : TSqlSingleReplaceAstDelegate<SqlPlus, SqlExpr, TSqlToSnowContext>
{
    private const string SumTimestampUdf = "SUM_TIMESTAMP_TZ_UDF";
    /// <summary>
    /// Base date for turning a character operand into an offset: the string's timestamp minus this
    /// epoch gives a millisecond count.
    /// </summary>
    private const string DatetimeEpoch = "1900-01-01";

    protected override SqlExpr NewNode(SqlPlus node, TSqlToSnowContext ctx)
    {
        // This is null when the context's original node is not a SqlPlus. The checks below then
        // rely on the current node's own types.
        var originalNode = ctx.OriginalNode as SqlPlus;
        if (TSqlDecorations.IsConcatNullYieldsNullOffPlus(originalNode ?? node, ctx.ItemInstance))
        {
            return BuildNullSafeConcatenation(node);
        }
        // This is tested before the character check, so a binary operand on either side wins even
        // when the other side is character.
        if (IsBinaryConcatenation(node, originalNode, ctx))
        {
            return Sql.Concatenation(node.Left, node.Right);
        }
        if (TSqlPlusSemantics.IsCharacterConcatenation(
                originalNode?.Left,
                node.Left,
                originalNode?.Right,
                node.Right,
                ctx))
        {
            return Sql.Concatenation(
                TSqlPlusSemantics.StripUnaryPlus(node.Left),
                TSqlPlusSemantics.StripUnaryPlus(node.Right));
        }
        if (TSqlPlusSemantics.IsUndecidedUnknownCall(
                originalNode?.Left,
                node.Left,
                originalNode?.Right,
                node.Right,
                ctx))
        {
            // The operand types cannot be settled, so the expression is left as written and marked
            // for manual review.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.InvocationConflict, CommentPos.End);
            return node;
        }
        if (TryGetDatetimeCharacterOperands(node, originalNode, ctx, out var charDateExpr, out var charExpr, out var charDateType))
        {
            // Only DATETIME2 is rewritten. For any other datetime type, the marker records the
            // type name and the node stays unchanged.
            if (charDateType == SqlType.DateTime2)
            {
                return BuildDatetimeCharacterAddition(charDateExpr, charExpr);
            }
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ObsoleteDatetimePlusString, CommentPos.End, FormatDatetimeType(charDateType));
            return node;
        }
        // Both operands must be datetime for this branch. One datetime operand plus a
        // non-character operand falls through to the result-type test below.
        if (TryGetDatetimeOperandType(
                originalNode?.Left,
                node.Left,
                ctx,
                out var leftType))
        {
            if (TryGetDatetimeOperandType(
                    originalNode?.Right,
                    node.Right,
                    ctx,
                    out var rightType))
            {
                return ReplaceDatetimeSum(node, leftType, rightType, ctx);
            }
        }
        // This is the last resort. When the whole expression resolves to a datetime type, the UDF
        // is used even if neither operand did.
        if (originalNode is not null &&
            TSqlTypeSolver.Instance.GetType(originalNode, key => ctx.SymbolResolver.GetSymbol(key))?.Value.IsDateTime() == true)
        {
            return ReplacePlusWithUdf(node.Left, node.Right, ctx);
        }
        return node;
    }

    /// <summary>
    /// Produces CONCAT(COALESCE(left, ''), COALESCE(right, '')). A null operand therefore
    /// contributes an empty string instead of nulling the result.
    /// </summary>
    private static SqlFunctionExpr BuildNullSafeConcatenation(SqlPlus node) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("CONCAT"),
            Sql.ArgumentList(
                Sql.Argument(CoalesceToEmpty(node.Left)),
                Sql.Argument(CoalesceToEmpty(node.Right))));

    private static SqlFunctionExpr CoalesceToEmpty(SqlExpr expr) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("COALESCE"),
            Sql.ArgumentList(
                Sql.Argument(expr),
                Sql.Argument(Sql.LiteralExpr(string.Empty))));

    private static bool IsBinaryConcatenation(SqlPlus node, SqlPlus? originalNode, TSqlToSnowContext ctx) =>
        IsBinaryOperand(originalNode?.Left, node.Left, ctx)
        || IsBinaryOperand(originalNode?.Right, node.Right, ctx);

    private static bool IsBinaryOperand(SqlExpr? originalOperand, SqlExpr operand, TSqlToSnowContext ctx)
    {
        // The current operand is typed without the symbol resolver. The original operand, when
        // present, is typed with it.
        if (TSqlTypeSolver.Instance.GetType(operand)?.Value.IsBinary() == true)
        {
            return true;
        }
        if (originalOperand is null)
        {
            return false;
        }
        var originalType = TSqlTypeSolver.Instance.GetType(originalOperand, key => ctx.SymbolResolver.GetSymbol(key));
        return originalType?.Value.IsBinary() == true;
    }

    private static bool TryGetDatetimeCharacterOperands(
        SqlPlus node,
        SqlPlus? originalNode,
        TSqlToSnowContext ctx,
        out SqlExpr date,
        out SqlExpr character,
        out SqlType datetimeType)
    {
        // The left-datetime order is tried first. When both orders fail, the out values are
        // placeholders, and datetimeType may hold whatever the last check left in it, so callers
        // must ignore them.
        if (TryGetDatetimeOperandType(originalNode?.Left, node.Left, ctx, out datetimeType) &&
            TSqlPlusSemantics.IsCharacterOperand(originalNode?.Right, node.Right, ctx))
        {
            date = node.Left;
            character = node.Right;
            return true;
        }
        if (TryGetDatetimeOperandType(originalNode?.Right, node.Right, ctx, out datetimeType) &&
            TSqlPlusSemantics.IsCharacterOperand(originalNode?.Left, node.Left, ctx))
        {
            date = node.Right;
            character = node.Left;
            return true;
        }
        date = node.Left;
        character = node.Right;
        return false;
    }

    protected static bool TryGetDatetimeOperandType(SqlExpr? originalOperand, SqlExpr operand, TSqlToSnowContext ctx, out SqlType type)
    {
        // The original operand's resolved type takes precedence over the type of the
        // already-transformed operand.
        if (originalOperand is not null)
        {
            var originalType = TSqlTypeSolver.Instance.GetType(originalOperand, key => ctx.SymbolResolver.GetSymbol(key));
            if (originalType?.Value.IsDateTime() == true)
            {
                type = originalType.Value;
                return true;
            }
        }
        var operandType = TSqlTypeSolver.Instance.GetType(operand);
        if (operandType?.Value.IsDateTime() == true)
        {
            type = operandType.Value;
            return true;
        }
        type = default;
        return false;
    }

    /// <summary>
    /// Casts to the T-SQL datetime enum and upper-cases its name for the issue text.
    /// </summary>
    private static string FormatDatetimeType(SqlType type) =>
        ((TSqlDateTimeType)type).ToString().ToUpperInvariant();

    /// <summary>
    /// Example: if the character operand converts to a timestamp one day after the epoch, DATEDIFF
    /// yields 86,400,000 milliseconds, and DATEADD adds that to the date operand.
    /// </summary>
    private static SqlExpr BuildDatetimeCharacterAddition(SqlExpr date, SqlExpr character)
    {
        var epochTimestamp = ToTimestamp(Sql.LiteralExpr(Sql.Literal(DatetimeEpoch)));
        var charTimestamp = Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEDIFF"),
            Sql.ArgumentList(
                Sql.Argument(Sql.SingleNameExpr("MILLISECOND")),
                Sql.Argument(epochTimestamp),
                Sql.Argument(ToTimestamp(character))));
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEADD"),
            Sql.ArgumentList(
                Sql.Argument(Sql.SingleNameExpr("MILLISECOND")),
                Sql.Argument(charTimestamp),
                Sql.Argument(date)));
    }

    private static SqlExpr ToTimestamp(SqlExpr expr) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
            Sql.ArgumentList(Sql.Argument(expr)));

    /// <summary>
    /// Receives both resolved datetime types so that overrides can choose another rewrite. The
    /// default ignores the types and calls the UDF.
    /// </summary>
    protected virtual SqlExpr ReplaceDatetimeSum(SqlPlus node, SqlType leftType, SqlType rightType, TSqlToSnowContext ctx)
    {
        return ReplacePlusWithUdf(node.Left, node.Right, ctx);
    }

    private SqlExpr ReplacePlusWithUdf(SqlExpr leftParameter, SqlExpr rightParameter, TSqlToSnowContext ctx)
    {
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(leftParameter),
            Sql.Argument(rightParameter),
        };
        // When UdfManager is null, the null-conditional call yields null, and the null-forgiving
        // operator lets that null be returned as the replacement.
        return ctx.UdfManager?.GetUdfInvocation(SumTimestampUdf, Sql.ArgumentList(args), ctx, false)!;
    }
}
