/*
 * Attaches an automatic-commit reminder EWI to each T12 script statement that wraps a COMMIT,
 * leaving the statement itself unchanged. IsApplicable selects the wrapper by its inner statement.
 * GetTopLevelNode exposes that inner statement to the base top-level replacer, and BeforeChildren
 * keeps the children visited.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using AnsiSql = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCommitReplacer : TopLevelUnitReplaceAstDelegate<TdsStatementSColon, TdsStatementSColon, T12ToSnowReplacerContext>
    {
        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <inheritdoc/>
        protected override ICompound GetTopLevelNode(TdsStatementSColon node)
        {
            return node.Statement;
        }

        /// <inheritdoc/>
        protected override bool IsApplicable(TdsStatementSColon node, T12ToSnowReplacerContext context)
        {
            return node.Statement is AnsiSql.AST.SqlCommit;
        }

        /// <inheritdoc/>
        protected override void BeforeChildren(TdsStatementSColon node, T12ToSnowReplacerContext ctx)
        {
            // Passing false means the children of the COMMIT wrapper are still visited.
            ctx.Visitor.SkipChildren(false);
        }

        /// <inheritdoc/>
        protected override bool ReplaceTopLevel(TdsStatementSColon node, T12ToSnowReplacerContext ctx, out TdsStatementSColon result)
        {
            // The result is the same node, so the emitted statement is unchanged; returning true
            // reports that the top-level replacement was handled.
            result = node;
            // The warning is placed above the statement and names the node's type.
            EwiProcessor.AddEwiDecoration(result, ctx, Issues.IssueName.AutomaticCommitReminder, CommentPos.Above, NamingUtils.GetNodeTypeName(node));
            return true;
        }
    }
}
