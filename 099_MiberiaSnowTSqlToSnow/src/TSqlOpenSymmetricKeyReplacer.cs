/*
 * Keeps an OPEN SYMMETRIC KEY statement unchanged, without visiting its children, and attaches a
 * warning above it that names the statement; the decoration is also given the context's original
 * node.
 */
using Zenletia.Common.Tools;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenSymmetricKeyReplacer : TSqlSingleReplaceAstDelegate<
        TSqlOpenSymmetricKey, TSqlOpenSymmetricKey, TSqlToSnowContext>
    {
        private const string OpenSymmetricKeyStatementName = "OPEN SYMMETRIC KEY";

        protected override void BeforeChildren(TSqlOpenSymmetricKey node, TSqlToSnowContext ctx)
        {
            // Skipping children means no nested part of the statement is transformed, so it stays
            // exactly as written.
            ctx.Visitor.SkipChildren();
        }

        protected override TSqlOpenSymmetricKey NewNode(TSqlOpenSymmetricKey node, TSqlToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(
                node,
                ctx.OriginalNode,
                ctx,
                IssueName.OpenSymmetricKeyOnSnowflake,
                CommentPos.Above,
                OpenSymmetricKeyStatementName);

            // The same node is returned, so only the decoration changes.
            return node;
        }
    }
}
