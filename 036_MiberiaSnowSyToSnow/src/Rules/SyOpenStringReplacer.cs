/*
 * Leaves open-string table factors in place and marks each one with an OpenStringTableFactor issue
 * comment after it. EnterNode stops the visitor from descending into the factor, so no other rule
 * rewrites its inner nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyOpenStringReplacer : SingleReplaceAstDelegate<SyOpenStringTableFactor, SyOpenStringTableFactor, SyToSnowContext>
    {
        protected override void EnterNode(SyOpenStringTableFactor node, SyToSnowContext ctx)
        {
            // Skipping is requested before the base enter logic runs for this node.
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override SyOpenStringTableFactor NewNode(SyOpenStringTableFactor node, SyToSnowContext ctx)
        {
            base.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OpenStringTableFactor, CommentPos.After);
            return node;
        }
    }
}
