/*
 * Comments out a RESIGNAL statement and attaches the RaiseStatementNotSupportedInSnow EWI with
 * "RESIGNAL" as its argument. Outside Snow Script migration every RESIGNAL is handled here; under
 * migration, a RESIGNAL that rethrows a handler's condition is left to other replacers.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSResignalReplacer : BaseCommentOutEwiReplacer<TdStat, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
        {
            var originalNode = node.Stat as SqlResignal;
            // A node whose statement is not SqlResignal is rejected before the migration and
            // rethrow checks run.
            return originalNode != null && (!context.ShouldMigrateToSnowScript || !originalNode.IsHandlerConditionRethrow(context.ItemInstance));
        }

        protected override IssueName IssueToApply(TdStat node, T12ToSnowReplacerContext ctx) => IssueName.RaiseStatementNotSupportedInSnow;

        protected override string[] EwiArguments(TdStat node, T12ToSnowReplacerContext ctx) => ["RESIGNAL"];
    }
}
