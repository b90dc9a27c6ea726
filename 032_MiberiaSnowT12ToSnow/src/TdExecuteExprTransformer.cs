using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/*
EXECUTE <additional_EXECUTE_text>;
*/
/// <summary>
/// Execute Statement transformer to JavaScript
/// </summary>
[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdExecuteExprTransformer : TdBaseTransformAstDelegate<SqlExecute, T12ToJsTransformerContext>
{
    /// <summary>
    /// This is imported with AllowDefault, so it can be null if no export is composed; Transform
    /// dereferences it without a check.
    /// </summary>
    private readonly ExecuteInmediateUtils ExecuteInmediateUtils;

    /// <summary>
    /// Initializes a new instance of the class <see cref="TdExecuteExprTransformer" />.
    /// </summary>
    /// <param name="executeInmediateUtils">The execute inmediate utils.</param>
    [ImportingConstructor]
    public TdExecuteExprTransformer([Import(AllowDefault = true)] ExecuteInmediateUtils executeInmediateUtils)
    {
        ExecuteInmediateUtils = executeInmediateUtils;
    }

    /// <summary>
    /// Determines whether this instance is applicable.
    /// </summary>
    /// <param name="delegator">The delegator.</param>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    protected override bool IsApplicable(SqlExecute delegator, T12ToJsTransformerContext context)
    {
        // Only EXECUTE bodies whose expression is a plain literal apply. Concatenations are
        // handled by the concatenation transformer.
        return delegator.ExecuteBody is SqlExecuteBodyExpr { Expr: SqlLiteralExpr };
    }

    /// <summary>
    /// Transforms the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="target">The target.</param>
    /// <param name="ctx">The CTX.</param>
    protected override void Transform(SqlExecute node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // pass this execute inmediate to the executeExecuteInmediateUtils

        ExecuteInmediateUtils.TransformCallOrExecuteWithLiteralExpr(
            node,
            target,
            ctx,
            (node.ExecuteBody as SqlExecuteBodyExpr)?.Expr is SqlLiteralExpr sqlLiteralExpr
                ? sqlLiteralExpr.Literal.Text
                : string.Empty
        );
    }
}
