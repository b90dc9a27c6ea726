/*
 * Handles non-unique index options of a CREATE TABLE. A matching
 * TdIndexDefinitionOrPartitionOption gets null as its replacement table option, while its child
 * nodes are still visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdIndexOptionReplacer : TdSingleReplaceAstDelegate<TdIndexDefinitionOrPartitionOption, ISqlCreateTableOption, T12ToSnowReplacerContext>
    {
        protected override void BeforeChildren(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
        {
            // The visitor is told not to skip this node's children before the base step runs, so
            // nested nodes inside the index option are still processed.
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }
        protected override bool IsApplicable(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
        {
            // A UNIQUE index is not matched and keeps its option. An index seen with no current
            // table name is also not matched.
            return node.Value is TdIndex index && !index.Unique.HasValue && !string.IsNullOrEmpty(ctx.TableName);
        }

        protected override ISqlCreateTableOption NewNode(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
        {
			return null;
        }
	}
}
