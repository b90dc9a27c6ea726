using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Rewrites PG empty compound bodies so they hold an executable statement instead of an empty statement list.
/// Only processes compound statements that are inside a stored procedure body.
/// </summary>
[Export("Pg->Snow",typeof(IExtensibleAstDelegate))]
[Export("GP->Snow",typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow",typeof(IExtensibleAstDelegate))]
[Export("RS->Snow",typeof(IExtensibleAstDelegate))]
public class PgCompoundStatEmptyReplacer : SingleReplaceAstDelegate<SqlCompoundStat, SqlCompoundStat, PgToSnowContext>
{
    /// <summary>
    /// Very low priority lets other delegates rewrite the block contents before the emptiness check
    /// runs.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override bool IsApplicable(SqlCompoundStat node, PgToSnowContext ctx)
    {
        return ctx.IsInsideProcedure;
    }

    protected override SqlCompoundStat NewNode(SqlCompoundStat node, PgToSnowContext ctx)
    {
        // A block that already holds an executable statement is returned unchanged.
        if (EmptyBranchGuard.HasExecutableStatement(node.Statements, ctx.ItemInstance))
        {
            return node;
        }

        // The copy passes null for the exception handler section and the label, so only the
        // statement list is replaced.
        return node.Copy((Sequence<ISqlStatement>)EmptyBranchGuard.EnsureNonEmpty(node.Statements, ctx.ItemInstance),
            null,
            null,
            ctx);
    }
}
