using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replaces relational operators where one operand is INTEGER and the other is DATE,
/// with a call to the <c>INT_TO_DATE_UDF</c> function applied to the INTEGER operand.
/// Teradata allows comparing an INTEGER with a DATE by performing an implicit conversion,
/// SqlSnow does not do this, so we introduce this UDF.
/// Covers the four required operators: Gt (&gt;), Lt (&lt;), GtEq (&gt;=), LtEq (&lt;=).
/// Handles both orientations: INTEGER op DATE and DATE op INTEGER.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdIntegerToDateUdfReplacer
    : TdSingleReplaceAstDelegate<SqlBinaryOperation, SqlBinaryOperation, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Name registered with the UDF manager and emitted under the PUBLIC schema, so both uses must
    /// stay in step.
    /// </summary>
    private const string IntToDateUdf = "INT_TO_DATE_UDF";

    protected override bool IsApplicable(SqlBinaryOperation node, T12ToSnowReplacerContext context)
    {
        // The node-type check runs first so the two type lookups are only made for the four
        // ordering comparisons.
        return IsApplicableNodeType(node) && ShouldBeConverted(node.Left, node.Right, context);
    }

    protected override SqlBinaryOperation NewNode(SqlBinaryOperation node, T12ToSnowReplacerContext ctx)
    {
        var oldWrapper = (SqlBinaryOperation)ctx.OriginalNode;

        // Each side is typed again here because NewNode gets the already-rewritten node, and its
        // operands may differ from the ones IsApplicable checked.
        var leftNew = TdTypeSolver.Instance.GetType(node.Left, key => ctx.SymbolResolver.GetSymbol(key), null, false) == SqlType.Integer
            ? IntroduceUdfExpr(node.Left, oldWrapper.Left, ctx)
            : null;

        var rightNew = TdTypeSolver.Instance.GetType(node.Right, key => ctx.SymbolResolver.GetSymbol(key), null, false) == SqlType.Integer
            ? IntroduceUdfExpr(node.Right, oldWrapper.Right, ctx)
            : null;

        return node.Copy(leftNew, rightNew, null);
    }

    private static bool IsApplicableNodeType(SqlBinaryOperation node)
    {
        return node is SqlGt or SqlLt or SqlGtEq or SqlLtEq;
    }


    /// <summary>
    /// Only an INTEGER paired with a DATE qualifies, in either order. Two INTEGERs, two DATEs, or
    /// an unresolved type leave the comparison unchanged.
    /// </summary>
    private static bool ShouldBeConverted(SqlExpr left, SqlExpr right, T12ToSnowReplacerContext context)
    {
        var leftType = TdTypeSolver.Instance.GetType(left, key => context.SymbolResolver.GetSymbol(key), null, false);
        var rightType = TdTypeSolver.Instance.GetType(right, key => context.SymbolResolver.GetSymbol(key), null, false);

        return (leftType == SqlType.Integer && rightType == SqlType.Date)
               || (leftType == SqlType.Date && rightType == SqlType.Integer);
    }

    private SqlExpr IntroduceUdfExpr(SqlExpr node, SqlExpr originalOperand, T12ToSnowReplacerContext ctx)
    {
        // The operand becomes the only argument, so the result reads
        // PUBLIC.INT_TO_DATE_UDF(operand).
        var argumentList = Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(node) });
        // The UDF is registered every time the call is emitted; when there is no UdfManager the
        // call is still emitted without a definition.
        ctx.UdfManager?.AddUDF(IntToDateUdf, ctx);
        var udfExprName = CommonUtils.EmitSqlExprName("PUBLIC." + IntToDateUdf);
        return Sql.FunctionExpr(udfExprName, argumentList);
    }
}
