using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/*
EXECUTE <additional_EXECUTE_text>;
*/
/// <summary>
/// Execute Statement transformer to JavaScript
/// </summary>
[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdExecuteExprWidthConcatenationTransformer : TdBaseTransformAstDelegate<SqlExecute, T12ToJsTransformerContext, CallWithConcatenationContextStruct>
{
    private readonly ExecuteInmediateUtils ExecuteInmediateUtils;

    /// <summary>
    /// Initializes a new instance of the class <see cref="TdExecuteExprWidthConcatenationTransformer" />.
    /// </summary>
    /// <param name="executeInmediateUtils">The execute inmediate utils.</param>
    [ImportingConstructor]
    public TdExecuteExprWidthConcatenationTransformer([Import(AllowDefault = true)] ExecuteInmediateUtils executeInmediateUtils)
    {
        ExecuteInmediateUtils = executeInmediateUtils;
    }

    /// <summary>
    /// Determines whether this instance is applicable.
    /// </summary>
    /// <param name="delegator">The delegator.</param>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    protected override bool IsApplicable(SqlExecute delegator, T12ToJsTransformerContext context, out CallWithConcatenationContextStruct localCtx)
    {
        // localCtx must be assigned on every path because it is an out parameter, even when this
        // returns false.
        localCtx = new CallWithConcatenationContextStruct();
        // Applies only when the EXECUTE body expression is a concatenation. The concatenation is
        // captured here so Transform can use it without a second type test.
        if (delegator.ExecuteBody is SqlExecuteBodyExpr execute && execute.Expr is SqlConcatenation concatenation)
        {
            localCtx.Concatenation = concatenation;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Transforms the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="target">The target.</param>
    /// <param name="ctx">The CTX.</param>
    protected override void Transform(SqlExecute node, IBuilderSlot target, T12ToJsTransformerContext ctx, ref CallWithConcatenationContextStruct localCtx)
    {
        // pass this execute inmediate to the executeExecuteInmediateUtils

        ExecuteInmediateUtils.TranformConcatenation(
            node,
            target,
            ctx,
            localCtx.Concatenation
        );
    }
}
