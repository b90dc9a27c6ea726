/*
 * At the lowest priority during a Snow Script migration, takes a compound statement that is the
 * direct statement of its nearest enclosing TSqlsStat and hands it to
 * TSqlEmptyBlockGuard.EnsureNonEmpty.
 */
namespace Miberia.Snow.TSqlToSnow;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;

/// <summary>
/// Ensures an empty top‑level <see cref="SqlCompoundStat"/> is never serialized as a bare
/// termination generic statement; see <see cref="TSqlEmptyBlockGuard"/>.
/// </summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlToSSTopLevelCompoundStatEmptyReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCompoundStat, SqlCompoundStat>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    internal static bool IsTopLevelBlock(SqlCompoundStat node, TSqlToSnowContext context)
    {
        // The nearest TSqlsStat ancestor is looked up. If there is none, the null-conditional
        // yields null, the comparison with the node is false, and the block is not treated as
        // top-level.
        return context.GetParents().FirstOfType<TSqlsStat>(context)?.Statement == node;
    }

    protected override bool IsApplicable(SqlCompoundStat node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript && IsTopLevelBlock(node, context);
    }

    protected override SqlCompoundStat NewNode(SqlCompoundStat node, TSqlToSnowContext ctx)
    {
        return TSqlEmptyBlockGuard.EnsureNonEmpty(node, ctx);
    }
}
