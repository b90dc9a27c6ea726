/*
 * Routes Teradata PARTITION BY options to the comment-out base replacer and tags them with the
 * IndexPartitionByConvertedToCluster issue. Partitions with derived column levels are not matched
 * here.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdPartitionByReplacer : BaseCommentOutEwiReplacer<TdIndexDefinitionOrPartitionOption, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext context)
        {
            // Only a TdPartitionBy value without derived column levels qualifies. Index values of
            // the same option type are not matched.
            return node.Value is TdPartitionBy tdPartitionBy && !tdPartitionBy.HasDerivedColumnLevels;
		}

        protected override IssueName IssueToApply(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
        {
            return IssueName.IndexPartitionByConvertedToCluster;
		}
	}
}
