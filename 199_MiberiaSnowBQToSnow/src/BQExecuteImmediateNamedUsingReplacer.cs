/*
 * Handles EXECUTE IMMEDIATE statements that ShouldRewriteNamedUsing accepts. The check and the
 * rewrite are both the base-class helpers that the dynamic SQL replacer also uses.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQExecuteImmediateNamedUsingReplacer : BQExecuteImmediateReplacerBase
{
    protected override bool IsApplicable(SqlExecute execute, BQToSnowContext context)
        => ShouldRewriteNamedUsing(execute);

    protected override SqlStat NewNode(SqlExecute execute, BQToSnowContext ctx)
        => RewriteNamedUsingAndLower(execute, ctx);
}
