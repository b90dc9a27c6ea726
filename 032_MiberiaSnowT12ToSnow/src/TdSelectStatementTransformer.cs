/*
 * Turns a SELECT into JavaScript. The node is first converted to its Snow SQL form, and if the
 * result is still a SELECT it is emitted as macro output or as a JavaScript statement that checks
 * parameters. In both branches the children are skipped afterwards.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdSelectStatementTransformer
    : TdBaseTransformAstDelegate<SqlSelect, T12ToJsTransformerContext>
{
    protected override bool IsApplicable(
        SqlSelect delegator,
        T12ToJsTransformerContext context)
    {
        // Rejects selects with errors, selects whose parent is a cursor declaration, and selects
        // with an INTO clause.
        return !(delegator.IsError || context.Parent is SqlCursorDeclare)
               && delegator?.SelectBody?.IntoClause == null;
    }

    protected override void Transform(
        SqlSelect node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
        IAst currentNode = node;

        if (TdToSnowTransformationUtilities.ApplyTransformToSnow(ref currentNode,
                ctx, out var queryWrapper))
        {
            if (currentNode is SqlSelect selectCurrentNode)
            {
                if (ctx.IsMacro)
                {
		     TdToSnowTransformationUtilities.TransformSelectMacro(selectCurrentNode, target, ctx, queryWrapper);
                     // The whole select has been emitted, so the visitor is told to skip its
                     // children.
                     ctx.Visitor.SkipChildren(true);
                     // A value of -1 is treated as unset: the first macro select sets it to 1 and
                     // each later one adds 1, so three selects end at 3.
                     ctx.DynamicResults = ctx.DynamicResults == -1 ? 1 : ctx.DynamicResults + 1;
                }
                else
                {
                     jsHelper.AddJsStatementCheckingParameters(selectCurrentNode, target, queryWrapper);
                     ctx.Visitor.SkipChildren(true);
                }
            }
        }
    }
}
