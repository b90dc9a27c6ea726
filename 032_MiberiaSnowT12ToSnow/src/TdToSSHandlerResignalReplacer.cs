/*
 * Replaces a RESIGNAL that the decoration marks as rethrowing the handler's own condition with a
 * bare Snowflake RAISE, which re-raises the active exception. This happens only when the output is
 * Snowflake Scripting.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using System.ComponentModel.Composition;

using TDAst = Miberia.T12Data.Sql.Ast;
using SQLAst = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSHandlerResignalReplacer: TdSingleReplaceAstDelegate<TDAst.TdStat, SQLAst.SqlStat, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Default;

    /// <summary>
    /// The base check runs first, and all four conditions must hold. A RESIGNAL without the rethrow
    /// decoration is not replaced here.
    /// </summary>
    protected override bool IsApplicable(TDAst.TdStat node, T12ToSnowReplacerContext context)
        => base.IsApplicable(node, context)
           && context.ShouldMigrateToSnowScript
           && node.Stat is SQLAst.SqlResignal resignal
           && TdDecorations.IsHandlerConditionRethrow(resignal, context.ItemInstance);

    /// <summary>
    /// Snowflake's RAISE statement re-raises the active exception when executed without an exception name inside an exception block.
    /// </summary>
    protected override SQLAst.SqlStat NewNode(TDAst.TdStat node, T12ToSnowReplacerContext ctx)
        => Sf.Stat(Sf.Raise(), true);
}
