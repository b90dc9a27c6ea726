/*
 * Marks each CREATE AGGREGATE statement in the Pg and GP conversions as an unsupported object
 * type, while keeping the statement itself in place. BeforeChildren asks the visitor not to skip
 * children before the base handler runs. ReplaceTopLevel then returns the same node with an issue
 * comment attached on its left.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCreateAggregateStatementReplacer : PgTopLevelObjectReplaceAstDelegate<PgCreateAggregateStatement,
        PgCreateAggregateStatement>
    {
        protected override void BeforeChildren(PgCreateAggregateStatement node, PgToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceTopLevel(PgCreateAggregateStatement node,
            PgToSnowContext ctx,
            out PgCreateAggregateStatement result)
        {
            // The compound name of the node's type id becomes the text in the issue, naming the
            // kind of object that is not supported.
            string objectType = node.Services.GetCompoundName(node.TypeId);
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TypeNotSupported, CommentPos.Left, objectType);
            // Returning true with result equal to node reports the replacement as done without
            // changing the tree.
            return true;
        }
    }
}
