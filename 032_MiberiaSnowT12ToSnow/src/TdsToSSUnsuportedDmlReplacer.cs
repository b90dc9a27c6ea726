/*
 * Comments out script DML statements that the import decorations flag as unsupported, attaching a
 * TD0636 EWI whose argument is the statement's friendly name. It is exported for the T12->SqlSnow
 * pipeline and applies only when the context is a script. The base comment-out replacer uses
 * IsApplicable, IssueToApply and EwiArguments to decide what to emit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    using Miberia.AnsiSql.AST;

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSUnsuportedDmlReplacer : BaseCommentOutEwiReplacer<SqlDataManipulationLanguage, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Red;

        protected override void BeforeChildren(SqlDataManipulationLanguage node, T12ToSnowReplacerContext ctx)
        {
            // Child skipping is set to false before the base logic runs, so the children of this
            // node are not skipped by default.
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(SqlDataManipulationLanguage node, T12ToSnowReplacerContext context) =>
            context.IsScript && TdDecorations.IsImportDmlNotSupported(node, context.ItemInstance);

        protected override IssueName IssueToApply(SqlDataManipulationLanguage node, T12ToSnowReplacerContext ctx)
        {
            return IssueName.TD0636CopyIntoUnspecifiedMode;
        }

        protected override string[] EwiArguments(SqlDataManipulationLanguage node, T12ToSnowReplacerContext ctx) => [
            node.GetFriendlyName()];
    }
}
