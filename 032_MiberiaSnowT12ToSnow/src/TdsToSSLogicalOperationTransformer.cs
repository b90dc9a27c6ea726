/*
 * Turns a chain of script logical operators into nested SQL AND/OR expressions. A node holds a
 * Left operand plus an ordered list of parts, each with an operator and a Right operand. The first
 * part's operator picks the outermost builder, and GetOperationBuilder recurses over the remaining
 * parts, so the tree is always nested to the right. Any operator other than Or is treated as AND.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.Tools.Composition;
using Operator = Miberia.T12Data.Script.Ast.Operator;

namespace Miberia.Snow.T12ToSnow;
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSLogicalOperationTransformer : TdBaseTransformAstDelegate<TdsLogicalOperation, T12ScriptsToSnowTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.LowFewStatements;

    protected override void Transform(TdsLogicalOperation node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        // Index 0 is read unconditionally, so the node must hold at least one part.
        if (node.LogicalOperationParts[0].LogicalOperator.Kind == Operator.Or)
        {
            var orBuilder = TargetUtils.AddBuilderForSqlExpr(target, SqlOr.Factory);
            SetOrBuilderExpressions(orBuilder, node, ctx);
        }
        else
        {
            var andBuilder = TargetUtils.AddBuilderForSqlExpr(target, SqlAnd.Factory);
            SetAndBuilderExpressions(andBuilder, node, ctx);
        }
    }
    /// <summary>
    /// Mirrors SetOrBuilderExpressions except for the builder type; a null builder leaves the
    /// target untouched.
    /// </summary>
    private void SetAndBuilderExpressions(SqlAnd.Builder builder, TdsLogicalOperation node, T12ScriptsToSnowTransformerContext ctx)
    {
        if (builder == null)
        {
            return;
        }

        // The leading operand always fills the outer left slot; the rest of the chain goes in the
        // right slot.
        node.Left.SetTarget(builder.GetLeftSlot(), SqlDefaults.DefaultCondition, ctx);

        if (node.LogicalOperationParts.Count > 1)
        {
            // Recursion starts at index 1 because part 0's operator is already used by the outer
            // builder.
            builder.SetRightBuilder(this.GetOperationBuilder(node.LogicalOperationParts[0].Right, node.LogicalOperationParts, ctx, 1));
        }
        else
        {
            //In case there is just one TdsLogicalOperationPart
            node.LogicalOperationParts[0].Right.SetTarget(builder.GetRightSlot(),SqlDefaults.DefaultCondition ,ctx);
        }
    }
    private void SetOrBuilderExpressions(SqlOr.Builder builder, TdsLogicalOperation node, T12ScriptsToSnowTransformerContext ctx)
    {
        if (builder == null)
        {
            return;
        }

        node.Left.SetTarget(builder.GetLeftSlot(),SqlDefaults.DefaultCondition, ctx);

        if (node.LogicalOperationParts.Count > 1)
        {
            builder.SetRightBuilder(this.GetOperationBuilder(node.LogicalOperationParts[0].Right, node.LogicalOperationParts, ctx, 1));
        }
        else
        {
            //In case there is just one TdsLogicalOperationPart
            node.LogicalOperationParts[0].Right.SetTarget(builder.GetRightSlot(),SqlDefaults.DefaultCondition ,ctx);
        }
    }

    /// <summary>
    /// Builds op[index](left, rest), where rest is the recursion on parts[index].Right at index +
    /// 1. For A AND B OR C, the parts are [(AND, B), (OR, C)], so the outer And gets A and
    /// GetOperationBuilder(B, parts, 1), which yields Or(B, C), giving And(A, Or(B, C)).
    /// </summary>
    private IAstBuilder<SqlExpr> GetOperationBuilder(TdsExpr left, Sequence<TdsLogicalOperationPart> logicalOperationParts, T12ScriptsToSnowTransformerContext ctx, int index = 0)
    {
        // At the last part, both operands are real expressions, so no further nesting is needed.
        if (logicalOperationParts.Count - 1 == index)
        {
            return this.CreateOperationBuilder(left, logicalOperationParts[index], ctx);
        }
        else
        {
            // The operator at the current index decides this level's node, the same way the first
            // part decided the outer node.
            if (logicalOperationParts[index].LogicalOperator.Kind != Operator.Or)
            {
                var andBuilder = new SqlAnd.Builder();
                left.SetTarget(andBuilder.GetLeftSlot(), SqlDefaults.DefaultCondition, ctx);
                andBuilder.SetRightBuilder(this.GetOperationBuilder(logicalOperationParts[index].Right, logicalOperationParts, ctx, index + 1));
                return andBuilder;
            }
            else
            {
                var orBuilder = new SqlOr.Builder();
                left.SetTarget(orBuilder.GetLeftSlot(), SqlDefaults.DefaultCondition, ctx);
                orBuilder.SetRightBuilder(this.GetOperationBuilder(logicalOperationParts[index].Right, logicalOperationParts, ctx, index + 1));
                return orBuilder;
            }
        }
    }
    /// <summary>
    /// Builds the innermost pair: the part's operator applied to the carried left operand and the
    /// part's own Right.
    /// </summary>
    private IAstBuilder<SqlExpr> CreateOperationBuilder(TdsExpr left, TdsLogicalOperationPart logicalOperationPart, T12ScriptsToSnowTransformerContext ctx)
    {
        var sqlExprBuilder = logicalOperationPart.LogicalOperator.Kind != Operator.Or
            ? CreateAndOperationBuilder(left, logicalOperationPart.Right, ctx)
            : (IAstBuilder<SqlExpr>)CreateOrOperationBuilder(left, logicalOperationPart.Right, ctx);

        return sqlExprBuilder;
    }

    /// <summary>
    /// Both operands go directly into slots, which ends the recursion.
    /// </summary>
    private SqlOr.Builder CreateOrOperationBuilder(TdsExpr left, TdsExpr right, T12ScriptsToSnowTransformerContext ctx)
    {
        var orBuilder = new SqlOr.Builder();
        left.SetTarget(orBuilder.GetLeftSlot(), SqlDefaults.DefaultCondition, ctx);
        right.SetTarget(orBuilder.GetRightSlot(), SqlDefaults.DefaultCondition, ctx);
        return orBuilder;
    }

    private SqlAnd.Builder CreateAndOperationBuilder(TdsExpr left, TdsExpr right, T12ScriptsToSnowTransformerContext ctx)
    {
        var andBuilder = new SqlAnd.Builder();
        left.SetTarget(andBuilder.GetLeftSlot(), SqlDefaults.DefaultCondition, ctx);
        right.SetTarget(andBuilder.GetRightSlot(), SqlDefaults.DefaultCondition, ctx);
        return andBuilder;
    }
}
