/*
 * Tracks how deeply the traversal sits inside subqueries. It raises a depth counter on the shared
 * context before a subquery's children are visited and lowers it afterwards, so the counter is
 * zero only outside every subquery.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Tracks subquery depth so nested references aren't routed through <c>table("X")</c>.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdSubQueryVolatileFlagPreProcess
    : BaseSearchAstDelegate<SqlSubQuery, T12PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Critical;

    protected override void BeforeChildren(SqlSubQuery node, T12PreProcessContext ctx)
    {
        ctx.VolatileSubQueryDepth++;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlSubQuery node, T12PreProcessContext ctx)
    {
        // Lowering the counter after the children pairs each increment with a decrement, so two
        // nested subqueries move the depth 0, 1, 2, 1, 0.
        ctx.VolatileSubQueryDepth--;
        base.AfterChildren(node, ctx);
    }
}
