/*
 * Replaces a one-argument NEXT call with the date-add expression that TdPeriodGranuleHelper builds
 * from the operand type's granule, and marks the original call as a transformation. IsApplicable
 * and NewNode both go through TryGetSuccessorGranule, so the type lookup runs twice for each
 * rewritten node.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNextFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override object SelectionKey => "NEXT";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        if (!base.IsApplicable(node, context))
        {
            return false;
        }

        if (node.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        return TryGetSuccessorGranule(node, context, out _, out _);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // The granule is recomputed here because IsApplicable discards its results; if it now
        // fails, or the argument has no expression, the node is returned as is.
        if (!TryGetSuccessorGranule(node, ctx, out string? datePart, out int value))
        {
            return node;
        }

        SqlExpr? diffExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);
        if (diffExpr is null)
        {
            return node;
        }

        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
        {
            AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        return TdPeriodGranuleHelper.BuildGranuleDateAdd(datePart, value, diffExpr);
    }

    /// <summary>
    /// The operand type comes from the context's original node through TdNextOperandTyping, falling
    /// back to transformedNext. Period operand types are rejected before the granule lookup, and on
    /// true datePart is non-null.
    /// </summary>
    private static bool TryGetSuccessorGranule(SqlFunctionExpr transformedNext, T12ToSnowReplacerContext ctx, [NotNullWhen(true)] out string? datePart, out int value)
    {
        datePart = null;
        value = 0;

        if (!TdNextOperandTyping.TryGetOriginalOperandType(transformedNext, ctx, out var operandType))
        {
            return false;
        }

        if (operandType is TdPeriodSymbolType)
        {
            return false;
        }

        return TdPeriodGranuleHelper.TryGetGranule(operandType, out datePart, out value);
    }
}
