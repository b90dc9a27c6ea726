/*
 * Registers the lowest-priority default transformer for the Script-to-Snow pass. Support for a
 * node is decided by the configuration for the SnowScript target. An unsupported node is replaced
 * by a NULL literal that keeps the original comments. The issue reported first comes from the
 * dot-command check and falls back to the base class.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.Transformers;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow.ScriptsToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSDefaultTransformationTransformer : BaseDefaultTransformationTransformer<T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override ICompound CreateDefaultPlaceholderNode(Dictionary<CommentPos, List<IComment>> comments)
        {
            // The original comments are attached to the NULL placeholder so they survive the
            // replacement.
            return NodeCommentsUtils.AddOriginalComments(SqlEmit.Instance.LiteralExpr(SqlLiteral.Null), comments);
        }

        protected override bool NodeIsFunctionalEquivalent(Compound node, T12ScriptsToSnowTransformerContext ctx)
        {
            return ConfigurationProvider.Configuration.IsNodeSupported(node, Constants.TargetLanguages.SnowScript);
        }

        protected override (IssueName, string) GetIssueToApply(Compound node, T12ScriptsToSnowTransformerContext ctx)
        {
            // A null result from the dot-command check means the node is not an unsupported
            // dot-command clause, so the base issue is used instead.
            return TdsUnsupportedClauseDotCommand.GetIssueToApply(node) ?? base.GetIssueToApply(node, ctx);
        }
    }
}
