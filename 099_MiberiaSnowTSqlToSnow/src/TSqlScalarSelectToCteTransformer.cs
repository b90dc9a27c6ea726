/*
 * Turns a T-SQL scalar SELECT into its Snowflake form and attaches the result to a builder slot,
 * or returns it as an expression. Both public methods rely on GetNewNode, which records the SELECT
 * as the current object on the context's CTE name manager before running the shared function
 * transform.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(TSqlScalarSelectToCteTransformer))]
public class TSqlScalarSelectToCteTransformer
{
    public void TransformScalarSelect(SqlSelect node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        IAst newNode = GetNewNode(node, ctx);

        switch (target)
        {
            // An expression slot receives the rewritten query wrapped as a SELECT expression, but
            // only when the transform produced a set query.
            case IBuilderSlot<SqlExpr> exprSlot when newNode is SqlSetQuery ss:
                exprSlot.AddNode<SqlSelectExpr>(SqlEmit.Instance.SelectExpr(ss));
                break;
            default:
                // Inline scalar functions add the bare SELECT. Other functions wrap it in a
                // recursive CTE named from FunctionObjectNames, keyed by the original node rather
                // than the rewritten one.
                IAst cteElement = ctx.FunctionPattern.IsInlineScalarFunction
                    ? (SqlSelect)newNode
                    : SqlEmit.Instance.CommonTableExpression(
                        SqlEmit.Instance.SimpleName((SqlIdent)ctx.CteNameManager.FunctionObjectNames[node].Name),
                        (SqlSelect)newNode,
                        recursive: true
                    );
                target.AddNode(cteElement);
                break;
        }
    }

    public SqlExpr TransformScalarSelect(SqlSelect node,TSqlFunctionToSqlContext ctx)
    {
        // Returns null when either argument is null or the rewrite is not a set query.
        if (node is not null && ctx is not null && GetNewNode(node, ctx) is SqlSetQuery ss)
            return SqlEmit.Instance.SelectExpr(ss);
        return null;
    }

    private static IAst GetNewNode(SqlSelect node, TSqlFunctionToSqlContext ctx)
    {
        IAst newNode = node;

        if (ctx is not null)
        {
            ctx.CteNameManager.CurrentObject = node;
        }

        // The transform works by ref, so newNode may be replaced. If nothing changes, the original
        // SELECT is returned.
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref newNode, ctx);
        return newNode;
    }
}
