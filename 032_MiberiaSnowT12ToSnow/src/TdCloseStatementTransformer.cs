/*
 * Turns a SQL CLOSE cursor statement into a JavaScript expression statement that calls CLOSE() on
 * the cursor, named in upper case. Comments on the SQL node are cut off first and attached to the
 * emitted statement, and the node's children are skipped because the cursor name is read straight
 * from the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using ExternalSql = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdClosetNodeUsing = ExternalSql.SqlCloseStatement;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSEmptyStat>;
    using TargetNode = Zenletia.JavaScript.AST.JSEmptyStat;
    using TargetNodeBuilder = Zenletia.JavaScript.AST.JSEmptyStat.Builder;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCloseStatementTransformer : TdBaseTransformAstDelegate<ExternalSql.SqlCloseStatement, DefaultContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override void Transform(TdClosetNodeUsing node, IBuilderSlot target, DefaultContext ctx)
        {
            var emit = JSEmit.Instance;
            var comments = CommentUtils.ExtractAndPruneComments(ref node);
            // Upper-casing makes a cursor written as cur1 and one written as CUR1 resolve to the
            // same receiver name, CUR1.
            var cursorName = (node.Value as ExternalSql.SqlCloseStatementName).Name.GetName().ToUpper();

            JSEmit e = emit;
            JSEmit loop = e;
            var resultQuery = emit.ExpressionStat(e.Call(
                e.ExprMemberAccess(loop.SingleAccess(cursorName), e.Ident("CLOSE")),
                e.ArgList()));

            // The SQL comments cut off earlier are carried over to the JavaScript statement before
            // it is added.
            resultQuery = NodeCommentsUtils.CommentAsJs(comments, resultQuery);
            target.Add(resultQuery);
            ctx.Visitor.SkipChildren();
        }
    }
}
