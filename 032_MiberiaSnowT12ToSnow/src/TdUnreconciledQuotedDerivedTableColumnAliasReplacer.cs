/*
 * Matches derived tables whose decorations record an unreconciled quoted column alias. For each
 * match it attaches an issue decoration and returns the node itself, so the SQL is flagged but not
 * rewritten.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdUnreconciledQuotedDerivedTableColumnAliasReplacer :
    TdSingleReplaceAstDelegate<SqlDerivedTableFactor, SqlDerivedTableFactor, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlDerivedTableFactor node, T12ToSnowReplacerContext context) =>
        TdDecorations.HasUnreconciledQuotedDerivedTableColumnAlias(node, context.ItemInstance);

    protected override SqlDerivedTableFactor NewNode(SqlDerivedTableFactor node, T12ToSnowReplacerContext ctx)
    {
        // Zero is passed as the decoration's numeric argument; nothing else is changed.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TdUnreconciledQuotedDerivedTableColumnAlias, 0);
        return node;
    }
}
