/*
 * Sends statistics statements to the comment-out base class for the T12, Sy and TSql conversions,
 * tagging each with the NotTransformedOperations issue.
 */
using Miberia.Snow.Issues;

using AnsiSqlAST = Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [System.ComponentModel.Composition.Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [System.ComponentModel.Composition.Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class StatisticsStatReplacer : BaseCommentOutEwiReplacer<AnsiSqlAST.ISqlStatisticsStat, ToSnowContext>
    {
        protected override IssueName IssueToApply(AnsiSqlAST.ISqlStatisticsStat node, ToSnowContext ctx) => IssueName.NotTransformedOperations;

        /// <summary>
        /// The single EWI argument is the statement's StatisticsOperation text.
        /// </summary>
        protected override string[] EwiArguments(AnsiSqlAST.ISqlStatisticsStat node, ToSnowContext ctx) => new[] { node.StatisticsOperation };
    }
}
