/*
 * Handles TdRangeN nodes by giving the base replacer issue T533 and, as the only message argument,
 * the text of the node's Range_N token.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdRangeNFunctionReplacer : BaseCommentOutEwiReplacer<
        TdRangeN,
        T12ToSnowReplacerContext
    >
    {
        protected override IssueName IssueToApply(
            TdRangeN node,
            T12ToSnowReplacerContext ctx
        ) => IssueName.T533;

        protected override string[] EwiArguments(
            TdRangeN node,
            T12ToSnowReplacerContext ctx
        ) => [node.Range_N.Text];
    }
}
