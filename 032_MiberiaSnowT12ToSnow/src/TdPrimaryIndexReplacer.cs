/*
 * Replaces non-unique primary index options in a CREATE TABLE with null. Inside a SYSEXECSQL call
 * it first records the removal, so the CTAS body rewriter knows the index is gone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdPrimaryIndexReplacer : BaseReplaceAstDelegate<TdIndexDefinitionOrPartitionOption, TdIndexDefinitionOrPartitionOption, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
        {
            return node.Value is TdPrimaryIndex index && !index.Unique.HasValue && !string.IsNullOrEmpty(ctx.TableName);
		}

        protected override bool Replace(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx, out TdIndexDefinitionOrPartitionOption result)
        {
			// The removal is only recorded in the context while a SYSEXECSQL call is being
			// converted. Elsewhere the option is simply replaced.
			if (ctx.IsInsideCallSysExecSql)
            {
                TdSysExecSqlCtasBodyRewriter.MarkPrimaryIndexRemoved(ctx);
			}
			// Setting null while returning true reports a successful replacement whose result is
			// no node.
			result = null;
			return true;
		}
	}
}
