/*
 * Base class for the sequence option replacers in this folder. A node is handled only while the
 * shared context flag IsInsideSequence is set, and it receives the UnsupportedSequenceItem issue,
 * placed to its left. Subclasses override the issue arguments, or the issue itself.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;


namespace Miberia.Snow.PgToSnow.CreateSequence {
    /// <summary>
    /// TDelegator is the AST node type that a subclass handles. The class constraints match what
    /// the base replacer requires.
    /// </summary>
    public class PgBaseCommentSequenceOutEwiReplacer<TDelegator> : BaseCommentOutEwiReplacer<TDelegator, PgToSnowContext>
        where TDelegator : class, Zenletia.Common.AST.IAst, Zenletia.Common.AST.ICompound
    {

        /// <summary>
        /// Left places the issue comment before the node's text rather than after it.
        /// </summary>
        public override CommentPos CommentPosition => CommentPos.Left;

        protected override bool IsApplicable(TDelegator node, PgToSnowContext context)
        {
            // The flag is set and cleared by the CREATE SEQUENCE replacer around its children, so
            // the same node types outside a sequence are left alone.
            return context.IsInsideSequence;
        }

        protected override IssueName IssueToApply(TDelegator node, PgToSnowContext ctx) => IssueName.UnsupportedSequenceItem;
    }
}
