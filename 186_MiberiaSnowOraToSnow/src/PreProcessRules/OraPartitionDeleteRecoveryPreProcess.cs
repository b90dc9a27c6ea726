/*
 * Attaches a recoverable partition predicate to single-table DELETE statements. The shared
 * OraPartitionRecoveryDecorator builds that predicate from the table's partition target and also
 * serves the select and update rules.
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
public class OraPartitionDeleteRecoveryPreProcess : BaseSearchAstDelegate<SqlDeleteStatement, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

    protected override void Visit(SqlDeleteStatement node, OraPreprocessContext ctx)
    {
        // Statements that failed to parse are left alone.
        if (node.IsError)
        {
            return;
        }

        SqlFromClause? from = node.GetFromClause();
        // Only a FROM clause holding exactly one OraNameObjectReference supplies a partition
        // target.
        if (from is null
            || from.Tables.Count != 1
            || from.Tables.First is not OraNameObjectReference table)
        {
            return;
        }

        OraPartitionRecoveryDecorator.Decorate(node, table.GetPartitionTarget(), ctx);
    }
}

internal static class OraPartitionRecoveryDecorator
{
    internal static void Decorate(
        ICompound node,
        (OraPartitionExtensionClause Partition, ISqlName Schema, ISqlName Table)? target,
        OraPreprocessContext ctx)
    {
        // The symbol resolver and the current implicit schema are passed in to resolve the target;
        // when synthesis yields no predicate, the node is left undecorated.
        SqlExpr? predicate = OraPartitionRecovery.TrySynthesize(
            target, ctx.SymbolResolver, ctx.CurrentImplicitSchema);
        if (predicate is not null)
        {
            Decorations.SetDecorationRecoverablePartitionPredicate(node, ctx.ItemInstance, predicate);
        }
    }
}
