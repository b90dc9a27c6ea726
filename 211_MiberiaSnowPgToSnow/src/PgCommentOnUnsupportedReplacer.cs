/*
 * Reports COMMENT ON statements as unsupported in the three exported dialect pipelines, Pg, GP and
 * RS. The base class comments out the node and attaches the issue from IssueToApply, with
 * EwiArguments supplying the object-type text for the message.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCommentOnUnsupportedReplacer: BaseCommentOutEwiReplacer<SqlCommentOn, PgToSnowContext>
    {
        /// <summary>
        /// Lowest priority, so replacers with a higher priority on the same node type take
        /// precedence over this fallback.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override IssueName IssueToApply(SqlCommentOn node, PgToSnowContext ctx) => IssueName.ObjectCommentedOutNotSupportedPgSFlsk;

        protected override string[] EwiArguments(SqlCommentOn node, PgToSnowContext ctx)
        {
            // Value is read without a HasValue check, so the node must carry a commented object
            // type.
            return [node.CommentedObjectType.Value.GetCommentType()];
        }
    }
}
