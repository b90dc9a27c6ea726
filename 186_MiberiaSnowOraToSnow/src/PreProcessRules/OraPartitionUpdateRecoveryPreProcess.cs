/*
 * Attaches a recoverable partition predicate to UPDATE statements that have no parse errors and
 * whose target is a single OraUpdateTargetName, using the shared partition recovery decorator.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraPartitionUpdateRecoveryPreProcess : BaseSearchAstDelegate<SqlUpdateStatement, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

    protected override void Visit(SqlUpdateStatement node, OraPreprocessContext ctx)
    {
        if (node.IsError)
        {
            return;
        }

        // Multi-target updates and other target kinds are skipped, so only one partition target is
        // ever passed on.
        if (node.TargetTable.Count != 1
            || node.TargetTable.First is not OraUpdateTargetName table)
        {
            return;
        }

        OraPartitionRecoveryDecorator.Decorate(node, table.GetPartitionTarget(), ctx);
    }
}
